/*
 * Keeps a UI Dropdown's option list translated. Each listed term becomes one option, and the list
 * is rebuilt on start, on re-enable, and whenever a language change is broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/Localize Dropdown")]
    public class LocalizeDropdown : MonoBehaviour
    {
        public List<string> _Terms = new List<string>();

        public void Start()
        {
            // The handler stays subscribed for the object's lifetime and is removed in OnDestroy;
            // the list is also translated once right away.
            LocalizationManager.OnLocalizeEvent += OnLocalize;
            OnLocalize();
        }

        public void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        void OnEnable()
        {
            OnLocalize();
        }

        public void OnLocalize()
        {
            // Skips the update while the component or its object is inactive, or while no language
            // is set. OnEnable repeats the update once the object becomes active.
            if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
                return;

            if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
                return;

            UpdateLocalization();
        }

        /// <summary>
        /// Force the text to update based on the current or new language.
        /// Ideally, call LocalizationManager.LocalizeAll(force=true) so only use this if necessary
        /// </summary>
        public void UpdateLocalization ()
        {
            var dropdown = GetComponent<UnityEngine.UI.Dropdown>();
            if (dropdown == null) return;

            // Options are rebuilt in _Terms order, so option i always stands for _Terms[i].
            // RefreshShownValue then redraws the caption.
            dropdown.options.Clear ();
            foreach (var term in _Terms)
            {
                var translation = LocalizationManager.GetTermTranslation(term);
                dropdown.options.Add(new UnityEngine.UI.Dropdown.OptionData(translation));
            }

            dropdown.RefreshShownValue();
        }
    }
}
