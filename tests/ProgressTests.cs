/*
 * Checks that progress, finished tutorials, the rating state and the chosen language survive a
 * restart. MakeProgress changes them in one run, and ProgressKept, started on the same NewData
 * object, reads them back.
 */
using UnityEngine;
using Xunit;

namespace Geo.Tests
{
    public class ProgressTests : GameTest
    {
        [Fact]
        public void ProgressSurvivesARestart()
        {
            var data = NewData();
            Play(nameof(MakeProgress), data);
            Play(nameof(ProgressKept), data);
        }

        private static void MakeProgress()
        {
            StartGame();
            SkipLevelTutorials();
            // Seeds the first Europe/FindPair zone with stars through Progress, so that
            // WinLevel(4) can be played at once through the UI.
            Progress(TypeTopic.Europe, Mechanics.FindPair, 0, 3, 3);
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            WinLevel(4);
            Engine.Wait(1.5f);
            // Once level 4 is won, Lock1 plays Open; on the next start it is gone and 12 Star
            // objects show.
            Assert.True(Active("Lock1")[0].GetComponent<Animator>().GetBool("Open"));
            Tap("Back");
            Tap("Back");
            Tap("ButtonSettings");
            // Rate and Russian are tapped so that the next run can check that rating is no longer
            // needed and that topic names are in Russian.
            Tap("Rate");
            Tap("Russian");
        }

        private static void ProgressKept()
        {
            StartGame();
            Assert.Equal("Европа", Text("TopicEurope"));
            Assert.True(TutorialController.IsCompleted(Tutorial.LevelCapitalFlag));
            Assert.False(Rate.RateController.IsNeedRate);
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Assert.Equal(12, Active("Star").Length);
            Assert.Empty(Active("Lock1"));
            Assert.Equal("Sprites/LevelTop", Sprite("Level5"));
        }
    }
}
