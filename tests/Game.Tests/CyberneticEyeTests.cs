/*
 * End-to-end checks of the cybernetic-eye mini-game, driven through a PlayerSession by text
 * commands such as drag, tap, wait and scene. Assertions read the returned log of sound and scene
 * lines, and live objects reached with Find. Tune and Catch are the shared steps: Tune drags a
 * dial until the matching view issue reports fixed, and Catch waits for an aim's focus marker and
 * then taps it. The first test enters from the main menu, while the others load their scene
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CyberneticEyeTests
    {
        /// <summary>
        /// Counts literal matches. Regex.Escape keeps the brackets in "[sound] hp-46" from being
        /// read as a character class.
        /// </summary>
        static int Count(string text, string line) { return Regex.Matches(text, Regex.Escape(line)).Count; }

        /// <summary>Drags a dial one step at a time, up to its first step, then down, until its
        /// issue is fixed.</summary>
        static void Tune(PlayerSession run, string dial, string issue)
        {
            // Each drag starts at the dial's own x, so only the y target changes. Drags 0–2 go to
            // -1.4 and drags 3–6 go to -2.6, and the fixed check runs before every drag, so the
            // loop stops as soon as the issue is fixed.
            float x = (float)run.Find(dial, "UnityEngine.Transform").position.x;
            for (int i = 0; i < 7 && !run.Find("ViewCamera", issue).IsIssueFixed(); i++)
                run.Do(FormattableString.Invariant($"drag {dial} {x} {(i < 3 ? -1.4 : -2.6)}"));
        }

        /// <summary>Runs frames until the aim is near the symbol (its focus shows), then taps it.</summary>
        static void Catch(PlayerSession run, string aim)
        {
            // Waits of 0.033 s (about one frame at 30 fps) are repeated at most 300 times, roughly
            // ten seconds. The tap is sent whether or not the focus appeared, so a miss shows up
            // in later assertions.
            for (int i = 0; i < 300 && !run.Do("scene").Contains(aim + "Focus"); i++)
                run.Do("wait 0.033");
            run.Do("tap " + aim);
        }

        [Fact]
        public void FromTheMenuTheDialsCleanTheViewTheAimsLockAndTheEyeClosesOnce()
        {
            using var run = PlayerSession.Start("MainMenu", 5);
            run.Do("wait 2");
            run.Do("click CyberLens");
            run.Do("wait 4");
            Assert.Contains("[scene] CyberneticEye", run.Output);
            // The Finger hint is shown until the blur dial is tuned.
            Assert.Contains("Finger", run.Do("scene"));
            Tune(run, "BlurDial", "CyberneticViewBlur");
            Assert.DoesNotContain("Finger", run.Do("scene"));
            Tune(run, "NoiseDial", "CyberneticViewNoise");
            run.Do("wait 2");
            // The hp-18 sound is expected once both dials are tuned and two more seconds have
            // passed.
            Assert.Contains("[sound] hp-18", run.Output);
            Catch(run, "HorizontalAim");
            Catch(run, "VerticalAim");
            // The ending must play hp-46 once, leave the eye animator in cyberLensBack and show
            // one WinPanel. Five more seconds then bring exactly one hp-45 and one switch to
            // OculistCabinet.
            string end = run.Do("wait 5");
            Assert.Equal(1, Count(end, "[sound] hp-46"));
            Assert.True(run.Find("Eye", "UnityEngine.Animator").GetCurrentAnimatorStateInfo(0).IsName("cyberLensBack"));
            Assert.Equal(1, Count(run.Do("scene"), "WinPanel"));
            run.Do("wait 5");
            Assert.Equal(1, Count(run.Output, "[sound] hp-45"));
            Assert.Equal(1, Count(run.Output, "[scene] OculistCabinet"));
        }

        /// <summary>
        /// Maps the z Euler angle into -180..180 and rounds it. For example, 350 gives
        /// (350+540)%360-180 = -10, and 30 stays 30.
        /// </summary>
        static float Angle(dynamic t) { return (float)Math.Round(((float)t.eulerAngles.z + 540f) % 360f - 180f); }

        [Fact]
        public void ADialStepsInTheOrderOfItsAnglesAndOnlyItsCleanStepFixesTheView()
        {
            using var run = PlayerSession.Start("CyberneticEye", 5);
            run.Do("wait 3");
            dynamic center = run.Find("BlurDialCenter", "UnityEngine.Transform"), light = run.Find("BlurDialLight", "UnityEngine.SpriteRenderer");
            dynamic issue = run.Find("ViewCamera", "CyberneticViewBlur");
            var angles = new List<float>();
            var clean = new List<bool>();
            // Every drag is at x -6. A -1.4 drag moves the dial one 30° step toward -45 and a -2.6
            // drag one step toward 45, held at the ends. By the third drag it sits at -45, four
            // -2.6 drags climb to 45 with the last one held there, and a final -1.4 drag returns
            // it to 15.
            foreach (var y in new[] { "-1.4", "-1.4", "-1.4", "-2.6", "-2.6", "-2.6", "-2.6", "-1.4" })
            {
                run.Do("drag BlurDial -6 " + y);
                angles.Add(Angle(center));
                clean.Add(issue.IsIssueFixed());
                // The light's green channel is 1 exactly while the view is clean, and 0 otherwise.
                Assert.Equal(clean.Last() ? 1f : 0f, (float)light.color.g);
            }
            Assert.Equal(new[] { -45f, -15f, 15f, 45f, 45f, 15f }, angles.Skip(2));
            // Of the four positions -45, -15, 15 and 45, exactly one fixes the blur.
            Assert.Equal(1, clean.Skip(2).Take(4).Count(c => c));
            // Passing over the clean position of one dial does not play hp-18.
            Assert.DoesNotContain("[sound] hp-18", run.Output);
            Tune(run, "BlurDial", "CyberneticViewBlur");
            Tune(run, "NoiseDial", "CyberneticViewNoise");
            Assert.Contains("[sound] hp-18", run.Output);
            float tuned = Angle(center);
            // Once both dials are tuned, a further drag no longer turns the blur dial.
            run.Do("drag BlurDial -6 -1.4");
            Assert.Equal(tuned, Angle(center));
        }

        [Fact]
        public void AnAimLocksOnATapWithinItsOffsetOfTheSymbolOnly()
        {
            using var run = PlayerSession.Start("CyberneticEye", 5);
            run.Do("wait 3");
            Tune(run, "BlurDial", "CyberneticViewBlur");
            Tune(run, "NoiseDial", "CyberneticViewNoise");
            run.Do("wait 1.5");
            dynamic aim = run.Find("HorizontalAim", "CiberneticAim");
            float symbol = (float)run.Find("PointerHead", "UnityEngine.Transform").position.x;
            Func<float> distance = () => Math.Abs((float)aim.transform.position.x - symbol);
            // The first loop waits until the aim is at least 1 unit from the symbol. The second
            // waits until it comes back within 0.68, so the next tap lands on the way in but
            // before focus shows.
            for (int i = 0; i < 300 && distance() < 1f; i++)
                run.Do("wait 0.033");
            for (int i = 0; i < 300 && distance() > 0.68f; i++)
                run.Do("wait 0.033");
            Assert.DoesNotContain("HorizontalAimFocus", run.Do("scene"));
            run.Do("tap HorizontalAim");
            run.Do("wait 1");
            // A tap outside the focus range does not lock the aim.
            Assert.False(aim.IsAimTuned);
            for (int i = 0; i < 300 && !run.Do("scene").Contains("HorizontalAimFocus"); i++)
                run.Do("wait 0.033");
            // The focus marker appears once the aim is between 0.43 and 0.5 units from the symbol.
            Assert.InRange(distance(), 0.43f, 0.5f);
            run.Do("tap HorizontalAim");
            run.Do("wait 0.5");
            Assert.True(aim.IsAimTuned);
            // Locking snaps the aim exactly onto the symbol's x.
            Assert.Equal(0f, distance());
        }

        /// <summary>Where a slider's slot lies: four slots along its width, 100 units centred on it.</summary>
        static string Slot(dynamic slider, int slot)
        {
            // Slot positions run from x - 50 to x + 50 in steps of 100/3. For example, slot 1 lies
            // at x - 16.67 and slot 3 at x + 50.
            return FormattableString.Invariant($"{(float)slider.position.x - 50f + slot * 100f / 3f} {(float)slider.position.y}");
        }

        [Fact]
        public void TheOlderEyeClearsItsViewOnTheDialsAndEndsOnceBothSlidersStandOnTheirSolvedSlots()
        {
            using var run = PlayerSession.Start("CyberneticEye4_3", 5);
            run.Do("click Blue");
            dynamic eye = run.Static("CyberneticEyeController", "instance");
            // Choosing Blue sets the blue channel of the eye's second background panel to 1.
            Assert.Equal(1f, (float)eye.backgroundPanel[1].color.b);
            Assert.Contains("[sound] hp-45", run.Do("wait 5"));
            dynamic view = run.Find("EyeViewCamera", "CiberneticEyeView");
            // The blur dial is dragged at x -6 and the noise dial at x 6, each through three -1.4
            // drags and then three -2.6 drags. Drags stop once the view's private flag for that
            // issue is set.
            foreach (var (dial, clear) in new[] { ("BlurDial -6 ", "_blurDisabled"), ("NoiseDial 6 ", "_noisesDisabled") })
                foreach (var y in new[] { "-1.4", "-1.4", "-1.4", "-2.6", "-2.6", "-2.6" })
                    if (!(bool)PlayerSession.Get(view, clear))
                        run.Do("drag " + dial + y);
            Assert.Contains("View is clear", run.Output);
            // Each slider is dragged to the slot whose value in its list is 0. After the colour
            // slider reaches its slot, the expected sound plays and the main canvas animator is
            // disabled.
            Assert.Contains("[sound] Vubor lypu", run.Do("drag SliderColor " + Slot(eye.sliderColor, eye.listColorValue.IndexOf(0f))) + run.Do("wait 1"));
            Assert.False(run.Find("CanvasMain", "UnityEngine.Animator").enabled);
            // The blur slider is the last one, and its solved slot ends the level: hp-46,
            // CabinetState Final, one WinPanel and a single switch to the cabinet.
            string end = run.Do("drag SliderBlur " + Slot(eye.sliderBlur, eye.listBlurValue.IndexOf(0f))) + run.Do("wait 6");
            Assert.Contains("[sound] hp-46", end);
            Assert.Equal("Final", run.Var("CabinetState"));
            Assert.Equal(1, Count(run.Do("scene"), "WinPanel"));
            run.Do("wait 5");
            Assert.Equal(1, Count(run.Output, "[scene] OculistCabinet"));
        }
    }
}
