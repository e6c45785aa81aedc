/*
 * Holds the game's session state and its saved progress in static members. When the app loads,
 * Init reads the ConfigGeo asset from Resources, overlays the JSON saved in PlayerPrefs and writes
 * the result back. Save serializes the whole tree again; the Zone and Stars setters call it, and
 * so does a completed purchase. Topic, Zone and Level are plain selections that index into that
 * tree. ConfigCurrentTopic, ConfigCurrentZone and ConfigLevel resolve them in that order, so Topic
 * must be valid before Zone, and Zone before Level. Size and Time derive the board layout and the
 * time limit from Level, Zone and Mechanics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Analytics;
using Purchasing;

namespace Geo
{
    /// <summary>Контроллер игры "География"</summary>
    public static class GeoController
	{
        /// <summary>Показать подсказку по прикосновению к выбранной теме</summary>
        public static bool IsShowHintTouchTopic;

        /// <summary>Путь к папке в ресурсах</summary>
        private const string PathResource = "Geo";

        /// <summary>Конфигурация</summary>
        private static ConfigGeo _config;

        /// <summary>Текущая зона: 0 - континент1, 1 - континент2 и т.д. </summary>
        private static int _zone;

        /// <summary>Очки, добавленные за ответы по текущему уровню. Длина = количество пар для текущего уровня</summary>
        public static List<int> AddStars = new List<int>();

		/// <summary>Дельта очков при неправильном ответе</summary>
		public static float FactorDec = -0.05f;

		/// <summary>Дельта очков при правильном ответе</summary>
		public static float FactorInc = 0.1f;

        /// <summary>Инициализация</summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            // The handler is added here and never removed, so purchase notifications are handled
            // for the rest of the app's life.
            PurchasingController.EventPurchaseDone += OnPurchaseDone;
            // With multi-touch disabled, Unity reports only a single touch at a time.
            Input.multiTouchEnabled = false;

            // Загрузка конфигурации
            _config = Resources.Load<ConfigGeo>(PathResource);
            // Saved JSON overwrites only the fields it contains on the loaded asset instance.
            // Fields missing from the saved string keep the asset's values.
            if (PlayerPrefs.HasKey(PathResource))
                JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(PathResource), _config);

            // Восстановление продуктов "Освоено"
            var list = new List<TypeProduct>((TypeProduct[])Enum.GetValues(typeof(TypeProduct)));
            // On every start, each TypeProduct value except All and World gets its topic flagged
            // as purchased. A product without a topic conversion, or a topic without an entry in
            // Topics, would throw here.
            list.Remove(TypeProduct.All);
            list.Remove(TypeProduct.World);
            list.ForEach(p => _config.GetConfigTopic(p.ToTypeTopic()).IsPurchased = true);

            // The merged state is written back at once, so the flags set above are stored even if
            // no later Save happens.
            Save();
        }

        /// <summary>Сохранить конфигурации</summary>
        public static void Save()
        {
            // Serializes the whole ConfigGeo, with every topic, zone and level, into one
            // PlayerPrefs string under the same key that Init reads.
            PlayerPrefs.SetString(PathResource, JsonUtility.ToJson(_config));
        }

        /// <summary>Покупка произведена</summary>
        /// <param name="value">Id покупки</param>
        private static void OnPurchaseDone(string value)
        {
            // The id string is converted to a product and then to a topic. All sets the game-wide
            // flag, the listed topics set their own flag, and anything else throws before Save and
            // the analytics event run.
            switch (value.ToTypeProduct().ToTypeTopic())
            {
                case TypeTopic.All: _config.IsPurchased = true; break;
                case TypeTopic.AmericaAustraliaAndOceania:
                case TypeTopic.Europe:
                case TypeTopic.Asia:
                case TypeTopic.Africa:
                case TypeTopic.World:
                case TypeTopic.States:
                    _config.GetConfigTopic(value.ToTypeProduct().ToTypeTopic()).IsPurchased = true;
                    break;
                default: throw new Exception("Unknown purchase: " + value.ToTypeProduct());
            }

            Save();

            // The event is recorded only after the state has been saved, using the Android product
            // id derived from the same purchase id.
            AnalyticsController.LogEvent("Purchases", "Succeded", PurchasingController.GetAndroidId(value), 0);
        }

        /// <summary>Покупка произведенa?</summary>
        /// <param name="product">Покупка</param>
        /// <returns>Покупка произведенa?</returns>
        public static bool IsPurchased(TypeProduct product)
        {
            // Mirrors OnPurchaseDone: All reads the game-wide flag, and each topic product reads
            // the flag of its topic entry.
            switch (product.ToTypeTopic())
            {
                case TypeTopic.All: return _config.IsPurchased;
                case TypeTopic.AmericaAustraliaAndOceania:
                case TypeTopic.Europe:
                case TypeTopic.Asia:
                case TypeTopic.Africa:
                case TypeTopic.World:
                case TypeTopic.States:
                    return _config.GetConfigTopic(product.ToTypeTopic()).IsPurchased;
                default: throw new Exception("Unknown product: " + product.ToString());
            }
        }

        /// <summary>Есть покупка влюбого варианте - All, Europe и т.п. ?</summary>
        public static bool IsAnyPurchased { get { return IsPurchased(TypeProduct.All); } }

        /// <summary>Ниодной покупки нет?</summary>
        public static bool IsNoPurchases { get { return IsPurchased(TypeProduct.All); } }

		/// <summary>Механика</summary>
		public static Mechanics Mechanics { get; set; }

        /// <summary>Текущая тематика</summary>
        public static TypeTopic Topic { get; set; }

        /// <summary>Текущая зона: 0 - континент1, 1 - континент2 и т.д. </summary>
        public static int Zone 
        {
            get { return _zone; }
            set
            {
                _zone = value;

                // The current topic's CurrentZone is updated and saved as well, so Topic must
                // already point at a topic that has an entry in Topics.
                ConfigCurrentTopic.CurrentZone = value;
                Save();
            }
        }

        /// <summary>Уровень игры в зоне: 0 - первый и т.д.</summary>
        public static int Level { get; set; }

        /// <summary>Количество открытых зон для 1-го появления шеринга по пройденному уровню</summary>
        public static int CountOpenZonesForShare { get { return _config.CountOpenZonesForShare; } }

        /// <summary>Конфигурация активной тематики</summary>
		public static ConfigTopic ConfigCurrentTopic { get { return _config.GetConfigTopic(Topic); } }

        /// <summary>Возвращает конфигурацию темы</summary>
        /// <param name="topic">Тема</param>
        /// <returns>Конфигурация темы</returns>
        public static ConfigTopic ConfigTopic(TypeTopic topic)
        {
            // Unlike ConfigCurrentTopic, this looks up any topic, whatever topic is currently
            // selected.
            return _config.GetConfigTopic(topic);
        }

        /// <summary>Конфигурация активной зоны развития (континента, штата)</summary>
        public static ConfigZone ConfigCurrentZone { get { return ConfigCurrentTopic.Zones[Zone]; } }

        /// <summary>Конфигурация уровня</summary>
        private static ConfigLevel ConfigLevel { get { return ConfigCurrentZone.Levels[Level]; } }

        /// <summary>Тема/таблица/континент платный?</summary>
        /// <param name="topic">Тематика</param>
        /// <returns>Таблица платная?</returns>
        public static bool IsTopicPremium(TypeTopic topic)
        {
            // True only when no zone of the topic is free. A topic with an empty Zones array also
            // counts as premium.
            return !Array.Exists(_config.GetConfigTopic(topic).Zones, z => !z.IsPremium);
        }

        /// <summary>Тема/таблица/континент куплен (доступен)</summary>
        /// <param name="topic">Тематика</param>
        /// <returns>Таблица доступна?</returns>
        public static bool IsTopicPurchased(TypeTopic topic)
        {
            // Either the full purchase or the topic's own product unlocks the topic. The topic
            // must have a product mapping, or ToTypeProduct throws.
            return IsPurchased(TypeProduct.All) || IsPurchased(topic.ToTypeProduct());
        }

        /// <summary>Тематика по указанной механике пройдена?</summary>
        /// <param name="topic">Тема</param>
        /// <param name="mechanics">Механика</param>
        /// <returns>Продта?</returns>
        public static bool IsTopicCompleted(TypeTopic topic, Mechanics mechanics)
        {
            return _config.GetConfigTopic(topic).IsCompleted(mechanics);
        }

        /// <summary>Возвращает текущее значение полосы прокрутки между материками</summary>
        /// <param name="mechanics">Механика игры</param>
        /// <returns>Значение полосы прокрутки</returns>
        public static float GetAlpha(Mechanics mechanics)
        {
            // Reads from the currently selected Topic's config, not from a topic passed in.
            return mechanics.IsFindPair() ? ConfigCurrentTopic.Alpha : ConfigCurrentTopic.AlphaHidden;
        }

        /// <summary>Устанавливает значение полосы прокрутки между материками</summary>
        /// <param name="mechanics">Механика игры</param>
        /// <param name="value">Значение полосы прокрутки</param>
        public static void SetAlpha(Mechanics mechanics, float value)
        {
            // Changes only the in-memory value, which reaches PlayerPrefs on the next Save.
            if (mechanics.IsFindPair())
                ConfigCurrentTopic.Alpha = value;
            else
                ConfigCurrentTopic.AlphaHidden = value;
        }

        /// <summary>Количество - всего пройденных начальных и сложных уровеней</summary>
        public static long CountCompletedLevels { get { return _config.CountCompleted; } }

        /// <summary>Количество - всего начальных и сложных уровеней</summary>
        public static long CountLevels { get { return _config.CountLevels; } }

        /// <summary>Размер поля текущего уровня</summary>
        public static Size Size
        {
            get
            {
                // Gives the board size for each level index; for example, level 6 gives a 3 by 4
                // field. A level index above 11 or below 0 throws.
                switch (Level)
                {
                    case 0: return new Size { X = 2, Y = 3 };
                    case 1: return new Size { X = 2, Y = 3 };
                    case 2: return new Size { X = 2, Y = 3 };
                    case 3: return new Size { X = 2, Y = 4 };
                    case 4: return new Size { X = 2, Y = 5 };
                    case 5: return new Size { X = 2, Y = 4 };
                    case 6: return new Size { X = 3, Y = 4 };
                    case 7: return new Size { X = 3, Y = 4 };
                    case 8: return new Size { X = 2, Y = 5 };
                    case 9: return new Size { X = 3, Y = 4 };
                    case 10: return new Size { X = 2, Y = 5 };
                    case 11: return new Size { X = 2, Y = 4 };
                    default: throw new Exception("Unknown level id: " + Level.ToString());
                }
            }
        }

        /// <summary>Время в секундах для задания</summary>
        public static float Time
        {
            get
            {
                // Each zone step adds 20% to the time. Zone 2 gives a factor of 1.4, so FindPair
                // level 6 allows 64 * 1.4 = 89.6 seconds.
                float factor = 1f + Zone * 0.2f;

                switch (Mechanics)
                {
                    case Mechanics.FindPair:
				        switch (Level)
				        {
                            case 0: return 14f * factor;
					        case 1: return 11f * factor;
					        case 2: return 11f * factor;
					        case 3: return 27f * factor;
					        case 4: return 30f * factor;
					        case 5: return 18f * factor;
					        case 6: return 64f * factor;
					        case 7: return 36f * factor;
					        case 8: return 36f * factor;
					        case 9: return 34f * factor;
					        case 10: return 27f * factor;
					        case 11: return 18f * factor;
					        default: throw new Exception("Unknown level id: " + Level.ToString());
				        }
                    // The hidden mechanic has its own base time for each level index, always equal
                    // to or longer than the FindPair time.
                    case Mechanics.FindPairHidden:
                        switch (Level)
						{
							case 0: return 14f * factor;
							case 1: return 11f * factor;
							case 2: return 13f * factor;
							case 3: return 30f * factor;
							case 4: return 36f * factor;
							case 5: return 20f * factor;
							case 6: return 68f * factor;
							case 7: return 52f * factor;
							case 8: return 41f * factor;
							case 9: return 61f * factor;
							case 10: return 30f * factor;
							case 11: return 20f * factor;
							default: throw new Exception("Unknown level id: " + Level.ToString());
						}
                    default: throw new Exception("Unknown Mechanics: " + Mechanics.ToString());
                }
            }
        }

        /// <summary>Количество звездочек в этом уровне (max = 3)</summary>
        public static int Stars
        {
            // Resolves Topic, Zone and Level to a level config, then reads the star count for the
            // current Mechanics.
            get { return ConfigLevel.GetCountStars(Mechanics); }
            set
            {
                // The count is stored separately for each mechanic and saved on every assignment.
                // A level counts as completed above 0 stars and as fully completed at exactly 3.
                ConfigLevel.SetCountStars(Mechanics, value);
                Save();
            }
        }
	}
}
