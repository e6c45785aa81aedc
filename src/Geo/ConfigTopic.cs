using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация темы</summary>
    [Serializable]
    public class ConfigTopic
    {
        /// <summary>Покупка темы</summary>
        public bool IsPurchased;

        /// <summary>Бесплатный шер (подарок) по этой теме пройден и треб. показан</summary>
        public bool IsShowedShareCompletedFree;

        /// <summary>Шер по пройденному матчингу показан (его можно не показывать, когда бабл закрыли)</summary>
        public bool IsShowedShareCompletedFindPair;

        /// <summary>Шер по пройденному угадыванию названия страны или штата показан (его можно не показывать, когда бабл закрыли)</summary>
        public bool IsShowedShareCompletedFindPairHidden;

        /// <summary>По матчингу был закрыт бабл стран</summary>
        public bool IsShowedCompletedFindPair;

        /// <summary>По угадыванию был закрыт бабл стран</summary>
        public bool IsShowedCompletedFindPairHidden;

        /// <summary>Полоса прокрутки между материками</summary>
        public float Alpha = 1.5f;

        /// <summary>Полоса прокрутки между материками по мегике FindPairHidden</summary>
        public float AlphaHidden = 1.5f;

        /// <summary>Текущая зона (континент, штат)</summary>
        public int CurrentZone;

        /// <summary>Зоны</summary>
        public ConfigZone[] Zones;

        /// <summary>Шер за пройденную тему показан в указанной механике?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Шер показан?</returns>
        public bool IsShowedShareCompleted(Mechanics mechanics)
        {
            return mechanics.IsFindPair() ? IsShowedShareCompletedFindPair : IsShowedShareCompletedFindPairHidden;
        }

        /// <summary>Устанавливает, что шер за пройденную тему показан</summary>
        public void ShowShareCompleted(Mechanics mechanics)
        {
            if (mechanics.IsFindPair())
                IsShowedShareCompletedFindPair = true;
            else
                IsShowedShareCompletedFindPairHidden = true;
        }

        /// <summary>Тема пройдена в указанной механике?</summary>
        public bool IsShowedCompleted(Mechanics mechanics)
        {
            return mechanics.IsFindPair() ? IsShowedCompletedFindPair : IsShowedCompletedFindPairHidden;
        }

        /// <summary>Устанавливает, что тема пройдена</summary>
        public void ShowCompleted(Mechanics mechanics)
        {
            if (mechanics.IsFindPair())
                IsShowedCompletedFindPair = true;
            else
                IsShowedCompletedFindPairHidden = true;

        }

        /// <summary>Пройдена?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Пройдена?</returns>
        public bool IsCompleted(Mechanics mechanics)
        {
            return !Array.Exists(Zones, z => !z.IsComleted(mechanics));
        }

        /// <summary>Полное прохождение?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Полное прохождение?</returns>
        public bool IsFullCompleted(Mechanics mechanics)
        {
            return !Array.Exists(Zones, z => !z.IsFullComleted(mechanics));
        }

        /// <summary>Пройдены все бесплатные зоны развития?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Пройдены все бесплатные зоны развития?</returns>
        public bool IsCompletedFree(Mechanics mechanics)
        {
            return !Array.Exists(Zones, z => !z.IsPremium && !z.IsComleted(mechanics));
        }

        /// <summary>Делает бесплатными указанное количество платных зон развития</summary>
        /// <param name="count">Количество зон развития, которые сделать бесплатными</param>
        public void MakeFree(int count)
        {
            for (int i = 0; i < Zones.Length; i++)
            {
                if (count == 0)
                    break;
                if (!Zones[i].IsPremium)
                    continue;

                Zones[i].IsPremium = false;
                count--;
            }
        }

        /// <summary>Пройдено - всего: начальных, сложных и скрытых уровеней</summary>
        public int CountCompleted
        {
            get
            {
                int result = 0;
                Array.ForEach(Zones, z => result += z.CountCompleted);
                return result;
            }
        }

        /// <summary>Количество - всего начальных и сложных уровеней</summary>
        public int CountLevels
        {
            get
            {
                int result = 0;
                Array.ForEach(Zones, z => result += z.CountLevels);
                return result;
            }
        }
    }
}
