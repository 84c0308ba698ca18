/*
 * Plays the waiting room and the oculist cabinet through a PlayerSession by sending text commands
 * (wait, tap, click, scene) and comparing their output and session variables. The tests check
 * which patient may be sent in and what the cabinet does with the stored patient. They also check
 * how a finished patient is counted and routed, and that the rate-me offer comes only once.
 * Several tests set variables directly before waiting, to start the cabinet in a chosen state.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class WaitingRoomOculistCabinetTests
    {
        /// <summary>After the nurse's lines and the clouds: the patient whose time is the clock's,
        /// and another.</summary>
        static (string right, string wrong) Patients(PlayerSession run)
        {
            run.Do("wait 8");
            var listing = run.Do("scene");
            var clock = Regex.Match(listing, "Clock [^\n]*\"(.*)\"").Groups[1].Value;
            // A patient counts only if its line, indented two spaces, is followed by a Cloud line
            // and then a Time line; the patient's first word becomes the key and the quoted time
            // the value, and a repeated name makes ToDictionary throw.
            var times = Regex.Matches(listing, "  (\\w+) [^\n]*\n +Cloud [^\n]*\n +Time [^\n]*\"(.*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            Assert.Equal(4, times.Count);
            // Single throws unless exactly one patient shares the clock's time, so the test stops
            // there rather than tapping an unchecked patient.
            return (times.Single(t => t.Value == clock).Key, times.First(t => t.Value != clock).Key);
        }

        /// <summary>
        /// The enum type is looked up by name inside the session, so SetVar receives a value of the
        /// game's own type rather than a string.
        /// </summary>
        static object Value(PlayerSession run, string type, string value) { return Enum.Parse(run.Type(type), value); }

        [Fact]
        public void TappingThePatientOfTheClocksTimeLeadsItToTheOculistCabinet()
        {
            using var run = PlayerSession.Start("WaitingRoom", 3);
            var (right, _) = Patients(run);
            Assert.Contains("WalkingAnimationStarted", run.Do("tap " + right));
            Assert.Contains("[scene] OculistCabinet", run.Do("wait 13"));
            // PatientType ends up holding the name of the patient that was tapped.
            Assert.Equal(right, run.Var("PatientType").ToString());
            Assert.Equal("Start", run.Var("CabinetState"));
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
        }

        [Fact]
        public void AWrongTimeOrATapWhilePausedMovesNobody()
        {
            using var run = PlayerSession.Start("WaitingRoom", 4);
            var (right, wrong) = Patients(run);
            // Joining both outputs and expecting an empty string checks that neither the wrong tap
            // nor the next 10 seconds produced any output.
            Assert.Equal("", run.Do("tap " + wrong) + run.Do("wait 10"));
            run.Do("click PauseButton");
            Assert.Equal("", run.Do("tap " + right));
            run.Do("click Resume");
            // Still empty after resuming, so the paused tap was dropped rather than queued.
            Assert.Equal("", run.Do("wait 10"));
            Assert.Contains("WalkingAnimationStarted", run.Do("tap " + right));
        }

        [Fact]
        public void TheStoredPatientComesInAndTheDoctorAnnouncesTheLensScene()
        {
            using var run = PlayerSession.Start("OculistCabinet", 5);
            // Set before any waiting, so the cabinet brings in a Fox instead of its own choice.
            run.SetVar("PatientType", Value(run, "PatientType", "Fox"));
            run.Do("wait 4");
            Assert.Matches("Patients [^\n]*\n +Fox \\(-2, -1\\)", run.Do("scene"));
            var said = run.Do("wait 12");
            // Both sounds must come one right after the other in the output.
            Assert.Contains("[sound] hp-9\n[sound] hp-10", said);
            Assert.Contains("[scene] ChooiceContactLenses", said);
        }

        [Fact]
        public void AFinalPatientGetsItsGlassesIsCountedAndLeavesForTheOtherRoute()
        {
            using var run = PlayerSession.Start("OculistCabinet", 6);
            run.SetVar("CabinetState", "Final");
            run.SetVar("StartScene", Value(run, "StartScene", "Cabinet"));
            run.SetVar("GlassRim", Value(run, "GlassRimType", "Paid2"));
            // Color32 is created through reflection from the session's own type: red, with full
            // alpha.
            run.SetVar("LenseColor", Activator.CreateInstance(run.Type("UnityEngine.Color32"), (byte)255, (byte)0, (byte)0, (byte)255));
            run.Do("wait 1");
            Assert.Matches("Cat \\(-2, -1\\)\n +Head [^\n]*\n(.*\n)* +GlassesRim ", run.Do("scene"));
            // The finished patient has a GlassesRim below its Head, and the stored GlassRim is
            // cleared.
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
            Assert.Contains("[scene] WaitingRoom", run.Do("wait 12"));
            Assert.Equal(1, run.Var("CariedPatientsCount"));
            // The count goes from 0 to 1, and StartScene switches from Cabinet to WaitingRoom.
            Assert.Equal("WaitingRoom", run.Var("StartScene").ToString());
        }

        [Fact]
        public void TheRateMeOfferComesOnceAtTwoCuredPatientsAndTheNextPatientReachesItsMiniGame()
        {
            using var run = PlayerSession.Start("OculistCabinet", 7);
            run.SetVar("CabinetState", "Final");
            // Starting at 1 means this cure makes two, the count at which RateMeScene is shown.
            run.SetVar("CariedPatientsCount", 1);
            run.SetVar("IsFirstRunning", false);
            run.SetVar("StartScene", Value(run, "StartScene", "Cabinet"));
            Assert.Matches("'RateMeScene'[\\s\\S]*\\[scene\\] MainMenu", run.Do("wait 14"));
            run.Do("wait 9");
            // The first Play5+ after the offer brings HomeADSBox and a return to MainMenu instead
            // of a game.
            Assert.Matches("'HomeADSBox'[\\s\\S]*\\[scene\\] MainMenu", run.Do("click Play5+") + run.Do("wait 2"));
            run.Do("wait 9");
            run.Do("click Play5+");
            run.Do("wait 2");
            var (right, _) = Patients(run);
            run.Do("tap " + right);
            var said = run.Do("wait 30");
            Assert.Matches("\\[scene\\] OculistCabinet\n(.*\n)*\\[scene\\] (CheckEyes|EyesDilator|Daltonism|BlurSymbol|ChooiceContactLenses)", said);
            // By then the count has passed two, so the offer must not appear again on the way to
            // the mini-game.
            Assert.DoesNotContain("RateMeScene", said);
        }
    }
}
