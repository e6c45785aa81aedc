/*
 * Share settings asset: the image attached to shares plus store URLs, of which Url returns the
 * Android one.
 */
using UnityEngine;

namespace Share
{
    [CreateAssetMenu]
    public class ConfigShare : ScriptableObject
    {
        public Texture2D Texture;

        [SerializeField] private string _urlAndroid;
        [SerializeField] private string _urlIOS;

        public string Url { get { return _urlAndroid; } }
    }
}
