/*
 * Drives a running game session through the eye-drop procedure and checks the scene changes,
 * sounds, counters and saved variables it reports. Each test starts a PlayerSession at a named
 * scene and sends text commands such as wait, tap, click, drag and scene through Do. It then reads
 * back output text, static members and variables. The helpers build on each other: Drag finds an
 * object's current position in the scene listing, Hold sets the pointer through the camera's
 * screen projection, and Taps plays one DripEyes pass until the scene switches to
 * EyesDilatorDelete.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Eye drops: EyesDilator, DripEyes (reagent or aerosol case, then cotton buds),
    /// EyesDilatorDelete, for both eyes.</summary>
    public class EyeDropsTests
    {
        static void Difficulty(PlayerSession run, int difficulty)
        {
            // The short wait comes before DifficultyController.instance is read. The public
            // difficulty field is then overwritten by reflection and applies from this point of
            // the running scene.
            run.Do("wait 0.1");
            var controller = run.Static("DifficultyController", "instance");
            controller.GetType().GetField("difficulty").SetValue(controller, difficulty);
        }

        /// <summary>Drags a tool so that its nozzle (offset from the pointer by dx, dy) ends on an
        /// object, as placed now.</summary>
        static string Drag(PlayerSession run, string tool, string target, float dx, float dy)
        {
            // Scene listing entries look like " Name (x, y)", and the two groups capture the
            // coordinates. The target is inserted into the pattern unescaped. If it is absent, the
            // groups are empty and float.Parse throws.
            var at = Regex.Match(run.Do("scene"), @" " + target + @" \((\S+), (\S+)\)");
            float x = float.Parse(at.Groups[1].Value, CultureInfo.InvariantCulture), y = float.Parse(at.Groups[2].Value, CultureInfo.InvariantCulture);
            // The pointer goes to the target minus the nozzle offset. For example, a target at (2,
            // 1) with dx -1.3 and dy 0.8 gives "drag Tool 3.3 0.2". Invariant culture keeps dots
            // as decimal separators.
            return run.Do(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", tool, x - dx, y - dy));
        }

        /// <summary>Holds the pointer at a world point, pressed or released, for S seconds.</summary>
        static string Hold(PlayerSession run, float x, float y, bool pressed, float seconds)
        {
            dynamic camera = run.Static("UnityEngine.Camera", "main");
            // The world point is projected with z 0 through the main camera, then handed to
            // Input.SetPointer with the pressed flag. The wait that follows keeps the pointer in
            // that state for the given seconds.
            run.Static("UnityEngine.Input", "SetPointer", camera.WorldToScreenPoint((dynamic)Activator.CreateInstance(run.Type("UnityEngine.Vector3"), x, y, 0f)), pressed);
            return run.Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>DripEyes on difficulty 1: each bacterium tapped in the colour of the active
        /// reagent, or the right aerosol tapped; then the cotton bud tapped until the scene ends.</summary>
        static void Taps(PlayerSession run)
        {
            dynamic drip = run.Static("ControllerDripEye", "instance");
            // The active panel decides the case: nine bacterium taps for reagents, or one tap on
            // the can numbered by rndAerosol.
            if (drip.panelReagent.activeSelf)
                for (int i = 0; i < 9; i++)
                {
                    // The tag is re-read on every pass, so a change of active reagent between taps
                    // is followed. The suffix i % 3 + 1 cycles 1, 2, 3, 1, 2, 3, 1, 2, 3.
                    dynamic reagents = run.Static("ReagentsManager", "instance");
                    Assert.Contains("[sound] drop", run.Do("tap " + reagents.activeReagentTag + (i % 3 + 1)) + run.Do("wait 3"));
                }
            else
                Assert.Contains("[sound] hp-31", run.Do("tap Aerosol" + run.Static("ControllerDripEye", "rndAerosol")) + run.Do("wait 9"));
            string output = "";
            // This allows up to six bud taps, stopping early once the scene change appears. Only
            // the last round's output is kept for the check below.
            for (int i = 0; i < 6 && !output.Contains("[scene] EyesDilatorDelete"); i++)
                output = run.Do("tap Stick1") + run.Do("wait 3");
            Assert.Contains("[scene] EyesDilatorDelete", output);
        }

        [Fact]
        public void BothEyesFromTheMenuByTapsEndInOculistCabinet()
        {
            using var run = PlayerSession.Start("MainMenu", 3);
            run.Do("wait 1");
            run.Do("click DripEye");
            // The same pass runs once per eye, and countEyes must equal the eye number after each
            // one.
            for (int eye = 1; eye <= 2; eye++)
            {
                Assert.Contains("[sound] hp-53", run.Do("wait 3"));
                Assert.Contains("[scene] DripEyes", run.Do("tap Dilator") + run.Do("wait 4"));
                Taps(run);
                Assert.Equal(eye, run.Static("ControllerDripEye", "countEyes"));
                run.Do("tap Dilator");
            }
            // After the second eye the cabinet loads with GlassRim "Empty" and CabinetState
            // "Final", and countEyes is back to 0.
            run.Do("wait 4");
            Assert.Contains("[scene] OculistCabinet", run.Output);
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
            Assert.Equal("Final", run.Var("CabinetState"));
            Assert.Equal(0, run.Static("ControllerDripEye", "countEyes"));
        }

        [Fact]
        public void WrongReagentIsRefusedAndTheEyeIsDoneByDragsOnDifficulty2()
        {
            using var run = PlayerSession.Start("EyesDilator", 2);
            Difficulty(run, 2);
            // Paused and resumed, the pause button and panel end where the scene sets them.
            dynamic button = run.Find("PauseButton"), panel = run.Find("PausePanel"), pause = button.transform.parent.GetComponent(run.Type("UIEyesDilatorPause"));
            // The private anchored positions are set before pausing. That way the check after
            // Resume proves the button and panel return to these values.
            pause.GetType().GetField("_pauseButtonShownAnchoredPos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pause, Activator.CreateInstance(run.Type("UnityEngine.Vector2"), -60f, -40f));
            pause.GetType().GetField("_pausePanelHiddenAnchoredPos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pause, Activator.CreateInstance(run.Type("UnityEngine.Vector2"), 70f, 0f));
            run.Do("click PauseButton");
            run.Do("click Resume");
            run.Do("wait 0.5");
            string At(dynamic rect) => rect.GetComponent(run.Type("UnityEngine.RectTransform")).anchoredPosition.ToString();
            // Vector2.ToString prints two decimals, so this compares (-60, -40) for the button
            // followed by (70, 0) for the panel.
            Assert.Equal("(-60.00, -40.00)(70.00, 0.00)", At(button) + At(panel));
            Assert.Contains("[scene] DripEyes", run.Do("drag Dilator 2.5 0") + run.Do("wait 3"));
            // The nozzle's offset from the pointer: on a reagent's first drag the bottle is still tilting.
            var dragged = new HashSet<string>();
            string Drop(string colour, string target)
            {
                // HashSet.Add returns true only on a colour's first drag, and that choice selects
                // which offset pair is used.
                bool first = dragged.Add(colour);
                return Drag(run, "Reagent" + colour, target, first ? -1.3174f : -1.6128f, first ? 0.7997f : 0.4858f) + run.Do("wait 0.5");
            }
            // Blue dropped on a red bacterium gives no drop sound. Instead the first bacterium's
            // animator has isFun set.
            Assert.DoesNotContain("drop", Drop("Blue", "BacteriumRed1"));
            dynamic drip = run.Static("ControllerDripEye", "instance");
            Assert.True(drip.bacteriums[0].GetComponent(run.Type("UnityEngine.Animator")).GetBool("isFun"));
            // Each colour's three bacteria are dropped in Blue, Green, Red order, and each drop
            // must play the drop sound.
            foreach (var colour in new[] { "Blue", "Green", "Red" })
                for (int n = 1; n <= 3; n++)
                    Assert.Contains("[sound] drop", Drop(colour, "Bacterium" + colour + n));
            Assert.Contains("[sound] hp-31", run.Do("wait 2"));
            // The bud held on a smear and moved off it, then released on it: its sound stops each time.
            dynamic stick = run.Find("Stick1", "Stick"), smear = drip.mocusActive[0].transform.position;
            Hold(run, stick.transform.position.x, stick.transform.position.y, true, 1f);
            // The offset between the nozzle and the held bud is measured after a second of
            // holding, with x shifted by one. Later points subtract it to place the pointer
            // relative to the smear.
            float dx = stick.nozzle.position.x - stick.transform.position.x - 1f, dy = stick.nozzle.position.y - stick.transform.position.y;
            Assert.Contains("[sound] stick", Hold(run, smear.x - dx, smear.y - dy, true, 0.2f));
            // Moving the held bud to a point off the smear must stop the stick sound.
            Hold(run, 6.5f - dx, 3.8f - dy, true, 0.2f);
            Assert.Equal(false, run.Static("OBTAVEL.AudioController", "IsSoundPlaying", "stick"));
            Assert.Contains("[sound] stick", Hold(run, smear.x - dx, smear.y - dy, true, 0.2f));
            // Releasing on the smear must also leave the stick sound stopped.
            Hold(run, smear.x - dx, smear.y - dy, false, 0.1f);
            Assert.Equal(false, run.Static("OBTAVEL.AudioController", "IsSoundPlaying", "stick"));
            string output = "";
            // ToArray copies the list before it changes under the drags. The bool test on mocu
            // uses Unity's object check, which fails once the smear is destroyed. Each smear gets
            // at most eight drags.
            foreach (var mocu in drip.mocusActive.ToArray())
                for (int i = 0; i < 8 && !output.Contains("[scene] EyesDilatorDelete") && mocu; i++)
                    output = Drag(run, "Stick1", mocu.name, 0.111f, 0.214f) + run.Do("wait 0.7");
            // The extra six-second wait covers a scene change that arrives after the last drag.
            Assert.Contains("[scene] EyesDilatorDelete", output + run.Do("wait 6"));
            // Dragging the dilator away plays hp-53 and records one finished eye.
            Assert.Contains("[sound] hp-53", run.Do("drag Dilator -5 -2") + run.Do("wait 4"));
            Assert.Equal(1, run.Static("ControllerDripEye", "countEyes"));
        }

        [Fact]
        public void TheSeedChoosesTheCaseAndOnlyTheRightCanSpraysTheBlotAway()
        {
            // Started this way, the scene shows the reagent panel and bacteria with only a red
            // tray. Taps must then finish without any exception in the output.
            using (var reagents = PlayerSession.Start("DripEyes", 2))
            {
                reagents.Do("wait 0.1");
                dynamic drip = reagents.Static("ControllerDripEye", "instance");
                Assert.True(drip.panelReagent.activeSelf && drip.bacteriumsBlock.activeSelf);
                Assert.False(drip.panelAerosol.activeSelf || drip.blot.activeSelf);
                Assert.Matches("TrayReagentRed", reagents.Do("scene"));
                Assert.DoesNotMatch("TrayReagent(Blue|Green)", reagents.Do("scene"));
                Taps(reagents);
                Assert.DoesNotContain("Exception", reagents.Output);
            }
            using var run = PlayerSession.Start("DripEyes", 1);
            Difficulty(run, 2);
            int right = (int)run.Static("ControllerDripEye", "rndAerosol");
            // Started with 1, no bacterium is listed, which means the aerosol case is active.
            Assert.DoesNotContain("BacteriumRed1", run.Do("scene"));
            // (right + 1) % 3 names a different can; for example, right 2 gives Aerosol0. Dragging
            // it onto the blot plays hp-36.
            Assert.Contains("[sound] hp-36", Drag(run, "Aerosol" + (right + 1) % 3, "Blot", -1.036f, 1.276f) + run.Do("wait 4"));
            // The right can is dragged up to sixty times, until Blot no longer appears in the
            // listing.
            for (int i = 0; i < 60 && run.Do("scene").Contains(" Blot ("); i++)
                Drag(run, "Aerosol" + right, "Blot", -1.036f, 1.276f);
            Assert.Contains("[sound] hp-31", run.Do("wait 2"));
        }

        [Fact]
        public void TheEyeCountIsResetOnceAfterTheSecondEyeThoughTheDilatorIsTappedTwice()
        {
            using var run = PlayerSession.Start("EyesDilatorDelete");
            // Setting the static countEyes to 2 makes the delete scene behave as if the second eye
            // is done.
            run.Type("ControllerDripEye").GetField("countEyes").SetValue(null, 2);
            var output = run.Do("wait 1") + run.Do("tap Dilator") + run.Do("wait 0.5") + run.Do("tap Dilator") + run.Do("wait 4");
            // The dilator is tapped twice, but the message must appear exactly once, and there
            // must be no return to EyesDilator.
            Assert.Single(Regex.Matches(output, "Yspeshno vupolneno"));
            Assert.Contains("[scene] OculistCabinet", output);
            Assert.DoesNotContain("[scene] EyesDilator", output);
            Assert.Equal(0, run.Static("ControllerDripEye", "countEyes"));
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
        }
    }
}
