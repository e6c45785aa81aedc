/*
 * Drives the pair-matching level through the shared GameTest helpers and checks what the player
 * sees: the cards dealt, feedback on a wrong pair, hidden cards turning, the win and timeout
 * endings, and the first level's tutorial. Each Fact passes the name of a private static scenario
 * to Play. Every scenario calls StartGame first and then taps its way by object name through the
 * Topic, Zone and Level screens. The two helpers read a card's named child Image and a bool on its
 * Animator, so the assertions can see card state from outside.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class LevelTests : GameTest
    {
        /// <summary>
        /// Returns the first child Image with exactly this name; First throws when the card has
        /// none, so a renamed child stops the test with an exception.
        /// </summary>
        private static Image Image(Card card, string name) { return card.GetComponentsInChildren<Image>().First(i => i.name == name); }
        /// <summary>
        /// Reads an Animator bool such as Hide, ShowShirt or ShowFront; the Animator must sit on
        /// the card's own object.
        /// </summary>
        private static bool Flag(Card card, string flag) { return card.GetComponent<Animator>().GetBool(flag); }

        [Fact]
        public void FindPairIsWonOrLostAgainstTheTimer() { Play(nameof(FindPair)); }

        private static void FindPair()
        {
            StartGame();
            // Tutorials are skipped so taps reach the cards directly; the Tutorials scenario below
            // covers them.
            SkipLevelTutorials();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Tap("Level1");
            var cards = Cards();
            Assert.Equal(6, cards.Length);
            // Level 1 of the first Europe zone deals six cards, exactly three of them of Name
            // type, and none has empty text.
            Assert.Equal(3, cards.Count(c => c.Type == ConfigCard.Type.Name));
            Assert.All(cards, c => Assert.NotEqual("", c.GetComponentInChildren<Text>().text));
            var first = cards[0];
            // Picks any card whose Answer differs from the first, so the two taps form a wrong
            // pair whatever the shuffle order.
            var other = cards.First(c => c.Answer != first.Answer);
            TapCard(first);
            TapCard(other);
            Assert.True(Image(first, "Wrong").enabled && Image(other, "Wrong").enabled);
            // While a wrong pair is marked, every untouched card is tinted 0.6 grey; one second of
            // game time later the Wrong marks and the tint must both be gone.
            Assert.All(cards.Except(new[] { first, other }), c => Assert.Equal(new Color(0.6f, 0.6f, 0.6f), c.GetComponent<Image>().color));
            Engine.Wait(1);
            Assert.DoesNotContain(cards, c => Image(c, "Wrong").enabled || c.GetComponent<Image>().color == new Color(0.6f, 0.6f, 0.6f));
            // After a win every card plays Hide, the win text is enabled, all three ending stars
            // are lit and no Replay button is shown.
            WinLevel();
            Assert.All(cards, c => Assert.True(Flag(c, "Hide")));
            Assert.True(Active("TextWin")[0].GetComponent<Text>().enabled);
            Assert.Equal(3, Active("EndingStar").Count(s => s.GetComponent<Image>().enabled));
            Assert.Empty(Active("Replay"));
            Assert.Equal(3, GeoController.Stars);
            // The FindPair alpha must fall in [1.4, 1.499]; the upper bound is written as 1.5 -
            // 0.001 so that 1.5 itself fails.
            Assert.InRange(GeoController.GetAlpha(Mechanics.FindPair), 1.4f, 1.5f - 0.001f);
            Tap("Ok");
            Assert.Equal("Zone", Scene);
            Assert.All(Active("Star"), s => Assert.True(s.GetComponent<Animator>().GetBool("Show")));
            // A tap on Level2 right after returning to the zone leaves the scene unchanged; after
            // waiting 1.5 s the same tap opens the level.
            Tap("Level2");
            Assert.Equal("Zone", Scene);
            Engine.Wait(1.5f);
            Tap("Level2");
            // Level 2 deals at least one Flag card whose sprite comes from the CountryFlags
            // texture folder.
            Assert.Contains(Cards(), c => c.Type == ConfigCard.Type.Flag && Image(c, "FlagImage").sprite.name.StartsWith("Textures/CountryFlags/"));
            // Waiting 25 s without a tap lets the timer run out: the win text stays off, no ending
            // star is lit, Stars reads 0, and Replay reloads the Level scene with no Ending shown.
            Engine.Wait(25);
            Assert.False(Active("TextWin")[0].GetComponent<Text>().enabled);
            Assert.DoesNotContain(Active("EndingStar"), s => s.GetComponent<Image>().enabled);
            Assert.Equal(0, GeoController.Stars);
            Tap("Replay");
            Assert.Equal("Level", Scene);
            Assert.Empty(Active("Ending"));
        }

        [Fact]
        public void FindPairHiddenShowsAllThenTurnsCards() { Play(nameof(FindPairHidden)); }

        private static void FindPairHidden()
        {
            StartGame();
            SkipLevelTutorials();
            // The extra argument to OpenTopic picks the hidden variant of the mechanic, here on
            // the Asia topic.
            OpenTopic(TypeTopic.Asia, "FindPairHidden");
            Tap("Zone1");
            Tap("Level1");
            var cards = Cards();
            // Cards stay face up through the first 4.5 s; by 5.2 s every card shows its shirt.
            Engine.Wait(4.5f);
            Assert.DoesNotContain(cards, c => Flag(c, "ShowShirt"));
            Engine.Wait(0.7f);
            Assert.All(cards, c => Assert.True(Flag(c, "ShowShirt")));
            var first = cards[0];
            var other = cards.First(c => c.Answer != first.Answer);
            TapCard(first);
            Assert.True(Flag(first, "ShowFront"));
            // A tapped hidden card turns to its front and does not enable its Pick image.
            Assert.False(Image(first, "Pick").enabled);
            TapCard(other);
            Assert.True(Flag(other, "ShowFront"));
            // After a wrong pair both cards turn back to the shirt within 1.5 s.
            Engine.Wait(1.5f);
            Assert.True(Flag(first, "ShowShirt") && Flag(other, "ShowShirt"));
            WinLevel();
            Assert.Equal(3, GeoController.Stars);
            // GeoController.Stars reports three stars, yet CountStars of the current zone's first
            // level config still reads 0.
            Assert.Equal(0, GeoController.ConfigCurrentZone.Levels[0].CountStars);
        }

        [Fact]
        public void FirstLevelsTeachTheirPairsOnce() { Play(nameof(Tutorials)); }

        private static void Tutorials()
        {
            StartGame();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Tap("Level1");
            // During the first tutorial the Home button is disabled and exactly one card is
            // unlocked, and that card is of Name type.
            Assert.False(Active("Home")[0].GetComponent<Button>().enabled);
            Assert.Equal("Tap the name of the country", Text("LabelSelectCard"));
            var hinted = Cards().Single(c => !c.Lock);
            Assert.Equal(ConfigCard.Type.Name, hinted.Type);
            // Tapping a locked card changes nothing: the prompt still asks for the country name.
            TapCard(Cards().First(c => c.Lock));
            Assert.Equal("Tap the name of the country", Text("LabelSelectCard"));
            TapCard(hinted);
            Assert.Equal("Now tap its capital", Text("LabelSelectCard"));
            // After the hinted card, exactly one other card is unlocked; tapping it finishes the
            // pair and shows the PanelFindNext message.
            TapCard(Cards().Single(c => !c.Lock));
            Assert.Equal("Well done! Be careful: a wrong pair costs time", Text("PanelFindNext"));
            Tap("OkFindNext");
            // Confirming the panel marks LevelNameCapital complete and enables Home again.
            Assert.True(TutorialController.IsCompleted(Tutorial.LevelNameCapital));
            Assert.True(Active("Home")[0].GetComponent<Button>().enabled);
            WinLevel();
            Tap("Ok");
            // When level 1 is played again there is no Arm, Home is enabled and no card is locked,
            // so the lesson runs only once.
            Engine.Wait(1.5f);
            Tap("Level1");
            Assert.Empty(Active("Arm"));
            Assert.True(Active("Home")[0].GetComponent<Button>().enabled);
            Assert.All(Cards(), c => Assert.False(c.Lock));
        }
    }
}
