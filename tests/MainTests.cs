/*
 * Covers the Main screen: picking a topic with its tutorial hints, cups for completed topics, and
 * a premium topic that routes to billing. When a Fact passes one NewData object to several Play
 * calls, each later scenario starts from what the earlier one saved. The order of those calls
 * therefore matters: the cup only shows after CompleteEuropeAndMakeWorldPremium, and it stops
 * animating on the third run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Geo.Tests
{
    public class MainTests : GameTest
    {
        [Fact]
        public void TopicIsPickedWithTwoTapsWithItsHints() { Play(nameof(PickTopic)); }

        private static void PickTopic()
        {
            StartGame();
            // On first start only the topic tutorial and its Arm are shown, one topic carries the
            // not-purchased icon and no Body panel is open.
            Assert.Single(Active("Arm"));
            Assert.Single(Active("TutorialTouchTopic"));
            Assert.Single(Active("IconNotPurchased"));
            Assert.Empty(Active("Body"));
            // The first tap on a topic group opens its overlay, and tapping a topic inside it sets
            // GeoController.Topic and opens the mechanics menu.
            Tap("TopicAmericaAustraliaAndOceania");
            Assert.Single(Active("Over"));
            Assert.Empty(Active("Arm"));
            Assert.Single(Active("TutorialTouchSelectTopic"));
            Assert.Single(Active("Body"));
            Assert.Empty(Active("MenuSelectionMechanics"));
            Tap("TopicStates");
            Assert.Equal(TypeTopic.States, GeoController.Topic);
            Assert.Single(Active("MenuSelectionMechanics"));
            Tap("CloseMechanics");
            // World first shows its own tutorial text; while it is up, Engine.Tap on States
            // returns true but Topic stays World.
            Tap("TopicWorld");
            Assert.Single(Active("TutorialTopicWorldText"));
            Assert.Empty(Active("Body"));
            Assert.True(Engine.Tap("TopicStates"));
            Assert.Equal(TypeTopic.World, GeoController.Topic);
            Tap("TopicWorld");
            Assert.Single(Active("MenuSelectionMechanics"));
            // With nothing paid, the shop button only logs an unpaid purchase of All.
            Tap("ButtonShop");
            Assert.Contains("Billing: purchase All not paid", Output.ToString());
        }

        [Fact]
        public void CompletedTopicsGetCupsAndAPremiumTopicAsksToBuy()
        {
            var data = NewData();
            Play(nameof(CompleteEuropeAndMakeWorldPremium), data);
            Play(nameof(CupsAndPurchase), data);
            Play(nameof(CupsShowOnce), data);
        }

        private static void CompleteEuropeAndMakeWorldPremium()
        {
            StartGame();
            GeoController.Topic = TypeTopic.Europe;
            GeoController.Mechanics = Mechanics.FindPair;
            // Sets Stars to 1 for every level of all 9 zones × 12 levels of Europe/FindPair, so
            // the next run finds the topic complete without playing it.
            for (var zone = 0; zone < 9; zone++)
                for (var level = 0; level < 12; level++)
                {
                    GeoController.Zone = zone;
                    GeoController.Level = level;
                    GeoController.Stars = 1;
                }
            // Every World zone is made premium, so the World topic asks for a purchase in the next
            // run; Save writes both changes into the shared data.
            foreach (var zone in GeoController.ConfigTopic(TypeTopic.World).Zones) zone.IsPremium = true;
            GeoController.Save();
        }

        private static void CupsAndPurchase()
        {
            StartGame();
            // Exactly one active cup under the Cups parent is expected, the Europe FindPair cup,
            // and it plays Show.
            Assert.Equal(new[] { "CupEuropeFindPair" }, Engine.Live().Where(g => g.name.StartsWith("Cup") && g.activeInHierarchy && g.transform.parent.name == "Cups").Select(g => g.name));
            Assert.True(Active("CupEuropeFindPair")[0].GetComponent<Animator>().GetBool("Show"));
            Tap("TopicWorld");
            Tap("TopicWorld");
            Assert.Empty(Active("MenuSelectionMechanics"));
            Assert.Contains("Billing: purchase All not paid", Output.ToString());
        }

        private static void CupsShowOnce()
        {
            StartGame();
            // On the third start the same cup no longer plays Show, so the animation runs only
            // once.
            Assert.False(Active("CupEuropeFindPair")[0].GetComponent<Animator>().GetBool("Show"));
        }
    }
}
