// The start: does the engine's part. It boots the engine with the game's scenes and prefabs, loads the Main screen
// as the game's first scene would, then takes a player's commands from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using Geo;
using MoreGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
    public static class Program
    {
        private static string _moreGames;

        /// <summary>Brings up the more-games stand-in, registers the scenes, runs start-up and opens the Main screen.</summary>
        public static void Boot()
        {
            WWW.Redirect = _moreGames ?? (_moreGames = MoreGamesServer.Start());
            Scenes.Register();
            // Logo is passed as the first scene name, though its builder in Scenes builds nothing,
            // and Main is then loaded straight after.
            Engine.Start(typeof(GeoController).Assembly, NameScene.Logo.ToString());
            Scene.Load(NameScene.Main);
            Engine.Wait(0.1f);
        }

        public static void Main(string[] args)
        {
            // Options come as name-value pairs: a last name without a value is ignored, unknown
            // names are skipped, and Enum.Parse throws on a language or platform name it does not
            // know.
            for (var i = 0; i + 1 < args.Length; i += 2)
                if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
                else if (args[i] == "--language") Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]);
                else if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1]);
            // Boot runs only after the options, so the data path, language and platform are
            // already set when the first scene is built.
            Boot();
            // Reads until standard input ends, when ReadLine returns null and Main returns.
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // Dropping empty entries makes blank and space-only lines yield no words, so they
                // are skipped without being echoed.
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Console.WriteLine("> " + line);
                switch (words[0])
                {
                    case "tap":
                        // The optional third word is a count, 1 when absent; a false result from
                        // Tap is reported, and the 0.2-second wait follows either way.
                        if (!Engine.Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1)) Console.WriteLine("No active " + words[1]);
                        Engine.Wait(0.2f);
                        break;
                    // InvariantCulture makes "0.5" parse with a dot whatever the system culture
                    // is.
                    case "wait": Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "show": Show(); break;
                    case "quit": return;
                    default: Console.WriteLine("Commands: tap NAME [N], wait SECONDS, show, quit"); break;
                }
            }
        }

        /// <summary>The active objects of the screen with what they show.</summary>
        public static void Show()
        {
            Console.WriteLine("Screen " + SceneManager.ActiveScene);
            // Only root objects start the walk; the private Show recurses into their children.
            foreach (var root in Engine.Live().Where(g => g.transform.parent == null)) Show(root, 1);
        }

        private static void Show(GameObject go, int depth)
        {
            // An object inactive in the hierarchy is skipped with its whole subtree, since its
            // children are inactive in the hierarchy too.
            if (!go.activeInHierarchy) return;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var toggle = go.GetComponent<Toggle>();
            var button = go.GetComponent<Selectable>();
            var animator = go.GetComponent<Animator>();
            var music = go.GetComponent<AudioSource>();
            // Each entry is a label or null; the nulls are dropped, so labels print in this fixed
            // order, e.g. a toggle that is on with the text English prints "English" (on).
            var parts = new[]
            {
                text != null && text.enabled && text.text != "" ? $"\"{text.text}\"" : null,
                image != null && image.enabled && image.sprite != null ? $"[{image.sprite.name}]" : null,
                image != null && image.enabled && image.color != Color.white ? image.color.ToString() : null,
                toggle != null ? (toggle.isOn ? "(on)" : "(off)") : null,
                button != null && !(button.enabled && button.interactable) ? "(disabled)" : null,
                animator != null && animator.Bools.Any(b => b.Value) || animator?.Triggers.Count > 0
                    ? "{" + string.Join(", ", animator.Bools.Where(b => b.Value).Select(b => b.Key).Concat(animator.Triggers)) + "}" : null,
                go.GetComponent<bannerController>()?.isShow() == true ? "(own banner shown)" : null,
                go.GetComponent<Card>()?.Lock == true ? "(locked)" : null,
                music?.isPlaying == true ? $"music [{music.clip.name}]" + (AudioListener.pause ? " (paused)" : "") : null,
            }.Where(p => p != null).ToList();
            // An object is printed only when it has a label or handles clicks, indented two spaces
            // per depth; an object left out still has its children visited.
            if (parts.Count > 0 || go.GetComponent<IPointerClickHandler>() != null)
                Console.WriteLine(new string(' ', depth * 2) + go.name + " " + string.Join(" ", parts));
            // A Directory whose animator has Show false keeps its children out of the listing.
            if (go.GetComponent<Directory>() != null && !animator.GetBool("Show")) return;
            foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
        }
    }
}
