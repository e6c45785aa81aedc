using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация зоны развития в одном континенте, штате</summary>
    [Serializable]
    public class ConfigZone
    {
        /// <summary>Шер по пройденному матчингу показан (его можно не показывать, когда бабл закрыли)</summary>
        public bool IsShowedShareCompletedFindPair;

        /// <summary>Шер по пройденному угадыванию названия страны или штата показан (его можно не показывать, когда бабл закрыли)</summary>
        public bool IsShowedShareCompletedFindPairHidden;

        /// <summary>Текущая позиция полосы прокрутки</summary>
        public float CurrentPosition;

        /// <summary>Текущая позиция полосы прокрутки при игре по механике FindPairHidden</summary>
        public float CurrentPositionHidden;

        /// <summary>Анимация открытия новой зоны развития показана 1-й раз?</summary>
        public bool IsAnimationUnlock;

        /// <summary>Показана анимация/бабл открытия новой зоны развития по матчингу первый раз (первое поле - true, если в этой зоне развития уже открыта анимация)</summary>
        [SerializeField] private bool[] IsShowedUnlockFindPair = new bool[2];

        /// <summary>Признак, что анимация/бабл открытия новой зоны развития типа Hidden показана 1-й раз (первое поле - true, если в этой зоне развития уже открыта анимация)</summary>
        [SerializeField] private bool[] IsShowedUnlockFindPairHidden = new bool[2];

        /// <summary>Зона является платной</summary>
        public bool IsPremium;

        /// <summary>Уровни</summary>
        public ConfigLevel[] Levels;

        /// <summary>Шер за пройденную зону показан в указанной механике?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Шер показан?</returns>
        public bool IsShowedShareCompleted(Mechanics mechanics)
        {
            return mechanics.IsFindPair() ? IsShowedShareCompletedFindPair : IsShowedShareCompletedFindPairHidden;
        }

        /// <summary>Устанавливает, что шер за пройденную зону показан в указанной механике</summary>
        public void ShowShareCompleted(Mechanics mechanics)
        {
            if (mechanics.IsFindPair())
                IsShowedShareCompletedFindPair = true;
            else
                IsShowedShareCompletedFindPairHidden = true;
        }

        /// <summary>Анимация/бабл открытия новой зоны развития показана?</summary>
        /// <param name="mechanics">Механика</param>
        /// <param name="index">Индекс зоны развития в тематике</param>
        /// <returns>Признак показа анимации</returns>
        public bool IsShowedUnlock(Mechanics mechanics, int index)
        {
            return mechanics.IsFindPair() ? IsShowedUnlockFindPair[index] : IsShowedUnlockFindPairHidden[index];
        }

        /// <summary>Устанавливает, что анимация/бабл открытия новой зоны развития показана</summary>
        /// <param name="mechanics">Механика</param>
        /// <param name="index">Индекс зоны развития в тематике</param>
        public void ShowUnlock(Mechanics mechanics, int index)
        {
            if (mechanics.IsFindPair())
                IsShowedUnlockFindPair[index] = true;
            else
                IsShowedUnlockFindPairHidden[index] = true;
        }

        /// <summary>Пройденый?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Пройденый?</returns>
        public bool IsComleted(Mechanics mechanics)
        {
            return !Array.Exists(Levels, l => !l.IsComleted(mechanics));
        }

        /// <summary>Полное прохождение?</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Полное прохождение?</returns>
        public bool IsFullComleted(Mechanics mechanics)
        {
            return !Array.Exists(Levels, l => !l.IsFullComleted(mechanics));
        }

        /// <summary>Текущая позиция полосы прокрутки для механики</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Текущая позиция полосы прокрутки для механики</returns>
        public float GetCurrentPosition(Mechanics mechanics)
        {
            return Mathf.Clamp01(mechanics == Mechanics.FindPair ? CurrentPosition : CurrentPositionHidden);
        }

        /// <summary>Устанавливает текущую позиция полосы прокрутки для механики</summary>
        /// <param name="mechanics">Механика</param>
        public void SetCurrentPosition(Mechanics mechanics, float value)
        {
            if (mechanics == Mechanics.FindPair)
                CurrentPosition = value;
            else
                CurrentPositionHidden = value;
        }

        /// <summary>Возвращает номер первого непройденного уровня</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Номер первого непройденного уровня</returns>
        public int GetFirstNotCompletedLevel(Mechanics mechanics)
        {
            for (int i = 0; i < Levels.Length; i++)
            {
                if (!Levels[i].IsComleted(mechanics))
                    return i;
            }
            return Levels.Length - 1;
        }

        /// <summary>Количество - пройдено всего начальных и сложных уровеней</summary>
        public int CountCompleted
        {
            get
            {
                int result = 0;
                Array.ForEach(Levels, l => result += (l.CountStars > 0 ? 1 : 0) + (l.CountStarsHidden > 0 ? 1 : 0));
                return result;
            }
        }

        /// <summary>Количество - всего начальных и сложных уровеней</summary>
        public int CountLevels { get { return Levels.Length * 2; } }
    }
}
