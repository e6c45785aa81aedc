/*
 * Inspector asset holding the rate condition and store links; GameLink gives the iOS link on
 * iPhone and the Android link on every other platform.
 */
using UnityEngine;

namespace Rate
{
    [CreateAssetMenu]
    public class ConfigRate : ScriptableObject
    {
        public RateCondition Condition;

        [SerializeField] private string _androidGameLink;
        [SerializeField] private string _iOSGameLink;

        public string GameLink { get { return Application.platform == RuntimePlatform.IPhonePlayer ? _iOSGameLink : _androidGameLink; } }
    }
}
