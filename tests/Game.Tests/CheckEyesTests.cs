/*
 * Plays the eye-check scenes through a PlayerSession. PlayerSession.Get reads private controller
 * fields by name to learn the asked symbol, the current row and the lens counters. The tests tap
 * lenses until one reports it cannot be touched, then pick chart symbols right or wrong. They
 * check rows, voice lines, scene changes and where lenses end up.
 */
using System.Collections;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class CheckEyesTests
    {
        /// <summary>The symbol button (1-based, in the row's order) of the symbol the hippo asks.</summary>
        static int Asked(PlayerSession run)
        {
            // rndSymbol is a zero-based index into the row, so one is added to name the Symbol
            // button.
            return (int)PlayerSession.Get(PlayerSession.Get(run.Static("SelectSymbolController", "instance"), "_currentTable"), "rndSymbol") + 1;
        }

        static int Row(PlayerSession run) { return (int)PlayerSession.Get(run.Static("SelectSymbolController", "instance"), "rowNumber"); }

        [Fact]
        public void LensesUntilTheClearOneThenFiveRowsReachTheCabinet()
        {
            using var run = PlayerSession.Start("CheckEyes", 3);
            run.Do("wait 1");
            var effects = new System.Collections.Generic.List<object>();
            // Taps lenses in order, up to 19, until a tap reports the lens cannot be touched, and
            // keeps each tapped lens's effect.
            for (int i = 1; i < 20 && !run.Do("tap Lens" + i).Contains("cannot be touched"); i++)
                effects.Add(run.Find("Lens" + i, "Dandruff").DandrufEffect);
            // At least four lenses were tapped, the last had no effect, and all the others had
            // different effects.
            Assert.True(effects.Count >= 4);
            Assert.Null(effects.Last());
            Assert.Equal(effects.Count - 1, effects.Where(e => e != null).Distinct().Count());
            Assert.Contains("[sound] hp-14", run.Do("wait 8"));
            Assert.Contains("ChartPanel", run.Do("scene"));

            run.Do("click Chart1");
            // Choosing the chart leaves exactly one handler on OnRowPointEnd.
            Assert.Single(((dynamic)run.Static("EvdavioControllerCheckEyes", "instance")).OnRowPointEnd.GetInvocationList());
            run.Do("wait 4");
            Assert.Equal(1, Row(run));
            // Five right answers climb from row 1, and only the fifth brings the win panel; then
            // the state is Final and the oculist cabinet loads.
            for (int row = 1; row <= 5; row++)
            {
                run.Do("click Symbol" + Asked(run));
                Assert.Equal(row == 5, run.Do("scene").Contains("WinPanel(Clone)"));
                run.Do("wait 6");
            }
            Assert.Equal("Final", run.Var("CabinetState"));
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
            Assert.Contains("[scene] OculistCabinet", run.Output);
        }

        [Fact]
        public void TheOlderCheckShowsTheChartAndPointsAtIt()
        {
            using var run = PlayerSession.Start("Oculist");
            Assert.Contains("[sound] hp-11", run.Do("wait 1"));
            run.Do("click Lens");
            Assert.Contains("[sound] hp-14", run.Do("wait 5"));
            Assert.DoesNotContain("Blur", run.Do("scene"));
            run.Do("click TableB");
            Assert.Contains("[sound] hp-15", run.Do("wait 3"));
            Assert.Contains("    TableB (2, 0)", run.Do("scene"));
            Assert.True(run.Find("Oculist", "UnityEngine.Animator").GetCurrentAnimatorStateInfo(0).IsName("Pointer1"));
        }

        [Fact]
        public void RowGoesUpOnRightDownOnWrongNeverBelowOne()
        {
            using var run = PlayerSession.Start("CheckEyes", 5);
            run.Do("wait 1");
            for (int i = 1; i < 20 && !run.Do("tap Lens" + i).Contains("cannot be touched"); i++) { }
            run.Do("wait 8");
            run.Do("click Chart1");
            run.Do("wait 4");
            var hippo = run.Static("EvdavioControllerCheckEyes", "instance");
            // Each pair is the answer given and the row expected after it: wrong on row 1 stays at
            // 1, and wrong on row 3 drops to 2.
            foreach (var (right, row) in new[] { (false, 1), (true, 2), (true, 3), (false, 2), (true, 3) })
            {
                int count = ((ICollection)PlayerSession.Get(PlayerSession.Get(run.Static("SelectSymbolController", "instance"), "_currentTable"), "rowTmp")).Count;
                int asked = Asked(run), before = Row(run);
                // A wrong pick is the next button, wrapping within the row: with 5 symbols and 5
                // asked, 5 % 5 + 1 = 1.
                string said = run.Do("click Symbol" + (right ? asked : asked % count + 1)) + run.Do("wait 6");
                Assert.Equal(row, Row(run));
                // hp-19 or hp-20 plays only for a wrong answer above row 1, and hp-15 plays unless
                // a wrong answer was given on row 1.
                Assert.Equal(!right && before > 1, said.Contains("hp-19") || said.Contains("hp-20"));
                Assert.Equal(right || before > 1, said.Contains("hp-15"));
                // Each row point's callbacks leave once they have run.
                Assert.Null(PlayerSession.Get(hippo, "OnRowPointEnd"));
            }
        }

        [Fact]
        public void TheClearLensIsTheNthNewOneWithinTheList()
        {
            using var run = PlayerSession.Start("CheckEyes", 7);
            run.Do("wait 1");
            var lenses = run.Find("DandrufController", "DandrufController");
            // The clear lens is the target-th one tested, with target 4 or 5.
            int target = (int)PlayerSession.Get(lenses, "_targetDandruffCountToTest");
            Assert.InRange(target, 4, 5);
            Assert.Contains("[sound] Vubor lypu", run.Do("tap Lens1"));
            run.Do("tap Lens2");
            run.Do("wait 2");
            object first = run.Find("Lens1", "Dandruff").DandrufEffect;
            // Retapping a tested lens plays hp-12 and keeps its effect, still enabled, without
            // raising the tested count, which stays one below each new lens's number.
            Assert.Contains("[sound] hp-12", run.Do("tap Lens1") + run.Do("wait 2"));
            Assert.Same(first, run.Find("Lens1", "Dandruff").DandrufEffect);
            Assert.True(((dynamic)first).enabled);
            for (int i = 3; i <= target; i++)
            {
                Assert.Equal(i - 1, (int)PlayerSession.Get(lenses, "_testedDandruffCount"));
                run.Do("tap Lens" + i);
            }
            // The target lens has no effect, and hp-13 follows.
            Assert.Null(run.Find("Lens" + target, "Dandruff").DandrufEffect);
            Assert.Contains("[sound] hp-13", run.Do("wait 4"));
        }

        [Fact]
        public void ADragCarriesTheLensOnDifficulty2ATapHoldsItOnDifficulty1()
        {
            using var drag = new PlayerSession(2);
            drag.Start("CheckEyes");
            // This session sets its DifficultyController to 2 after start; the tap session below
            // does not set it.
            drag.Find("UIController", "DifficultyController").difficulty = 2;
            drag.Do("wait 1");
            drag.Do("drag Lens1 0 0");
            var lens = drag.Find("Lens1", "UnityEngine.Transform");
            // The touch offset (-2.5, 2) keeps the lens beside the finger.
            Assert.InRange((float)lens.position.x, -2.9f, -2.4f);
            Assert.InRange((float)lens.position.y, 1.6f, 2.1f);
            drag.Do("wait 3");
            // After 3 s the lens is at x = -6 in both sessions; the dragged one keeps its collider
            // enabled.
            Assert.Equal(-6f, (float)lens.position.x, 2);
            Assert.True(drag.Find("Lens1", "UnityEngine.Collider2D").enabled);

            // In the tap session the lens ends at x = -6 at scale 1 with its collider disabled.
            using var tap = PlayerSession.Start("CheckEyes", 2);
            tap.Do("wait 1");
            tap.Do("drag Lens1 0 0");
            tap.Do("wait 3");
            lens = tap.Find("Lens1", "UnityEngine.Transform");
            Assert.Equal(-6f, (float)lens.position.x, 2);
            Assert.Equal(1f, (float)lens.localScale.x, 2);
            Assert.False(tap.Find("Lens1", "UnityEngine.Collider2D").enabled);
        }
    }
}
