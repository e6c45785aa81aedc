using System.Collections.Generic;
using UnityEngine;

namespace Geo
{
    /// <summary>Конфигурация штатов и столиц</summary>
    public class ConfigStates : ScriptableObject
    {
        /// <summary>Список штатов</summary>
        public List<ConfigState> States = new List<ConfigState>();
    }
}
