/*
 * Covers the Topic screen: switching the mechanic, the zone states with their sprites and lock
 * icons, the shop and the tutorial behind locked zones, the share bonus that frees zones, and the
 * topic-completed menu. Zones are seeded through Progress before the topic opens, so each scenario
 * starts from a known star count without playing levels.
 */
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class TopicTests : GameTest
    {
        [Fact]
        public void MechanicsChosenOnMainAndSwitchedOnTheTopicScreen() { Play(nameof(SwitchMechanics)); }

        private static void SwitchMechanics()
        {
            StartGame();
            OpenTopic(TypeTopic.Europe);
            Assert.Equal("Topic", Scene);
            Assert.Equal("Sprites/MechanicsFindPair", Sprite("IconMechanics"));
            // With FindPair current, the mechanics menu hides its FindPair entry; picking
            // FindPairHidden changes the icon's sprite and label.
            Tap("IconMechanics");
            Assert.Empty(Active("FindPair"));
            Tap("FindPairHidden");
            Assert.Equal(Mechanics.FindPairHidden, GeoController.Mechanics);
            Assert.Equal("Sprites/MechanicsFindPairHidden", Sprite("IconMechanics"));
            Assert.Equal("Find pair hidden", Text("IconMechanics"));
        }

        [Fact]
        public void ZonesAreCurrentOpenLockedOrPremium() { Play(nameof(Zones)); }

        private static void Zones()
        {
            StartGame();
            // Full progress in World zone 0 with Zone set to 1 makes Zone1 a completed zone and
            // Zone2 the current one, and Zone2's animator has received the LockFlyOut trigger.
            Progress(TypeTopic.World, Mechanics.FindPair, 0, 12, 1);
            GeoController.Zone = 1;
            Tap("TopicWorld");
            // World is tapped twice, matching the two-tap pick shown in MainTests, and then
            // FindPair is chosen.
            Tap("TopicWorld");
            Tap("FindPair");
            Assert.Equal("World", Text("LabelTopic"));
            Assert.Equal("Sprites/BackgroundWorld", Sprite("Background"));
            Assert.Equal("Sprites/Zone", Sprite("Zone1"));
            Assert.Equal("Sprites/ZoneCurrent", Sprite("Zone2"));
            Assert.Contains("LockFlyOut", Active("Zone2")[0].GetComponent<UnityEngine.Animator>().Triggers);
            // Zone3 is locked by level and Zone4 by premium, and each shows its own lock sprite.
            Assert.Equal("Sprites/LockLevel", Sprite("Lock", 3));
            Assert.Equal("Sprites/ZonePremium", Sprite("Zone4"));
            Assert.Equal("Sprites/LockPremium", Sprite("Lock", 4));
            // Tapping a level-locked zone stays on Topic and shows the tutorial body until
            // OkTutorialZones marks ZonesOpenOneAfterAnother complete.
            Tap("Zone3");
            Assert.Equal("Topic", Scene);
            Assert.Single(Active("Body"));
            Tap("OkTutorialZones");
            Assert.True(TutorialController.IsCompleted(Tutorial.ZonesOpenOneAfterAnother));
            Tap("Zone5");
            Assert.Equal("Shop", Scene);
            // A premium zone opens the Shop scrolled to that zone: for Zone5 the vertical position
            // is 1 - 5/6 ≈ 0.167, checked to three decimals.
            Assert.Equal(1 - 5 / 6f, Find<ScrollRect>().verticalNormalizedPosition, 3);
            Tap("Back");
            Tap("Zone2");
            Assert.Equal("Zone", Scene);
            // Tapping the current Zone2 opens it and leaves the zero-based Zone at 1.
            Assert.Equal(1, GeoController.Zone);
        }

        [Fact]
        public void AfterTheFreeZonesSharingMakesZonesFree() { Play(nameof(ShareForBonus)); }

        private static void ShareForBonus()
        {
            StartGame();
            // All 12 levels of zones 0 to 2 get one star each, so the opened topic shows the
            // Unlock more zones menu.
            for (var zone = 0; zone < 3; zone++) Progress(TypeTopic.World, Mechanics.FindPair, zone, 12, 1);
            OpenTopic(TypeTopic.World);
            Assert.Equal("Unlock more zones", Text("Title"));
            // Sharing turns Zone4 and Zone5 into ordinary zones while Zone6 stays premium, and
            // logs a free-topic event with Shared True.
            Tap("Share");
            Assert.Equal("Sprites/Zone", Sprite("Zone4"));
            Assert.Equal("Sprites/Zone", Sprite("Zone5"));
            Assert.Equal("Sprites/ZonePremium", Sprite("Zone6"));
            Assert.Contains("Analytics: event Completed free topic | Mechanics: FindPair Topic: World | Shared : True", Output.ToString());
        }

        [Fact]
        public void CompletedTopicOffersItsShareOnce() { Play(nameof(TopicCompleted)); }

        private static void TopicCompleted()
        {
            StartGame();
            // All nine Asia zones completed under FindPairHidden raise the topic-completed menu;
            // Close returns to Main with no Android call logged, and reopening the topic does not
            // show the menu again.
            for (var zone = 0; zone < 9; zone++) Progress(TypeTopic.Asia, Mechanics.FindPairHidden, zone, 12, 2);
            OpenTopic(TypeTopic.Asia, "FindPairHidden");
            Assert.Equal("Topic completed!", Text("Title"));
            Assert.Contains("Asia", Text("Text"));
            Tap("Close");
            Assert.Equal("Main", Scene);
            Assert.DoesNotContain("Android:", Output.ToString());
            OpenTopic(TypeTopic.Asia, "FindPairHidden");
            Assert.Empty(Active("MenuShare"));
        }
    }
}
