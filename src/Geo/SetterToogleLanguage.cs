/*
 * At start, ticks the language toggle only when its SetLanguage names the currently active
 * language.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Geo
{
    [RequireComponent( typeof( Toggle ), typeof( SetLanguage ) )]
    public class SetterToogleLanguage : MonoBehaviour
    {
        private void Start()
        {
            GetComponent<Toggle>().isOn = (LocalizationManager.CurrentLanguage == GetComponent<SetLanguage>()._Language);
        }
    }
}
