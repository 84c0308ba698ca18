/*
 * Checks scene switching. SceneLoaderBase fades out through ServiceFade, asks the registered
 * ISceneOffer objects once the screen is covered, loads the target and fades back in. Apart from
 * the session tests, the static constructor registers two one-object scenes, From and To, and the
 * tests drive EngineLoop frames directly. One static Recorder acts as both fade receiver and
 * offer, logging each event with the seconds since Start, and the tests remove the offers they
 * add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.PromoModules;
using OBTAVEL.SceneManagement;
using RateMePlugin;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class SceneChangeTests
    {
        [Fact]
        public void ASceneChangeFadesLoadsWithProgressAndFadesBack()
        {
            using var run = PlayerSession.Start("MainMenu");
            var progress = new List<float>();
            // Subscribes to the static event by reflection. The last progress value reported must
            // be 1.
            run.Type("OBTAVEL.SceneManagement.SceneLoaderBase").GetEvent("OnLoadProgressChange").AddEventHandler(null, (Action<float>)progress.Add);
            run.Static("OBTAVEL.SceneLoader", "SwitchToScene", "MainMenu");
            Assert.Equal(true, run.Static("OBTAVEL.SceneManagement.SceneLoaderBase", "IsLoadingLevel"));
            string output = run.Do("wait 2");
            // The switch passes through the empty scene None before MainMenu is entered.
            Assert.True(output.IndexOf("[scene] None") < output.IndexOf("[scene] MainMenu"));
            Assert.Equal(1f, progress[^1]);
            Assert.Equal(false, run.Static("OBTAVEL.SceneManagement.SceneLoaderBase", "IsLoadingLevel"));
            Assert.Contains("Main Camera", run.Do("scene"));
        }

        [Fact]
        public void TheBackKeyLeavesTheCabinetForTheMenu()
        {
            using var run = PlayerSession.Start("OculistCabinet");
            Assert.Contains("[scene] MainMenu", run.Do("wait 1") + run.Do("key Escape") + run.Do("wait 2"));
        }

        sealed class Recorder : IFadeReceiver, ISceneOffer
        {
            public readonly List<string> Log = new List<string>();
            public float Start;

            /// <summary>
            /// Times are logged to one decimal place, which is the form the expected strings
            /// compare against.
            /// </summary>
            void Add(string entry) { Log.Add(entry + " " + (Time.time - Start).ToString("0.0")); }

            public void OnFade(float alpha) { Add("fade " + alpha); }

            /// <summary>
            /// Declines every offer, so its log entry marks when offers are asked without changing
            /// the switch.
            /// </summary>
            public bool CanBeShown(string current_scene) { Add("offers"); return false; }

            public OfferReply OnShow(string current_scene) { return OfferReply.None; }
        }

        static readonly Recorder recorder = new Recorder();

        /// <summary>
        /// Runs once, before the first test in this class that uses the class.
        /// </summary>
        static SceneChangeTests()
        {
            SceneManager.Register("From", () => new GameObject("from"));
            SceneManager.Register("To", () => new GameObject("to"));
            ServiceFade.AddReceiver(recorder);
        }

        /// <summary>Switches from one test scene to another and logs, with their times, the
        /// fades, the moment the offers are asked (once the screen is obscured), the scenes entered
        /// and the completion.</summary>
        static string Switch(TransitionMethod method)
        {
            // From is loaded and one frame is run before the offer is attached. The log and clock
            // are then reset so that times count from the switch.
            SceneManager.LoadFirstScene("From");
            EngineLoop.RunFrame();
            SceneLoaderBase.AddOffer(recorder);
            recorder.Log.Clear();
            recorder.Start = Time.time;
            UnityAction<Scene, Scene> changed = (from, to) => recorder.Log.Add("scene " + to.name + " " + (Time.time - recorder.Start).ToString("0.0"));
            SceneManager.activeSceneChanged += changed;
            SceneLoaderBase.SwitchToScene("To", method);
            // Frames run until loading ends, at most 600 of them, and one more second then
            // captures the fade back.
            for (int i = 0; i < 600 && SceneLoaderBase.IsLoadingLevel(); i++)
                EngineLoop.RunFrame();
            recorder.Log.Add("complete " + (Time.time - recorder.Start).ToString("0.0"));
            EngineLoop.Run(1f);
            // The handler and the offer are removed so that later switches do not log into this
            // recorder.
            SceneManager.activeSceneChanged -= changed;
            SceneLoaderBase.RemoveOffer(recorder);
            return string.Join(", ", recorder.Log);
        }

        /// <summary>
        /// Tween fades out over 0.5 s, passes through None and fades back after completion. Simple
        /// skips None. CrossFade begins at once. NoTransition's fade back is logged before
        /// completion.
        /// </summary>
        [Theory]
        [InlineData(TransitionMethod.Tween, "fade 1 0.5, scene None 0.5, offers 0.5, fade 1 0.6, scene To 0.6, complete 0.6, fade 0 1.2")]
        [InlineData(TransitionMethod.Simple, "fade 1 0.5, offers 0.5, fade 1 0.5, scene To 0.6, complete 0.6, fade 0 1.1")]
        [InlineData(TransitionMethod.CrossFade, "fade 1 0.0, offers 0.0, fade 1 0.0, scene To 0.1, complete 0.1, fade 0 0.6")]
        [InlineData(TransitionMethod.NoTransition, "fade 1 0.0, offers 0.0, fade 1 0.0, scene To 0.1, fade 0 0.1, complete 0.1")]
        public void EachTransitionFadesObscuresLoadsAndCompletesInItsOrder(TransitionMethod method, string expected)
        {
            Assert.Equal(expected, Switch(method));
        }

        [Fact]
        public void NoSceneAndASecondSwitchWhileLoadingAreRefused()
        {
            // A switch to None is refused with null.
            Assert.Null(SceneLoaderBase.SwitchToScene("None"));
            SceneManager.LoadFirstScene("From");
            var first = SceneLoaderBase.SwitchToScene("To");
            // A second switch during loading returns the first operation and keeps To as the
            // target.
            Assert.Same(first, SceneLoaderBase.SwitchToScene("From"));
            Assert.Equal("To", SceneLoaderBase.GetTargetSceneName());
            EngineLoop.Run(2f);
            Assert.Equal("To", SceneManager.GetActiveScene().name);
        }

        sealed class Offer : ISceneOffer
        {
            public bool Answers, Asked;
            public string Scene;

            public bool CanBeShown(string current_scene) { Asked = true; return Answers; }

            public OfferReply OnShow(string current_scene)
            {
                // Answering redirects the switch to this offer's scene.
                SceneLoaderBase.SetTargetScene(Scene);
                return OfferReply.Show;
            }
        }

        [Fact]
        public void OffersAreAskedInOrderAndTheFirstThatAnswersWins()
        {
            Offer silent = new Offer(), first = new Offer { Answers = true, Scene = "From" }, late = new Offer { Answers = true, Scene = "To" };
            foreach (var offer in new[] { silent, first, late })
                SceneLoaderBase.AddOffer(offer);
            try
            {
                // silent declines, and first answers and redirects to From, so late is never
                // asked.
                Assert.Contains("scene From", Switch(TransitionMethod.Simple));
                Assert.True(silent.Asked && first.Asked && !late.Asked);
            }
            finally
            {
                SceneLoaderBase.RemoveOffers<Offer>();
            }
        }

        [Fact]
        public void RateMeIsOfferedAfterTheCabinetAtEvenPatientCounts()
        {
            var offer = new RateMeOffer();
            // RateMe is shown only for an even, non-zero count in OculistCabinet. Odd counts, zero
            // and other scenes all decline.
            foreach (var (count, scene, expected) in new[] { (2, "OculistCabinet", true), (3, "OculistCabinet", false), (0, "OculistCabinet", false), (4, "WaitingRoom", false) })
            {
                BufferManager.SetVar(BufferManagerVars.CariedPatientsCount, count);
                Assert.Equal(expected, offer.CanBeShown(scene));
            }
            // The shared buffer count is reset for later tests.
            BufferManager.SetVar(BufferManagerVars.CariedPatientsCount, 0);
        }

        [Fact]
        public void PauseStopsTimeAndTheListenerUntilToggledBack()
        {
            // SetPause(true) sets the time scale to zero and pauses the AudioListener, and
            // TogglePause undoes both.
            PauseManager.SetPause(true);
            Assert.True(PauseManager.IsPaused() && Time.timeScale == 0f && AudioListener.pause);
            PauseManager.TogglePause();
            Assert.False(PauseManager.IsPaused() || Time.timeScale == 0f || AudioListener.pause);
        }
    }
}
