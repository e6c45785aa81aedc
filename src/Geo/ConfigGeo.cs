using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация игры "География"</summary>
    [Serializable]
    [CreateAssetMenu]
    public class ConfigGeo : ScriptableObject
	{
        /// <summary>Количество открытых зон для 1-го появления шеринга по пройденному уровню</summary>
        public int CountOpenZonesForShare;

        /// <summary>Покупка полной версии</summary>
        public bool IsPurchased;
        
        /// <summary>Параметры тем</summary>
        public TopicInfo[] Topics;

        /// <summary>Возвращает конфигурацию темы</summary>
        /// <param name="topic">Тема</param>
        /// <returns>Конфигурация темы</returns>
        public ConfigTopic GetConfigTopic(TypeTopic topic)
        {
            return Array.Find(Topics, i => i.Type == topic).Config;
        }

        /// <summary>Пройдено - всего: начальных, сложных и скрытых уровеней</summary>
        public int CountCompleted
        {
            get
            {
                int result = 0;
                Array.ForEach(Topics, t => result += t.Config.CountCompleted);
                return result;
            }
        }

        /// <summary>Количество - всего начальных и сложных уровеней</summary>
        public long CountLevels
        {
            get
            {
                int result = 0;
                Array.ForEach(Topics, t => result += t.Config.CountLevels);
                return result;
            }
        }

        /// <summary>Параметры темы</summary>
        [Serializable]
        public class TopicInfo
        {
            /// <summary>Тема</summary>
            public TypeTopic Type;

            /// <summary>Конфигурация темы</summary>
            public ConfigTopic Config;
        }
    }
}
