/*
 * Checks the game's side channels: analytics lines written to Output, the music play lists on the
 * shared AudioSource, localization with global and per-object parameters, and the language picked
 * from the system language. The two Belarusian runs share NewData so the choice made in the first
 * holds in the second. The Ukrainian run gets fresh data.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class SoundAndLanguageTests : GameTest
    {
        [Fact]
        public void AnalyticsGetsScreensEventsAndTimings() { Play(nameof(Analytics)); }

        private static void Analytics()
        {
            StartGame();
            SkipLevelTutorials();
            OpenTopic(TypeTopic.Europe);
            Tap("Zone1");
            Tap("Level1");
            WinLevel();
            var log = Output.ToString();
            // Each screen name must be followed by a newline, so for example screen Main cannot
            // match inside a longer screen name.
            foreach (var screen in new[] { "EnterInGame", "Main", "Topic", "Zone", "Level" }) Assert.Contains("Analytics: screen " + screen + "\n", log);
            // The level time is matched as any whole number between the pipes, so the test does
            // not depend on how long the win took.
            Assert.Matches(@"Analytics: timing Time level \| \d+ \| Mechanics: FindPair Topic: Europe Zone: 1 Level: 1 \| Stars: 3", log);
            Assert.Contains("Analytics: event Completed level - Mechanics: FindPair Topic: Europe | Zone: 1 | Level: 1 | 3", log);
            Assert.Contains("Analytics: event Progress | 1 / 1296 |  | 1", log);
        }

        [Fact]
        public void MusicListsPlayOnAndSoundsReachTheSource() { Play(nameof(Music)); }

        private static void Music()
        {
            StartGame();
            var source = Find<AudioSource>();
            // Main plays Menu1; after 8 s and opening Europe the clip is Menu2, and the tap's
            // Click reached the source as a one-shot.
            Assert.Equal("Sounds/Menu1", source.clip.name);
            Engine.Wait(8);
            OpenTopic(TypeTopic.Europe);
            Engine.Wait(2);
            Assert.Equal("Sounds/Menu2", source.clip.name);
            Assert.Contains("Sounds/Click", source.OneShots.Select(s => s.name));
            Tap("Zone1");
            Tap("Level1");
            Assert.Equal("Sounds/Level1", source.clip.name);
            Tap("Home");
            // With AudioListener paused, 30 s pass without the level track changing.
            AudioListener.pause = true;
            Engine.Wait(30);
            Assert.Equal("Sounds/Level1", source.clip.name);
            // Passing null as the play list leaves the source with no clip.
            AudioController.PlayListMusic(null);
            Assert.Null(source.clip);
        }

        [Fact]
        public void TextsFollowTheLanguageWithTheirParameters() { Play(nameof(Language)); }

        private static void Language()
        {
            StartGame();
            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            Assert.Equal("Europe", (string)(LocalizedString)"TopicEurope");
            // A SetLanguage set to German is applied, and English stays the current language.
            new GameObject("Unknown").AddComponent<SetLanguage>()._Language = "German";
            Engine.Live().First(g => g.name == "Unknown").GetComponent<SetLanguage>().ApplyLanguage();
            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            var text = new GameObject("Text").AddComponent<Text>();
            var localize = text.gameObject.AddComponent<Localize>();
            // Globals answers VERSION with 2.0; a LocalizationParamsManager on the text's object
            // then sets 3.0, and that value carries into the Russian text.
            new GameObject("Globals").AddComponent<Globals>();
            localize.Term = "TextVersion";
            Assert.Equal("Version 2.0", text.text);
            text.gameObject.AddComponent<LocalizationParamsManager>().SetParameterValue("VERSION", "3.0");
            Assert.Equal("Version 3.0", text.text);
            LocalizationManager.CurrentLanguage = "Russian";
            Assert.Equal("Версия 3.0", text.text);
            Assert.Equal("Европа", Text("TopicEurope"));
        }

        private class Globals : RegisterGlobalParameters
        {
            /// <summary>
            /// Only VERSION is answered; any other name gets null.
            /// </summary>
            public override string GetParameterValue(string ParamName) { return ParamName == "VERSION" ? "2.0" : null; }
        }

        [Fact]
        public void BelarusianOrUkrainianSystemsStartInRussianOnce()
        {
            var data = NewData();
            Play(nameof(Belarusian), data);
            Play(nameof(ChosenEnglishStays), data);
            Play(nameof(Ukrainian));
        }

        private static void Belarusian()
        {
            // systemLanguage is set before StartGame so that the start-up language choice reads
            // it.
            Application.systemLanguage = SystemLanguage.Belarusian;
            StartGame();
            Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
            // Switching to English is kept in the shared data, so on the next start with a
            // Belarusian system the text stays English.
            LocalizationManager.CurrentLanguage = "English";
        }

        private static void ChosenEnglishStays()
        {
            Application.systemLanguage = SystemLanguage.Belarusian;
            StartGame();
            Assert.Equal("Europe", Text("TopicEurope"));
        }

        private static void Ukrainian()
        {
            Application.systemLanguage = SystemLanguage.Ukrainian;
            StartGame();
            Assert.Equal("Европа", Text("TopicEurope"));
        }
    }
}
