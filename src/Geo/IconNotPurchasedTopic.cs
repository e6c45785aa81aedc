/*
 * Keeps a marker visible on a topic only while that topic is not purchased; this is checked once,
 * at start.
 */
using UnityEngine;

namespace Geo
{
    public class IconNotPurchasedTopic : MonoBehaviour
    {
        [SerializeField]
        private TypeTopic _topic = TypeTopic.World;

        private void Start()
        {
            gameObject.SetActive(!GeoController.IsTopicPurchased(_topic));
        }
    }
}
