using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация поля на карте (континента)</summary>
    [Serializable]
    public class ConfigLevel
    {
        /// <summary>Количество звезд</summary>
        public int CountStars;

        /// <summary>Количество звезд по механике FindPairHidden</summary>
        public int CountStarsHidden;

        /// <summary>Возвращает количество звезд по указанной механике</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Количество звезд по указанной механике</returns>
        public int GetCountStars(Mechanics mechanics)
        {
            return mechanics == Mechanics.FindPair ? CountStars : CountStarsHidden;
        }

        /// <summary>Устанавливает количество звезд по указанной механике</summary>
        /// <param name="mechanics">Механика</param>
        /// <param name="count">Количество</param>
        public void SetCountStars(Mechanics mechanics, int count)
        {
            if (mechanics == Mechanics.FindPair)
                CountStars = count;
            else
                CountStarsHidden = count;
        }

        /// <summary>Пройден?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Пройден?</returns>
        public bool IsComleted(Mechanics mechanics)
        {
            return GetCountStars(mechanics) > 0;
        }

        /// <summary>Полное прохождение?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Полное прохождение?</returns>
        public bool IsFullComleted(Mechanics mechanics)
        {
            return GetCountStars(mechanics) == 3;
        }
    }
}
