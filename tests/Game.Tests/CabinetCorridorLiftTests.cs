/*
 * Plays the cabinet, corridor and lift scenes through a PlayerSession and reads object positions
 * from the listing the scene command prints. Objects parses that listing and Lane turns a y
 * position into a lane number. GoTo taps neighbouring lane stripes until the doctor stands in the
 * wanted lane, which the corridor tests use to meet or dodge what comes towards her. The last test
 * builds a patient panel directly from components and checks when it reports all patients
 * examined.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CabinetCorridorLiftTests
    {
        /// <summary>
        /// Matches indented lines of the form name (x, y), capturing the name and both coordinates.
        /// </summary>
        static readonly Regex Placed = new Regex(@"^ *(\w+) \(([-\d.]+), ([-\d.]+)\)", RegexOptions.Multiline);

        /// <summary>The scene's objects with their positions, as the player lists them.</summary>
        static List<(string name, double x, double y)> Objects(PlayerSession run)
        {
            // Coordinates are parsed with the invariant culture, so the decimal point is read the
            // same under any system culture.
            return Placed.Matches(run.Do("scene")).Select(m => (m.Groups[1].Value, double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture))).ToList();
        }

        /// <summary>
        /// Lanes are 1.2 units apart with lane 4 at y = 0: y = -1.2 gives round(3) = 3 and y = -3.6
        /// gives 1.
        /// </summary>
        static int Lane(double y) { return (int)Math.Round(y / 1.2 + 4); }

        static int DoctorLane(PlayerSession run) { return Lane(Objects(run).First(o => o.name == "Evdavio").y); }

        /// <summary>Taps the floor stripe next to the doctor's lane, towards the lane wanted.</summary>
        static void GoTo(PlayerSession run, int lane)
        {
            // Moves one lane per tap towards the target, rereading the doctor's lane before each
            // tap, and stops after four taps so an unreachable lane cannot loop forever.
            for (int i = 0, now; i < 4 && (now = DoctorLane(run)) != lane; i++)
            {
                run.Do("tap Lane" + (now + Math.Sign(lane - now)));
                run.Do("wait 0.3");
            }
        }

        [Fact]
        public void IntroFromTheMenuPlaysThePhoneCallAndGoesToTheCorridor()
        {
            using var run = PlayerSession.Start("MainMenu", 1);
            run.Do("wait 9");
            // After Play2+, the cabinet loads with IsFirstRunning false, CabinetState Start and a
            // PatientType value. After 20 s the output holds the voice lines and the phone in
            // order, then the corridor.
            Assert.Contains("[scene] Cabinet", run.Do("click Play2+") + run.Do("wait 2"));
            Assert.Equal(false, run.Var("IsFirstRunning"));
            Assert.Equal("Start", run.Var("CabinetState"));
            Assert.Equal("PatientType", run.Var("PatientType").GetType().Name);
            run.Do("wait 20");
            Assert.Matches(@"(?s)\[scene\] Cabinet.*hp-2.*hp-3.*\] phone.*hp-4.*\[scene\] Corridor", run.Output);
        }

        [Fact]
        public void OnlyTheFirstIntroGreetsAndSkipAlternatesCorridorAndLift()
        {
            using var run = PlayerSession.Start("Cabinet", 1);
            // The first intro, even skipped, still plays the greeting hp-2 and leads to the
            // corridor; reloading the cabinet plays hp-3 without hp-2 and leads to the lift
            // instead.
            string first = run.Do("wait 2") + run.Do("click Skip") + run.Do("wait 2");
            Assert.Contains("hp-2", first);
            Assert.Contains("[scene] Corridor", first);
            run.Static("UnityEngine.SceneManagement.SceneManager", "LoadScene", "Cabinet");
            string second = run.Do("wait 2") + run.Do("click Skip") + run.Do("wait 2");
            Assert.DoesNotContain("hp-2", second);
            Assert.Contains("hp-3", second);
            Assert.Contains("[scene] Lift", second);
        }

        [Fact]
        public void ExaminingEveryPanelPatientBringsTheLiftThatRidesToTheOculist()
        {
            using var run = PlayerSession.Start("Corridor", 1);
            // Every half second, steps into the lane of the first listed patient object still
            // right of x = -3.5, for up to 400 rounds or until the lift loads.
            for (int i = 0; i < 400 && !run.Output.Contains("[scene] Lift"); i++)
            {
                run.Do("wait 0.5");
                var ahead = Objects(run).Where(o => o.name.StartsWith("Crutch") || o.name.StartsWith("Kreslo") || o.name.StartsWith("Katalka"))
                    .Where(o => o.x > -3.5).ToList();
                if (ahead.Count > 0)
                    GoTo(run, Lane(ahead[0].y));
            }
            // The output must show an hp-5 to hp-7 line, then an hp-47 to hp-49 line, then
            // Magic_1, which appears three times in all, before the move to the lift.
            Assert.Matches(@"(?s)\] hp-[567]\n.*?\] hp-4[789]\n.*?Magic_1", run.Output);
            Assert.Equal(3, Regex.Matches(run.Output, "Magic_1").Count);
            Assert.Matches(@"(?s)Start moving to lift.*\[scene\] Lift", run.Output);
            string ride = run.Do("wait 20");
            // During the 20 s ride the indicator line is printed five times, then the door
            // sequence ends in OculistCabinet with the glass rim Empty.
            Assert.Equal(5, Regex.Matches(ride, "Индикатор этажей").Count);
            Assert.Matches(@"(?s)Г_Шаг1.*Дверь закрылась.*\[scene\] OculistCabinet", ride);
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
        }

        [Fact]
        public void SwipesBeyondTheThresholdAndTapsAboveOrBelowChangeLane()
        {
            using var run = PlayerSession.Start("Corridor", 1);
            dynamic doctor = run.Static("PeppasControllerCorridor", "Instance");
            run.Do("wait 0.5");
            // A drag to -4 0 plays the lane sound, and a drag to -4 3 leaves her on lane 3 with
            // sorting layer Line_3. From there, drags to -4 4 and to -4 -2.1 play no lane sound
            // and she stays on lane 3.
            Assert.Contains("UpDownPepa", run.Do("drag Evdavio -4 0"));
            run.Do("drag Evdavio -4 3");
            Assert.Equal(3, (int)doctor.CurrentLine);
            Assert.Equal("Line_3", (string)doctor.SpritesToReorder[0].sortingLayerName);
            Assert.DoesNotContain("UpDownPepa", run.Do("drag Evdavio -4 4"));
            Assert.DoesNotContain("UpDownPepa", run.Do("drag Evdavio -4 -2.1"));
            run.Do("wait 0.5");
            Assert.Equal(3, DoctorLane(run));
            // A tap on the stripe below moves her down one lane, from 3 to 2.
            run.Do("tap Lane1");
            run.Do("wait 0.5");
            Assert.Equal(2, DoctorLane(run));
            // A tap below followed at once by one above leaves her on lane 2.
            run.Do("tap Lane1");
            run.Do("tap Lane3");
            run.Do("wait 0.5");
            Assert.Equal(2, DoctorLane(run));
            // Taps and drags made while paused have no effect after resume.
            run.Do("click PauseButton");
            run.Do("tap Lane1");
            run.Do("drag Evdavio -4 -2.1");
            run.Do("click ResumeButton");
            run.Do("wait 0.5");
            Assert.Equal(2, DoctorLane(run));
        }

        [Fact]
        public void AStaticObstacleInHerLaneStopsHerWithAHitAndOnlyThere()
        {
            using var run = PlayerSession.Start("Corridor", 1);
            dynamic doctor = run.Static("PeppasControllerCorridor", "Instance");
            run.Do("wait 0.5");
            // Takes the lane of the first listed obstacle right of x = 0 and moves to the next
            // lane in the cycle 1, 2, 3 via blocked % 3 + 1, e.g. 3 % 3 + 1 = 1, so no hit comes
            // within 5 s.
            int blocked = Lane(Objects(run).First(o => o.name.StartsWith("Obstacle") && o.x > 0).y);
            GoTo(run, blocked % 3 + 1);
            Assert.DoesNotContain("Удар", run.Do("wait 5"));
            string hit = "";
            // Then steers into the first listed obstacle right of x = -3, for up to 40 half-second
            // rounds, until a hit line is printed.
            for (int i = 0; i < 40 && !hit.Contains("Удар"); i++)
            {
                var next = Objects(run).Where(o => o.name.StartsWith("Obstacle") && o.x > -3).ToList();
                if (next.Count > 0)
                    GoTo(run, Lane(next[0].y));
                hit = run.Do("wait 0.5");
            }
            Assert.Contains("Удар", hit);
            // While hit, IsHearing is true and the wall stays where it was. About 1.5 s later she
            // recovers with the lane sound, the flag clears, and the wall moves on to a lower x.
            Assert.True((bool)doctor.IsHearing);
            double wall = Objects(run).First(o => o.name == "Wall1").x;
            run.Do("wait 0.3");
            Assert.Equal(wall, Objects(run).First(o => o.name == "Wall1").x);
            Assert.Contains("UpDownPepa", run.Do("wait 1.2"));
            Assert.False((bool)doctor.IsHearing);
            run.Do("wait 0.5");
            Assert.True(Objects(run).First(o => o.name == "Wall1").x < wall);
        }

        [Fact]
        public void ThePanelCountsOnlyItsOwnPatientsAndIsDoneWhenAllAreExamined()
        {
            // Builds two patient images, each with an Image, and eight sprite entries whose
            // patient types come from the indices Kit.Each passes, then sets the panel's private
            // fields through Kit.
            var images = Kit.Each(2, i => Kit.Obj("ToExamine" + i).AddComponent<HearedPatientImage>());
            foreach (var image in images)
                image.gameObject.AddComponent<Image>();
            var sprites = Kit.Each(8, t =>
            {
                var entry = (CorridorPatientSprite)Activator.CreateInstance(typeof(CorridorPatientSprite));
                Kit.Set(entry, "_patientType", (Corridor.ObstaclePatientType)t);
                return entry;
            });
            var panel = Kit.Add<HearedPatientsPanel>(Kit.Obj("Panel"), "_hearedPatientsImages", images, "_availablePatientsSprites", sprites,
                "_hearedPatientSprite", Kit.Sprite("Examined"));
            int done = 0;
            panel.OnAllPatientsHeared += () => done++;
            panel.SetPatientsToHear(new List<Corridor.ObstaclePatientType> { Corridor.ObstaclePatientType.CrutchLeo, Corridor.ObstaclePatientType.KresloFox });
            // A type not requested has no image. The event fires only once the second requested
            // patient is marked, and the first image goes to the first type in the list.
            Assert.False(panel.IsAnyPatientOfType(Corridor.ObstaclePatientType.KatalkaLeo));
            Assert.Null(panel.GetPatientImageByType(Corridor.ObstaclePatientType.KatalkaLeo));
            panel.GetPatientImageByType(Corridor.ObstaclePatientType.KresloFox).SetHeared();
            Assert.Equal(0, done);
            Assert.Same(images[0], panel.GetPatientImageByType(Corridor.ObstaclePatientType.CrutchLeo));
            images[0].SetHeared();
            Assert.Equal(1, done);
        }
    }
}
