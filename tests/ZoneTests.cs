/*
 * Tests a zone's level grid: levels that open one after another, star locks that open at a star
 * count and animate only once, the zone-completed share menu, and the scroll position kept between
 * visits. Lock thresholds depend on the mechanic: Lock1 and Lock2 need 12 and 24 stars under
 * FindPair, and 9 and 18 under FindPairHidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class ZoneTests : GameTest
    {
        [Fact]
        public void LevelsOpenInTurnAndLockedOnesSayWhy() { Play(nameof(Levels)); }

        private static void Levels()
        {
            StartGame();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Assert.Equal("Zone 1", Text("TextIndex"));
            // On a fresh zone only Level1 is open, and Lock1 and Lock2 show the star counts they
            // need.
            Assert.Equal("Sprites/LevelTop", Sprite("Level1"));
            Assert.Equal("Sprites/LevelLocked", Sprite("Level2"));
            Assert.Equal(new[] { "12", "24" }, new[] { Text("Lock1"), Text("Lock2") });
            // A level locked by order and a lock waiting for stars give different messages in the
            // same menu.
            Tap("Level2");
            Assert.Equal("Complete the previous levels first", Text("MenuNeedMoreStars"));
            Tap("CloseNeedMoreStars");
            Assert.Empty(Active("MenuNeedMoreStars"));
            Tap("Lock1");
            Assert.Equal("Collect more stars to open these levels", Text("MenuNeedMoreStars"));
        }

        [Fact]
        public void StarLocksOpenWithEnoughStarsOnce() { Play(nameof(StarLocks)); }

        private static void StarLocks()
        {
            StartGame();
            // Four levels at three stars give the 12 stars shown, more than the 9 that Lock1 needs
            // here, so it plays Open on the first visit.
            Progress(TypeTopic.Europe, Mechanics.FindPairHidden, 0, 4, 3);
            OpenTopic(TypeTopic.Europe, "FindPairHidden");
            Tap("Zone1");
            Assert.Equal(new[] { "9", "18" }, new[] { Text("Lock1"), Text("Lock2") });
            Assert.True(Active("Lock1")[0].GetComponent<Animator>().GetBool("Open"));
            Assert.Equal(12, Active("Star").Length);
            Assert.Equal("Sprites/LevelTopFullCompleted", Sprite("Level4"));
            Assert.Equal("Sprites/LevelTop", Sprite("Level5"));
            // Leaving and coming back removes Lock1, so its opening plays only once.
            Tap("Back");
            Tap("Zone1");
            Assert.Empty(Active("Lock1"));
            // Level6 still waits on the earlier levels, while Level9 asks for more stars.
            Assert.Equal("Sprites/LevelLocked", Sprite("Level6"));
            Tap("Level6");
            Assert.Equal("Complete the previous levels first", Text("MenuNeedMoreStars"));
            Tap("Level9");
            Assert.Equal("Collect more stars to open these levels", Text("MenuNeedMoreStars"));
        }

        [Fact]
        public void CompletedZoneOffersItsShareAndKeepsItsScroll() { Play(nameof(ZoneCompleted)); }

        private static void ZoneCompleted()
        {
            StartGame();
            // Three stars in all 12 levels of zones 0 to 2 complete Zone3, so entering it once
            // shows the share menu with the zone number and topic in its text.
            for (var zone = 0; zone < 3; zone++) Progress(TypeTopic.Africa, Mechanics.FindPair, zone, 12, 3);
            OpenTopic(TypeTopic.Africa);
            Tap("Zone3");
            Assert.Equal("Zone completed!", Text("Title"));
            Assert.Equal("You have completed zone 3 of Africa! Share your success with friends.", Text("Text"));
            Tap("Close");
            Assert.Equal("Topic", Scene);
            Tap("Zone3");
            Assert.Empty(Active("MenuShare"));
            // The horizontal scroll set here is restored when the zone is opened again.
            Find<ScrollRect>().horizontalNormalizedPosition = 0.4f;
            Tap("Back");
            Tap("Zone3");
            Assert.Equal(0.4f, Find<ScrollRect>().horizontalNormalizedPosition);
        }
    }
}
