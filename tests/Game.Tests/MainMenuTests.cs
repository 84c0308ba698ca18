/*
 * Checks the main menu and level flow: the age buttons, the order of upcoming scenes with and
 * without a purchase, the RandomList helper, saved level progress, and values that must survive a
 * scene change. Session tests read game state through Static and Var, and Difficulty reads the
 * controller's public difficulty field by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        static object Difficulty(PlayerSession run)
        {
            object controller = run.Static("DifficultyController", "instance");
            return controller.GetType().GetField("difficulty").GetValue(controller);
        }

        [Fact]
        public void TheAgeButtonsStartThePatientRouteAtTheirDifficulty()
        {
            using var run = PlayerSession.Start("MainMenu");
            string intro = run.Do("wait 9");
            Assert.Contains("[sound] Kid lounge 1 Loop", run.Output);
            Assert.Contains("[sound] Xlop", intro);
            // After about 1.1 s, the settings panel appears in the scene dump at (340, -75).
            Assert.Contains("Settings (340, -75)", run.Do("click SettingsButton") + run.Do("wait 1.1") + run.Do("scene"));
            // On a first run, Play2+ targets Cabinet at difficulty 1. A later session with
            // IsFirstRunning false uses Play5+ and targets WaitingRoom at difficulty 2.
            run.Do("click Play2+");
            Assert.Equal("Cabinet", run.Static("OBTAVEL.SceneManagement.SceneLoaderBase", "GetTargetSceneName"));
            Assert.Equal("Cabinet", run.Var("StartScene").ToString());
            Assert.Equal(1, Difficulty(run));
            run.Do("wait 3");

            using var later = PlayerSession.Start("MainMenu");
            later.SetVar("IsFirstRunning", false);
            later.Do("wait 1");
            later.Do("click Play5+");
            Assert.Equal("WaitingRoom", later.Static("OBTAVEL.SceneManagement.SceneLoaderBase", "GetTargetSceneName"));
            Assert.Equal(2, Difficulty(later));
        }

        [Fact]
        public void ThePaidSceneComesFirstAndThenAfterTwoThenOneFreeScenes()
        {
            using var run = PlayerSession.Start("Nowhere");
            // Nine picks in a fresh session: the paid scene ChooiceContactLenses comes first, and
            // then runs of two and one free scenes alternate between paid ones.
            var picks = Enumerable.Range(0, 9).Select(i => run.Static("LevelSequenceController", "GetNextScene").ToString()).ToArray();
            Assert.Equal("P F F P F P F F P", string.Join(" ", picks.Select(p => p == "ChooiceContactLenses" ? "P" : "F")));
            Assert.All(picks.Where(p => p != "ChooiceContactLenses"), p => Assert.Contains(p, new[] { "CheckEyes", "EyesDilator", "Daltonism", "BlurSymbol" }));

            using var bought = PlayerSession.Start("Nowhere", 2);
            // After buying "admob", 30 picks never repeat a scene twice in a row and cover exactly
            // five distinct scenes.
            bought.Buy("admob");
            var scenes = Enumerable.Range(0, 30).Select(i => bought.Static("LevelSequenceController", "GetNextScene").ToString()).ToArray();
            Assert.True(scenes.Zip(scenes.Skip(1)).All(pair => pair.First != pair.Second));
            Assert.Equal(5, scenes.Distinct().Count());
        }

        [Fact]
        public void ARandomListGivesEveryElementOnceARoundForever()
        {
            var list = new RandomList<int>(new List<int> { 1, 2, 3 });
            // Each round of three Get calls returns every element once, in any order.
            for (int round = 0; round < 4; round++)
                Assert.Equal(new[] { 1, 2, 3 }, new[] { list.Get(), list.Get(), list.Get() }.OrderBy(n => n));
            // A one-element list is rejected with a plain Exception.
            Assert.Throws<Exception>(() => new RandomList<int>(new List<int> { 1 }));
        }

        [Fact]
        public void TheLevelSetIsKeptEvenBeforeAnyWasSaved()
        {
            // Prefs are cleared so that SetLevel runs with no saved level. NextLevel then adds
            // one, taking 5 to 6.
            UnityEngine.PlayerPrefs.DeleteAll();
            ProgressManager.SetLevel(5);
            Assert.Equal(5, ProgressManager.GetLevel());
            ProgressManager.SetLevel(5);
            ProgressManager.NextLevel();
            Assert.Equal(6, ProgressManager.GetLevel());
        }

        [Fact]
        public void BufferValuesAndClearedPrefsOutliveASceneChange()
        {
            using var run = PlayerSession.Start("MainMenu");
            // The enum value is parsed through reflection because PatientType is reached only by
            // name.
            run.SetVar("PatientType", Enum.Parse(run.Type("PatientType"), "Cat"));
            run.Do("click ClearSave");
            Assert.Equal("", run.Do("prefs"));
            run.Static("OBTAVEL.SceneLoader", "SwitchToScene", "MainMenu");
            run.Do("wait 2");
            // After ClearSave and a reload of MainMenu, the buffer still holds Cat and
            // IsFirstRunning is true again.
            Assert.Equal("Cat", run.Var("PatientType").ToString());
            Assert.Equal(true, run.Var("IsFirstRunning"));
        }
    }
}
