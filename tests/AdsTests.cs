/*
 * Checks when the game shows its own banner and interstitial ads, which ad IDs it picks, the More
 * Games button and sharing. Each Fact passes a scenario's method name to Play, which looks the
 * method up by that name and runs it in a fresh load of the game, so these private static methods
 * must keep their names. A scenario writes the saved first-start time, boots the game, taps named
 * objects, moves time on with Engine.Wait, and then checks which ad objects are active and what
 * the game printed to Output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MoreGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class AdsTests : GameTest
    {
        /// <summary>
        /// Writes firstStartData in the invariant culture before StartGame, so the game reads this
        /// age when it boots. For example, 0.9 gives a start 54 minutes ago, and 48 gives one two
        /// days ago. The method also requires MoreGamesController to report that it has loaded.
        /// </summary>
        private static void StartedHoursAgo(double hours)
        {
            PlayerPrefs.SetString("firstStartData", DateTime.Now.AddHours(-hours).ToString(CultureInfo.InvariantCulture));
            StartGame();
            Assert.True(MoreGamesController.IsLoaded);
        }

        /// <summary>
        /// Reads the first bannerController among the live objects, so a scenario must have created
        /// one before it asks.
        /// </summary>
        private static bool BannerShown { get { return Find<bannerController>().isShow(); } }

        [Fact]
        public void NoAdsInTheFirstHour() { Play(nameof(FirstHour)); }

        private static void FirstHour()
        {
            // 0.9 hours is still inside the first hour, so neither the banner nor the interstitial
            // may show, even after a wait of 700.
            StartedHoursAgo(0.9);
            OpenTopic(TypeTopic.Europe);
            Assert.False(BannerShown);
            Engine.Wait(700);
            Tap("Back");
            Assert.Empty(Active("InterstitialBanner(Clone)"));
        }

        [Fact]
        public void OwnBannerAndInterstitialTakeOverAtTheirInterval() { Play(nameof(Interstitial)); }

        private static void Interstitial()
        {
            StartedHoursAgo(2);
            OpenTopic(TypeTopic.Europe);
            Assert.True(BannerShown);
            // The interstitial must not show when Zone1 is tapped after a wait of 230, but it must
            // show on Back about ten later. Together these two checks pin the interval between
            // those two times.
            Engine.Wait(230);
            Tap("Zone1");
            Assert.Empty(Active("InterstitialBanner(Clone)"));
            Engine.Wait(10);
            Tap("Back");
            Assert.Single(Active("InterstitialBanner(Clone)"));
            // While the interstitial is up, the game is paused and the banner is hidden. The close
            // button only appears after a short wait.
            Assert.Equal(0, Time.timeScale);
            Assert.False(BannerShown);
            Assert.Empty(Active("InterstitialClose"));
            Engine.Wait(3);
            Tap("InterstitialImage");
            Assert.Contains("from=interstitial", Output.ToString());
            Tap("InterstitialClose");
            Assert.Empty(Active("InterstitialBanner(Clone)"));
            Assert.Equal(1, Time.timeScale);
            Assert.True(BannerShown);
            // Closing the interstitial starts its interval again, so the next screen change shows
            // no second one.
            Tap("Zone1");
            Assert.Empty(Active("InterstitialBanner(Clone)"));
            Tap("Level1");
            Assert.True(BannerShown);
            var log = Output.ToString();
            // Every banner view except the last must have been destroyed, so exactly one stays
            // alive.
            Assert.Equal(Regex.Matches(log, "new banner view").Count - 1, Regex.Matches(log, "banner view destroyed").Count);
        }

        [Fact]
        public void OnAnIPhoneTheAdsTakeTheirIOSIds() { Play(nameof(IPhone)); }

        private static void IPhone()
        {
            // The platform is set before the game boots, because that is when the IDs for each
            // platform are chosen.
            Application.platform = RuntimePlatform.IPhonePlayer;
            StartedHoursAgo(2);
            OpenTopic(TypeTopic.Europe);
            Assert.Contains("Unity Ads: initialize unity-ads-ios\n", Output.ToString());
            Assert.Contains("Google Mobile Ads: new banner view banner-ios\n", Output.ToString());
        }

        [Fact]
        public void AfterTheFirstDayTheIntervalIsTheServersAndBuyingStopsAds() { Play(nameof(LaterDays)); }

        private static void LaterDays()
        {
            StartedHoursAgo(48);
            // Two days after the first start, the interval is the server's 120 and no longer the
            // first day's. A wait of 121 then passes it.
            Assert.Equal(120, MoreGamesController.delayBetweenInterstitial);
            Engine.Wait(121);
            OpenTopic(TypeTopic.Europe);
            Assert.Single(Active("InterstitialBanner(Clone)"));
            Engine.Wait(3);
            Tap("InterstitialClose");
            // After a paid "All" purchase, even a wait of 300, far past the interval, brings
            // neither the banner nor the interstitial.
            UnityEngine.Purchasing.Store.Paid = true;
            Purchasing.PurchasingController.InitiatePurchase("All");
            Engine.Wait(300);
            Tap("IconMechanics");
            Tap("FindPairHidden");
            Assert.False(BannerShown);
            Assert.Empty(Active("InterstitialBanner(Clone)"));
        }

        [Fact]
        public void MoreGamesButtonShowsTheServersPictureAndLink() { Play(nameof(MoreGames)); }

        private static void MoreGames()
        {
            // The picture comes from the server, which the expected width of 180 confirms. The tap
            // opens a link on the loopback address, with any port, and a from=button query.
            StartedHoursAgo(0);
            var image = Active("MoreGames")[0].GetComponent<Image>();
            Assert.True(image.enabled);
            Assert.Equal(180, image.sprite.texture.width);
            Tap("MoreGames");
            Assert.Matches(@"OpenURL http://127\.0\.0\.1:\d+/promo/com\.example\.geography\?lang=eng&from=button", Output.ToString());
            Assert.Contains("Analytics: event KickStarterBanner | Tap", Output.ToString());
        }

        [Fact]
        public void ShareWritesTheIconAndSendsTheIntent() { Play(nameof(Share)); }

        private static void Share()
        {
            StartGame();
            // Saves zone 0 of Europe with 12 levels at one star each. The shared text calls this
            // "zone 1", and sharing must open the chooser exactly once.
            Progress(TypeTopic.Europe, Mechanics.FindPair, 0, 12, 1);
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Tap("Share");
            var png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ico.png"));
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
            Assert.Contains("Android: android.content.Intent.putExtra(\"android.content.Intent.EXTRA_TEXT\", \"I have completed zone 1 of Europe!\nhttps://play.google.com/store/apps/details?id=com.example.geography\")", Output.ToString());
            Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser())", Output.ToString());
            Assert.Single(Regex.Matches(Output.ToString(), "startActivity"));
            Assert.Contains("Analytics: event Completed zone | Mechanics: FindPair Topic: Europe | Shared : True", Output.ToString());
            // Sharing leaves the player on the Topic scene.
            Assert.Equal("Topic", Scene);
        }
    }
}
