using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация страны</summary>
    [Serializable]
    public class ConfigCountry
    {
        /// <summary>Путь к папке с флагами в ресурсах</summary>
        public const string PathResourcesFolderFlags = "Textures/CountryFlags/";

        /// <summary>Название</summary>
        public string Name;

        /// <summary>Столица</summary>
        public string Capital;

        /// <summary>Континент</summary>
        public Continent Continent;

        /// <summary>Id</summary>
        public int Id { get { return Name.GetHashCode(); } }

        /// <summary>Флаг</summary>
        public Sprite Flag { get { return Resources.Load<Sprite>(PathResourcesFolderFlags + Name); } }
    }
}
