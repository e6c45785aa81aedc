/*
 * Gives the game scenarios their runner and the helpers they play with. Play, called in the test
 * runner's context, loads a new copy of this assembly through NewRun and calls that copy's Run by
 * reflection, passing type and scenario names as strings because the types differ between the two
 * contexts. Run then works inside the new copy: it sends Console output to Output, sets the data
 * folder and language, calls the scenario, restores the console and culture, and fails on any
 * error the Engine recorded. The helpers find objects by name among Engine.Live, tap them, and
 * write saved progress through GeoController.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Geo.Tests
{
    /// <summary>
    /// Each scenario plays the game as a new run of the program: the game's assemblies are loaded anew, so all static
    /// state starts over, with the prefs kept in the data folder that the runs share.
    /// </summary>
    public abstract class GameTest
    {
        /// <summary>
        /// Each loaded copy of this class has its own static Output, and Run sets the one in the
        /// new copy.
        /// </summary>
        protected static StringWriter Output;

        private class NewRun : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                // Only these three assemblies are loaded again. Returning null for any other name
                // falls back to the default context, so xunit types such as XunitException stay
                // the runner's own.
                return name.Name == "Geo" || name.Name == "Start" || name.Name == "Geo.Tests"
                    ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
            }
        }

        /// <summary>
        /// Returns a new unique folder under the temp path on each call. Passing the same path to
        /// two Plays is the only way to carry prefs from one run to the next.
        /// </summary>
        protected static string NewData() { return Path.Combine(Path.GetTempPath(), "geo-tests", Guid.NewGuid().ToString("N")); }

        protected void Play(string scenario, string data = null)
        {
            // Geo.Tests is loaded anew here, and its references to Geo and Start then resolve
            // through NewRun.Load to new copies as well.
            var tests = new NewRun().LoadFromAssemblyPath(typeof(GameTest).Assembly.Location);
            var run = tests.GetType(typeof(GameTest).FullName).GetMethod(nameof(Run), BindingFlags.Static | BindingFlags.NonPublic);
            try { run.Invoke(null, new object[] { GetType().FullName, scenario, data ?? NewData() }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        private static void Run(string type, string scenario, string data)
        {
            var console = Console.Out;
            // The culture is saved so that the finally block can undo any change a scenario made
            // before later tests run.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            Output = new StringWriter();
            Console.SetOut(Output);
            Application.persistentDataPath = data;
            Application.systemLanguage = SystemLanguage.English;
            try { typeof(GameTest).Assembly.GetType(type).GetMethod(scenario, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null); }
            catch (TargetInvocationException e)
            {
                var log = Output.ToString();
                // Appends at most the last 4000 characters the game printed. For a 10000-character
                // log the excerpt starts at 6000, and Math.Max keeps a shorter log whole.
                throw new XunitException(e.InnerException + "\n--- the game printed ---\n" + log.Substring(Math.Max(0, log.Length - 4000)));
            }
            finally
            {
                Console.SetOut(console);
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            // This check is only reached when the scenario returned normally; it then fails if the
            // Engine logged any errors along the way.
            Assert.Empty(Engine.Errors);
        }

        protected static void StartGame() { Start.Program.Boot(); }

        protected static void Tap(string name, int n = 1)
        {
            // Fails with the object's name when Engine.Tap reports that it could not tap one.
            // Otherwise time moves on by 0.2 after the tap.
            Assert.True(Engine.Tap(name, n), "no active " + name);
            Engine.Wait(0.2f);
        }

        protected static GameObject[] Active(string name) { return Engine.Live().Where(g => g.name == name && g.activeInHierarchy).ToArray(); }
        protected static T Find<T>() { return Engine.Live().SelectMany(g => g.GetComponents<T>()).First(); }
        /// <summary>
        /// n counts from 1, so n = 1 reads Active(name)[0].
        /// </summary>
        protected static string Text(string name, int n = 1) { return Active(name)[n - 1].GetComponentInChildren<Text>().text; }
        protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.ActiveScene; } }

        /// <summary>Saved progress, as winning those levels would leave it.</summary>
        protected static void Progress(TypeTopic topic, Mechanics mechanics, int zone, int levels, int stars)
        {
            GeoController.Topic = topic;
            GeoController.Mechanics = mechanics;
            GeoController.Zone = zone;
            // Sets each level from 0 to levels − 1 to the given stars. For example, levels = 12
            // writes levels 0 to 11 and leaves Level at 12.
            for (GeoController.Level = 0; GeoController.Level < levels; GeoController.Level++) GeoController.Stars = stars;
        }

        /// <summary>
        /// Gives null when the Image has no sprite.
        /// </summary>
        protected static string Sprite(string name, int n = 1) { return Active(name)[n - 1].GetComponent<UnityEngine.UI.Image>().sprite?.name; }

        protected static Card[] Cards() { return Engine.Live().Where(g => g.name == "Card(Clone)").Select(g => g.GetComponent<Card>()).ToArray(); }
        /// <summary>
        /// Turns the card's place in Cards() into the 1-based n that Tap takes.
        /// </summary>
        protected static void TapCard(Card card) { Tap("Card(Clone)", Array.IndexOf(Cards(), card) + 1); }

        /// <summary>Plays the level to its ending: each open card with its pair, and the tutorial's panel when it shows.</summary>
        protected static void WinLevel()
        {
            while (Active("Ending").Length == 0)
            {
                // Each pass does one of three things. It takes the tutorial's OkFindNext when it
                // shows, waits while no card is unlocked, or taps the first unlocked card and then
                // a different unlocked card with the same Answer.
                var first = Cards().FirstOrDefault(c => !c.Lock);
                if (Active("OkFindNext").Length > 0) Tap("OkFindNext");
                else if (first == null) Engine.Wait(0.2f);
                else
                {
                    TapCard(first);
                    TapCard(Cards().First(c => c != first && c.Answer == first.Answer && !c.Lock));
                    Engine.Wait(0.4f);
                }
            }
        }

        /// <summary>From the Zone screen: plays the level to its ending and takes OK.</summary>
        protected static void WinLevel(int level)
        {
            // Waits 1.5 before choosing the level, then plays that level and takes Ok on its
            // ending.
            Engine.Wait(1.5f);
            Tap("Level" + level);
            WinLevel();
            Tap("Ok");
        }

        protected static void SkipLevelTutorials()
        {
            // Marks the three level tutorials as complete, so their panels do not show.
            foreach (var t in new[] { Tutorial.LevelNameCapital, Tutorial.LevelNameFlag, Tutorial.LevelCapitalFlag }) TutorialController.Complete(t);
        }

        /// <summary>From the Main screen into a topic's Topic screen in a mechanics.</summary>
        protected static void OpenTopic(TypeTopic topic, string mechanics = "FindPair")
        {
            // Button names are built from the enum, so TypeTopic.Europe taps TopicEurope. The
            // mechanics string names the next button, FindPair by default.
            Tap("Topic" + topic);
            Tap("Topic" + topic);
            Tap(mechanics);
        }
    }
}
