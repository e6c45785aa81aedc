/*
 * Exercises the rate prompt that follows level wins: when it appears, how Later and Never change
 * it, and which store address the Rate button opens on Android and on an iPhone. Store openings
 * are checked through the OpenURL lines that reach Output. WinOne runs on its own inside Rate and
 * also as the first run of the restart Fact.
 */
using UnityEngine;
using Xunit;

namespace Geo.Tests
{
    public class RateTests : GameTest
    {
        [Fact]
        public void AfterThreeStarWinsTheRateMenuAsksUntilRatedOrNever() { Play(nameof(Rate)); }

        private static void Rate()
        {
            // After WinOne and this second win, Ok leaves the game in the Level scene with
            // MenuRate showing instead of returning to the Zone.
            WinOne();
            Engine.Wait(1.5f);
            Tap("Level2");
            WinLevel();
            Tap("Ok");
            Assert.Equal("Level", Scene);
            Assert.Equal("Do you like the game?", Text("MenuRate"));
            // Later returns to the Zone; winning level 3 brings no prompt, but level 4 does, and
            // Never answers it.
            Tap("Later");
            Assert.Equal("Zone", Scene);
            WinLevel(3);
            Assert.Equal("Zone", Scene);
            WinLevel(4);
            Tap("Never");
            Assert.Equal("Zone", Scene);
            // After Never, levels 5 and 6 bring no menu, IsNeedRate is false and no store URL has
            // been opened.
            WinLevel(5);
            WinLevel(6);
            Assert.Equal("Zone", Scene);
            Assert.False(global::Rate.RateController.IsNeedRate);
            Assert.DoesNotContain("OpenURL market", Output.ToString());
            Engine.Wait(1.5f);
            Tap("Back");
            Tap("Back");
            Tap("ButtonSettings");
            // The Rate entry in Settings still opens the Android store page even after Never.
            Tap("Rate");
            Assert.Contains("OpenURL market://details?id=com.example.geography", Output.ToString());
        }

        [Fact]
        public void LevelsCountAcrossARestartAndAnIPhoneRatesInTheAppStore()
        {
            var data = NewData();
            Play(nameof(WinOne), data);
            Play(nameof(WinTwoOnAnIPhone), data);
        }

        private static void WinOne()
        {
            StartGame();
            SkipLevelTutorials();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            WinLevel(1);
            Assert.Equal("Zone", Scene);
        }

        private static void WinTwoOnAnIPhone()
        {
            // The platform is set before StartGame so this run takes the iPhone path; its win of
            // level 2 raises the rate menu because the first run's win is kept in the shared data.
            Application.platform = RuntimePlatform.IPhonePlayer;
            StartGame();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            WinLevel(2);
            Tap("Rate");
            Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id0000000000?action=write-review", Output.ToString());
        }

        [Fact]
        public void RateOpensTheStoreAndStopsAsking() { Play(nameof(RateNow)); }

        private static void RateNow()
        {
            StartGame();
            SkipLevelTutorials();
            // Counts one level ahead, so a single UI win is enough to raise the rate menu; Rate
            // then opens the store, returns to the Zone and clears IsNeedRate.
            global::Rate.RateController.CompletedLevel();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Tap("Level1");
            WinLevel();
            Tap("Ok");
            Tap("Rate");
            Assert.Contains("OpenURL market://details?id=com.example.geography", Output.ToString());
            Assert.Equal("Zone", Scene);
            Assert.False(global::Rate.RateController.IsNeedRate);
        }
    }
}
