// Localization stand-in for the parts of I2 Localization that src/I2/Loc leaves out: terms by language from the game's language source file.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>The language source: a tab-separated text in the game's resources, a term a line, a column a language.</summary>
        public const string PathResourcesSource = "I2Languages";
        private const string KeyLanguage = "I2 Language";
        private static List<string> _languages;
        private static Dictionary<string, string[]> _terms;
        private static string _current;
        private static bool _changeCulture;

        public delegate void OnLocalizeCallback();
        public static event OnLocalizeCallback OnLocalizeEvent;
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        private static void Load()
        {
            if (_terms != null) return;
            var lines = Resources.Load<TextAsset>(PathResourcesSource).text.Split('\n').Select(l => l.TrimEnd('\r').Split('\t')).ToList();
            _languages = lines[0].Skip(1).ToList();
            _terms = lines.Skip(1).Where(l => l.Length > 1).ToDictionary(l => l[0], l => l.Skip(1).ToArray());
        }

        public static string CurrentLanguage
        {
            get
            {
                Load();
                var saved = PlayerPrefs.GetString(KeyLanguage);
                return _current ?? (_current = HasLanguage(saved) ? saved
                    : HasLanguage(Application.systemLanguage.ToString()) ? Application.systemLanguage.ToString() : _languages[0]);
            }
            set
            {
                if (!HasLanguage(value) || value == CurrentLanguage) return;
                _current = value;
                PlayerPrefs.SetString(KeyLanguage, value);
                SetCulture();
                LocalizeAll(true);
            }
        }

        private static CultureInfo Culture
        {
            get { return CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.EnglishName == CurrentLanguage); }
        }

        public static bool IsRight2Left { get { return Culture?.TextInfo.IsRightToLeft ?? false; } }

        /// <summary>
        /// The three flags are ignored, so only an exact name from the source's first line matches,
        /// whereas I2 Localization can also match a language name that carries a region to the
        /// plain language.
        /// </summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            Load();
            return _languages.Contains(Language);
        }

        /// <summary>The term in the current language, null if the source lacks it.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            Load();
            // The right-to-left arguments are ignored, so right-to-left text comes back as stored;
            // I2 Localization fixes it for display when FixForRTL is set.
            return Term != null && _terms.TryGetValue(Term, out var texts) ? texts[_languages.IndexOf(CurrentLanguage)] : null;
        }

        /// <summary>Fills each {[NAME]} from the object's parameters, else from the registered global ones.</summary>
        public static void ApplyLocalizationParams(ref string translation, GameObject root)
        {
            if (translation == null) return;
            var managers = (root == null ? new ILocalizationParamsManager[0] : root.GetComponents<ILocalizationParamsManager>()).Concat(ParamManagers).ToList();
            translation = Regex.Replace(translation, @"\{\[(.+?)\]\}", m => managers.Select(p => p.GetParameterValue(m.Groups[1].Value)).FirstOrDefault(v => v != null) ?? m.Value);
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (var localize in Engine.Live().SelectMany(g => g.GetComponents<Localize>())) localize.OnLocalize(Force);
            OnLocalizeEvent?.Invoke();
        }

        public static void EnableChangingCultureInfo(bool bEnable)
        {
            _changeCulture = bEnable;
            SetCulture();
        }

        private static void SetCulture()
        {
            if (_changeCulture && Culture != null) CultureInfo.CurrentCulture = Culture;
        }
    }

    /// <summary>Puts the translation of its Term into the Text beside it, at start and when the Term or the language changes.</summary>
    public class Localize : MonoBehaviour
    {
        public string mTerm;

        public string Term
        {
            get { return mTerm; }
            set { mTerm = value; OnLocalize(true); }
        }

        private void OnEnable() { OnLocalize(); }

        public void OnLocalize(bool Force = false)
        {
            // Only a UI Text on the same object is filled, whereas I2 Localization's Localize also
            // drives other targets, such as TextMeshPro texts.
            var text = GetComponent<Text>();
            var translation = LocalizationManager.GetTermTranslation(mTerm);
            if (text == null || translation == null) return;
            LocalizationManager.ApplyLocalizationParams(ref translation, gameObject);
            text.text = translation;
        }
    }
}
