using System;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация штата</summary>
    [Serializable]
    public class ConfigState
    {
        /// <summary>Путь к папке с флагами в ресурсах</summary>
        public const string PathResourcesFolderFlags = "Textures/StateFlags/";

        /// <summary>Название</summary>
        public string Name;

        /// <summary>Столица</summary>
        public string Capital;

        /// <summary>Id</summary>
        public int Id { get { return Name.GetHashCode(); } }

        /// <summary>Флаг</summary>
        public Sprite Flag { get { return Resources.Load<Sprite>(PathResourcesFolderFlags + Name); } }
    }
}
