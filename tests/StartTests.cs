/*
 * Checks start-up: after StartGame the Main scene is loaded, EnterInGame is logged as a screen,
 * the EventSystem drag threshold is 26 pixels and exactly one AudioController is active.
 */
using Xunit;

namespace Geo.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartUpRunsAndLoadingHandsOverToMain() { Play(nameof(StartUp)); }

        private static void StartUp()
        {
            StartGame();
            Assert.Equal("Main", Scene);
            Assert.Contains("Analytics: screen EnterInGame", Output.ToString());
            Assert.Equal(26, Find<UnityEngine.EventSystems.EventSystem>().pixelDragThreshold);
            Assert.Single(Active("AudioController"));
        }
    }
}
