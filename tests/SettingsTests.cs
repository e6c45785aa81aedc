/*
 * Covers the Settings screen and the country directory: language toggles, the version label,
 * purchase buttons, mute, and the sorted directory list with its capitals, flags and row colours.
 * Both scenarios check localized strings directly, so they depend on the English and Russian
 * translation tables.
 */
using System.Globalization;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class SettingsTests : GameTest
    {
        [Fact]
        public void SettingsSwitchLanguageMuteAndGoBack() { Play(nameof(Settings)); }

        private static void Settings()
        {
            StartGame();
            Tap("ButtonSettings");
            Assert.Equal("Settings", Scene);
            // English is the language on a fresh start, and Restore logs no billing line here.
            Assert.True(Active("English")[0].GetComponent<Toggle>().isOn);
            Assert.False(Active("Russian")[0].GetComponent<Toggle>().isOn);
            Assert.Equal("Version 1.0", Text("Version"));
            Tap("RestorePurchases");
            Assert.DoesNotContain("Billing: restore", Output.ToString());
            Tap("ButtonShop");
            Tap("ButtonShop");
            Assert.Contains("Billing: purchase All not paid", Output.ToString());
            // The AudioSource one-shot list is cleared so that the later count of three Click
            // sounds covers only what follows.
            var sounds = Find<AudioSource>().OneShots;
            sounds.Clear();
            Tap("Russian");
            Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
            Assert.False(Active("English")[0].GetComponent<Toggle>().isOn);
            Assert.Equal("Назад", Text("Back"));
            Assert.Equal("Версия 1.0", Text("Version"));
            // Dropdown option names are localized as well, listed English first, then Russian.
            Assert.Equal(new[] { "Английский", "Русский" }, Find<Dropdown>().options.Select(o => o.text));
            Tap("Mute");
            Assert.True(AudioListener.pause);
            Assert.Equal("Sprites/SoundOff", Sprite("Mute"));
            Assert.Equal(new[] { "Sounds/Click", "Sounds/Click", "Sounds/Click" }, sounds.Select(s => s.name));
            Tap("Back");
            Assert.Equal("Main", Scene);
            Assert.Equal("Европа", Text("TopicEurope"));
            // Leaving Settings carries the language to Main and sets the current culture to ru.
            Assert.Equal("ru", CultureInfo.CurrentCulture.Name);
            // With Store.Paid set, one tap buys All and the shop button disappears.
            UnityEngine.Purchasing.Store.Paid = true;
            Tap("ButtonShop");
            Assert.Empty(Active("ButtonShop"));
        }

        [Fact]
        public void DirectoryListsTheTopicSortedInTheLanguage() { Play(nameof(Directory)); }

        private static void Directory()
        {
            StartGame();
            OpenTopic(TypeTopic.Europe);
            Engine.Wait(2);
            var rows = Engine.Live().Where(g => g.name == "ElementDirectory(Clone)").ToList();
            // Two seconds after Europe opens, its directory holds 44 ElementDirectory clones.
            Assert.Equal(44, rows.Count);
            var names = rows.Select(r => r.GetComponentsInChildren<Text>()[0].text).ToList();
            // Rows must already be in ordinal order of their lower-cased names, so a name's letter
            // case does not change its place.
            Assert.Equal(names.OrderBy(n => n.ToLower(), System.StringComparer.Ordinal), names);
            // In each row the first Text is the name and the second the capital, and the second
            // Image carries the flag sprite.
            var france = rows[names.IndexOf("France")];
            Assert.Equal("Paris", france.GetComponentsInChildren<Text>()[1].text);
            Assert.Equal("Textures/CountryFlags/France", france.GetComponentsInChildren<Image>()[1].sprite.name);
            // Row 0 is white and row 1 is not.
            Assert.Equal(Color.white, rows[0].GetComponent<Image>().color);
            Assert.NotEqual(Color.white, rows[1].GetComponent<Image>().color);
            Tap("ButtonDirectory");
            Assert.True(Find<Directory>().GetComponent<Animator>().GetBool("Show"));
            Tap("CloseDirectory");
            Assert.False(Find<Directory>().GetComponent<Animator>().GetBool("Show"));
            // The language is changed directly on LocalizationManager before leaving, so the
            // States directory is built in Russian: 50 entries with Айдахо first.
            LocalizationManager.CurrentLanguage = "Russian";
            Tap("Back");
            Tap("TopicAmericaAustraliaAndOceania");
            Tap("TopicStates");
            Tap("FindPair");
            Engine.Wait(2);
            var states = Engine.Live().Where(g => g.name == "ElementDirectory(Clone)").Select(r => r.GetComponentsInChildren<Text>()[0].text).ToList();
            Assert.Equal(50, states.Count);
            Assert.Equal("Айдахо", states[0]);
        }
    }
}
