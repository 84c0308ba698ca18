using Xunit;

namespace Game.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void PlayerStartsRunsStartUpCodeAndAnswersCommands()
        {
            using var run = PlayerSession.Start("Nowhere");
            Assert.Contains("the scene Nowhere has no set-up", run.Output);
            Assert.Contains("couldn't be loaded", run.Output);
            Assert.Equal(true, run.Var("IsFirstRunning"));
            Assert.Equal(0, run.Var("CariedPatientsCount"));
            Assert.Equal("", run.Do("wait 2"));
            Assert.Contains("CurrentLanguage = 6", run.Do("prefs"));
            Assert.Contains("ServiceContainer", run.Do("scene"));
            Assert.Contains("[player] quit", run.Do("quit"));
        }

        [Fact]
        public void DisabledStaticInitializationSkipsAwakeStaticMethods()
        {
            using var run = new PlayerSession();
            run.Setting("static_awake_initialization", false);
            run.Start("Nowhere");
            Assert.Null(run.Var("IsFirstRunning"));
            Assert.DoesNotContain("Initialization localization resources", run.Output);
            Assert.DoesNotContain("Exception", run.Output);
        }
    }
}
