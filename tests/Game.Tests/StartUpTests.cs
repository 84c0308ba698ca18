/*
 * Checks what the game's start-up code does before any scene loads. Each test starts a player
 * session in the scene "Nowhere", then reads its variables, preferences and scene listing. The
 * second test turns the static_awake_initialization setting off first, and expects those values to
 * stay unset with no exception in the output.
 */
using Xunit;

namespace Game.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void TheStartUpCodeSetsItsValuesLanguageAndServicesBeforeAnyScene()
        {
            using var run = PlayerSession.Start("Nowhere");
            Assert.Equal(true, run.Var("IsFirstRunning"));
            Assert.Equal(0, run.Var("CariedPatientsCount"));
            Assert.Contains("CurrentLanguage = 6", run.Do("prefs"));
            Assert.Contains("ServiceContainer", run.Do("scene"));
        }

        [Fact]
        public void DisabledStaticInitializationSkipsAwakeStaticMethods()
        {
            using var run = new PlayerSession();
            // The setting has to be set between new and Start, which the static
            // PlayerSession.Start helper gives no chance to do.
            run.Setting("static_awake_initialization", false);
            run.Start("Nowhere");
            Assert.Null(run.Var("IsFirstRunning"));
            Assert.DoesNotContain("Initialization localization resources", run.Output);
            Assert.DoesNotContain("Exception", run.Output);
        }
    }
}
