using System.Linq;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives a live session through commands and reads its log, buffer vars and prefs,
    /// so waits and tap targets follow the game's own timings and object names.
    /// </summary>
    public class LensTests
    {
        /// <summary>The lens group, whose target is the lens the patient asks for.</summary>
        static object Lenses(PlayerSession run)
        {
            var controller = run.Find("LenseChoiseController", "LenseChoiseController");
            // Relies on the order of _sequenceGroups: the lens group must stay at index 1, or
            // every test using this reads the wrong group.
            return ((System.Collections.IList)PlayerSession.Get(PlayerSession.Get(controller, "_glassesChosingSequence"), "_sequenceGroups"))[1];
        }

        [Fact]
        public void FromTheMenuAFrameThenTheAskedLensEndInOculistCabinet()
        {
            using var run = PlayerSession.Start("MainMenu");
            run.Do("wait 1");
            run.Do("click ChooseLens");
            run.Do("wait 2");
            Assert.Contains("  Dog (", run.Do("scene"));
            run.Do("tap MaleDefault");
            run.Do("wait 4");
            // Read after the 4 s wait so the group has already picked its target; the first target
            // environment is the lens the patient asks for.
            var asked = (string)((dynamic)((System.Collections.IList)PlayerSession.Get(Lenses(run), "_targetEnvironments"))[0]).name;
            // Whichever of the two free lenses was not asked is refused with hp-2, and the cabinet
            // state stays unset.
            Assert.Contains("[sound] hp-2", run.Do("tap " + (asked == "BlueLense" ? "GreenLense" : "BlueLense")) + run.Do("wait 3"));
            Assert.Null(run.Var("CabinetState"));
            run.Do("tap " + asked);
            // Polls in 0.03 s steps for at most 180 frames, about 5.4 s, and stops once the
            // cabinet scene is logged. A timeout fails on the next assert, which checks the whole
            // output.
            for (int frame = 0; frame < 180 && !run.Do("wait 0.03").Contains("[scene] OculistCabinet"); frame++) { }
            Assert.Contains("[scene] OculistCabinet", run.Output);
            Assert.Equal("MaleDefault", run.Var("GlassRim").ToString());
            // Blue lens must give pure blue, anything else pure green, both fully opaque.
            Assert.Equal(asked == "BlueLense" ? "RGBA(0, 0, 255, 255)" : "RGBA(0, 255, 0, 255)", run.Var("LenseColor").ToString());
            Assert.Equal("Final", run.Var("CabinetState"));
        }

        [Fact]
        public void ALockedItemOpensTheBuyPanelIsAnsweredUnpaidAndStaysLocked()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            run.Do("wait 2");
            run.Do("tap Paid1");
            Assert.True(run.Find("BuyPanel").activeSelf);
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'glasses'", run.Do("click Buy"));
            // The fader refuses a click right after the failed purchase and only closes the panel
            // after the 0.5 s wait.
            Assert.Contains("Fader cannot be clicked", run.Do("click Fader"));
            run.Do("wait 0.5");
            run.Do("click Fader");
            Assert.False(run.Find("BuyPanel").activeSelf);
            Assert.True(run.Find("Paid1Lock").activeSelf);
            Assert.Null(run.Var("GlassRim"));
            // A failed purchase must store no BillingManager product pref.
            Assert.DoesNotContain("BillingManager:Product", run.Do("prefs"));
        }

        [Fact]
        public void TheAskedLensIsNeverALockedOne()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            run.Do("wait 1");
            var group = Lenses(run);
            var pick = group.GetType().GetMethod("SetTargetEnvironment", BindingFlags.Instance | BindingFlags.NonPublic);
            // Calls the private picker 40 times; its sorted distinct results must be exactly the
            // two free lenses, so a locked one is never asked.
            var asked = Enumerable.Range(0, 40).Select(_ => (string)((dynamic)pick.Invoke(group, null)).name).Distinct().OrderBy(n => n);
            Assert.Equal(new[] { "BlueLense", "GreenLense" }, asked);
        }

        [Fact]
        public void APurchaseUnlocksAtOnceAndTheBoughtEyeDraggedOnLeadsToCyberneticEye()
        {
            using var run = PlayerSession.Start("ChooiceContactLenses");
            // Difficulty is set before the first wait so the scene starts with it.
            run.Find("UIController", "DifficultyController").difficulty = 2;
            run.Do("wait 2");
            // No wait after buying: the locks must drop at once.
            run.Buy("glasses");
            Assert.False(run.Find("Paid1Lock").activeSelf);
            Assert.False(run.Find("Paid2Blocker").activeSelf);
            run.Do("drag Paid2 2 0.5");
            Assert.Equal("Paid2", run.Var("GlassRim").ToString());
            run.Do("wait 4");
            run.Buy("cyber_lens");
            Assert.False(run.Find("CyberneticEyeLock").activeSelf);
            run.Do("drag CyberneticEye 2 0.5");
            Assert.Contains("[sound] hp-44", run.Do("wait 5"));
            Assert.Contains("[scene] CyberneticEye", run.Output);
            Assert.Equal("CyberneticEye", run.Var("GlassRim").ToString());
            Assert.DoesNotContain("Exception", run.Output);
        }

        [Fact]
        public void TheOlderLensChoiceTakesOnlyALensDraggedOntoThePatientAndEndsWithTheAskedOne()
        {
            using var run = new PlayerSession();
            // The session is built without starting so this static switch is set before the first
            // scene loads.
            run.Type("Player.SceneSetups").GetField("OldLensChoice").SetValue(null, true);
            run.Start("MainMenu");
            foreach (var step in new[] { "wait 9", "click Play5+", "wait 3", "click Skip", "wait 3", "click SkipButton" })
                run.Do(step);
            Assert.Contains("[scene] ChooiceContactLenses", run.Do("wait 20"));
            string asked = (string)PlayerSession.Get(run.Static("GlassController", "instance"), "nameGlass");
            run.Do("tap " + asked);
            run.Do("wait 1");
            // A drag that does not end on the patient sounds knopka and must not play ZvykZaleta.
            // The lens stays usable for the following drag.
            string away = run.Do("drag " + asked + " -4 4") + run.Do("wait 1");
            Assert.Contains("[sound] knopka", away);
            Assert.DoesNotContain("ZvykZaleta", away);
            Assert.Contains("[scene] OculistCabinet", run.Do("drag " + asked + " 2 0") + run.Do("wait 5"));
            Assert.Equal("Final", run.Var("CabinetState"));
        }

        [Fact]
        public void TheOlderLensChoiceStartedAloneTriesATappedLensWhereItRestsAndSendsAWrongOneOff()
        {
            using var run = new PlayerSession();
            run.Type("Player.SceneSetups").GetField("OldLensChoice").SetValue(null, true);
            run.Start("ChooiceContactLenses");
            run.Do("wait 1");
            string asked = (string)PlayerSession.Get(run.Static("GlassController", "instance"), "nameGlass");
            // The first of the three older lenses that is not the asked one.
            string wrong = new[] { "LenseBlue", "LenseGreen", "LenseRed" }.First(n => n != asked);
            string refused = run.Do("tap " + wrong) + run.Do("wait 5");
            // A refusal plays either hp-24 or hp-25.
            Assert.Matches(@"\[sound\] hp-2[45]", refused);
            // The refused lens is sent off beyond x = 20.
            Assert.True(run.Find(wrong).transform.position.x > 20f);
            Assert.Contains("[scene] OculistCabinet", run.Do("tap " + asked) + run.Do("wait 6"));
            Assert.Equal("Final", run.Var("CabinetState"));
        }
    }
}
