/*
 * Sets the background to the first entry whose topic equals the current topic. If no entry
 * matches, the sprite assigned in the editor stays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    [RequireComponent( typeof( Image ) )]
    public class SelectorBack : MonoBehaviour
    {
        [SerializeField] private BackTopic[] _values;

        [System.Serializable]
        private class BackTopic
        {
            public Sprite Sprite;
            public TypeTopic Topic = TypeTopic.All;
        }

        private void Start()
        {
            foreach( var v in _values )
            {
                if( GeoController.Topic == v.Topic )
                {
                    GetComponent<Image>().sprite = v.Sprite;
                    return;
                }
            }
        }
    }
}
