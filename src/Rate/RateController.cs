/*
 * Decides when to ask the player to rate the game and keeps the state in PlayerPrefs as JSON.
 * After the first scene loads, Init loads the ConfigRate asset, restores saved data or starts from
 * the configured condition, counts one game entry and saves. Each later call changes the data and
 * saves again: Rate and Never stop further prompts, Later rewinds the condition, and IsNeedRate
 * combines both checks.
 */
using UnityEngine;

namespace Rate
{
    public static class RateController
    {
        [System.Serializable]
        private class Data
        {
            /// <summary>
            /// Set by both Rate and Never; once true, IsNeedRate stays false.
            /// </summary>
            public bool IsRate = false;
            public RateCondition Condition = new RateCondition();
        }

        /// <summary>
        /// A default until Init replaces it with saved or configured data.
        /// </summary>
        private static Data _data = new Data();

        /// <summary>
        /// Used both as the Resources path of the config and as the PlayerPrefs key.
        /// </summary>
        public const string PathResourcesConfig = "Rate";
        private static ConfigRate _config;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        public static void Init()
        {
            _config = Resources.Load<ConfigRate>(PathResourcesConfig);
            var data = JsonUtility.FromJson<Data>(PlayerPrefs.GetString(PathResourcesConfig));
            if (data == null)
            {
                // With no saved data, the Data shares the config asset's RateCondition object, so
                // changes during the session also alter the loaded asset in memory.
                data = new Data { Condition = _config.Condition };
            }

            _data = data;
            // Each launch counts once and is saved at once, so the count carries across launches.
            _data.Condition.EnterGame();
            PlayerPrefs.SetString(PathResourcesConfig, JsonUtility.ToJson(_data));
        }


        public static void Rate()
        {
            _data.IsRate = true;
            PlayerPrefs.SetString(PathResourcesConfig, JsonUtility.ToJson(_data));
            // Opens the store link for the current platform from ConfigRate.GameLink.
            Application.OpenURL(_config.GameLink);
            
        }


        public static void Later()
        {
            // IsRate stays false, so the prompt can return once the condition is met again.
            _data.Condition.Reset();
            PlayerPrefs.SetString(PathResourcesConfig, JsonUtility.ToJson(_data));
        }


        public static void Never()
        {
            _data.IsRate = true;
            PlayerPrefs.SetString(PathResourcesConfig, JsonUtility.ToJson(_data));
        }


        public static void CompletedLevel()
        {
            _data.Condition.CompletedLevel();
            PlayerPrefs.SetString(PathResourcesConfig, JsonUtility.ToJson(_data));
        }

        public static bool IsNeedRate { get { return !_data.IsRate && _data.Condition.IsDone(); } }
    }
}
