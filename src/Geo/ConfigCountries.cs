using System.Collections.Generic;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация стран и столиц</summary>
    public class ConfigCountries : ScriptableObject
    {
        /// <summary>Список стран</summary>
        public List<ConfigCountry> Countries = new List<ConfigCountry>();
    }
}
