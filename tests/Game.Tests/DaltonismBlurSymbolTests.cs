/*
 * Checks two picture-naming mini-games through a PlayerSession. In Daltonism a voice clip names a
 * figure on a plate and the player taps it; in BlurSymbol the player picks which of three buttons
 * shows the blurred symbol in view. Named reads the latest named figure from the sound log,
 * Buttons splits the buttons by whether their sprite matches the view, and Finished asserts the
 * shared ending in the cabinet. The full routes start from the main menu, while the fault tests
 * load the mini-game directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class DaltonismBlurSymbolTests
    {
        // The set-up's figures in type order (the clip hp-(30 + type) names each), and its plates.
        static readonly string[] Figures = { "One", "Two", "Three", "Five", "Nine", "Circle", "Triangle", "Cube" };
        /// <summary>
        /// Used to pick a wrong figure from the same plate as the named one.
        /// </summary>
        static readonly string[][] Plates = { new[] { "One", "Two", "Three" }, new[] { "Five", "Nine" }, new[] { "Circle", "Triangle", "Cube" } };

        static string Named(PlayerSession run)
        {
            // Takes the last log line ending in hp-3 followed by one digit, and uses that digit as
            // the index into Figures: hp-34 gives Nine. The Multiline $ stops a longer clip name
            // such as hp-310 from matching.
            return Figures[Regex.Matches(run.Output, @"\[sound\] hp-3(\d)$", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).Last()];
        }

        static void Finished(PlayerSession run, string voice)
        {
            // Shared ending: the given voice clip, a WinPanel clone, and after five seconds the
            // cabinet with CabinetState Final and GlassRim Empty.
            Assert.Contains("[sound] " + voice, run.Output);
            Assert.Contains("WinPanel(Clone)", run.Do("scene"));
            run.Do("wait 5");
            Assert.Contains("[scene] OculistCabinet", run.Output);
            Assert.Equal("Final", run.Var("CabinetState"));
            Assert.Equal("Empty", run.Var("GlassRim").ToString());
        }

        [Fact]
        public void ThreePlatesOfNamedFiguresLeadToTheCabinet()
        {
            using var run = PlayerSession.Start("MainMenu");
            run.Do("wait 1");
            run.Do("click Daltonism");
            // One pass per figure, eight in all. Each wait lets the next figure be named before it
            // is tapped.
            foreach (var _ in Figures)
            {
                run.Do("wait 4.2");
                Assert.Contains("[sound] Poyav instrym", run.Do("tap " + Named(run)));
            }
            run.Do("wait 2.5");
            Assert.Equal(6, Regex.Matches(run.Output, "ZvykZaleta").Count);
            Finished(run, "hp-81");
        }

        [Fact]
        public void WrongAndPausedTapsAreNotCountedAndAFoundFigureIsUntouchable()
        {
            using var run = PlayerSession.Start("Daltonism");
            run.Do("wait 3");
            // wrong is another figure from the plate that holds the named one.
            string named = Named(run), wrong = Plates.First(p => p.Contains(named)).First(f => f != named);
            run.Do("click PauseButton");
            // While paused, a tap produces no output at all.
            Assert.Equal("", run.Do("tap " + named));
            run.Do("click Resume");
            string answer = run.Do("tap " + wrong);
            // A wrong tap plays one of hp-77, hp-78 or hp-79, and not the sound of a found figure.
            Assert.Matches(@"\[sound\] hp-7[789]", answer);
            Assert.DoesNotContain("Poyav instrym", answer);
            run.Do("wait 2");
            Assert.Contains("[sound] Poyav instrym", run.Do("tap " + named));
            // A figure that has already been found refuses further taps.
            Assert.Contains("cannot be touched", run.Do("tap " + named));
        }

        /// <summary>The buttons showing the symbol in view (right) or another one.</summary>
        static string[] Buttons(PlayerSession run, bool right)
        {
            // Compares sprite references against the current symbol's sprite.
            var shown = run.Find("ViewCamera", "BluredFieldOfView").CurrentSymbol.SymbolSprite;
            return new[] { "SymbolButton1", "SymbolButton2", "SymbolButton3" }.Where(b => (run.Find(b, "UnityEngine.UI.Image").sprite == shown) == right).ToArray();
        }

        [Fact]
        public void FourRightlyNamedBlurredSymbolsLeadToTheCabinet()
        {
            using var run = PlayerSession.Start("MainMenu");
            run.Do("wait 1");
            run.Do("click BlurSymbol");
            // Blur iterations are 6 while a symbol is shown and drop to 0 after a right answer.
            int Blur() => run.Find("ViewCamera", "UnityStandardAssets.ImageEffects.Blur").iterations;
            for (int i = 0; i < 4; i++)
            {
                run.Do("wait 3");
                Assert.Equal(6, Blur());
                Assert.Contains("[sound] hp-16", run.Do("click " + Buttons(run, true)[0]));
                run.Do("wait 1");
                Assert.Equal(0, Blur());
            }
            run.Do("wait 2");
            Finished(run, "hp-18");
        }

        [Fact]
        public void WrongSymbolsAreNotCountedAndThePanelHoldsTheShownSymbol()
        {
            using var run = PlayerSession.Start("BlurSymbol");
            // Even rounds click a wrong button (hp-19) and odd rounds the right one (hp-16). Three
            // right answers in six rounds do not finish the game, so neither hp-18 nor the Final
            // state appears.
            for (int i = 0; i < 6; i++)
            {
                run.Do("wait 3");
                // Exactly one button shows the symbol in view.
                Assert.Single(Buttons(run, true));
                string button = Buttons(run, i % 2 == 1)[0];
                Assert.Contains(i % 2 == 0 ? "[sound] hp-19" : "[sound] hp-16", run.Do("click " + button));
                // A second click on the same button produces no output.
                Assert.Equal("", run.Do("click " + button));
            }
            run.Do("wait 5");
            Assert.DoesNotContain("hp-18", run.Output);
            Assert.NotEqual("Final", run.Var("CabinetState"));
        }
    }
}
