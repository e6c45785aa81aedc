/*
 * Shows a cup icon for a topic only once that topic is completed with the given mechanics,
 * choosing the sprite by whether the mechanics is find-pair. On the first display it marks the
 * completion as shown, saves, then plays the show animation and sound. Later starts show the icon
 * without animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class IconCup : MonoBehaviour
    {
        private const string BoolShow = "Show";
        [SerializeField]
        private TypeTopic _topic = TypeTopic.Africa;
        [SerializeField]
        private Mechanics _mechanics;
        [SerializeField]
        private Sprite _cubFindPair;
        [SerializeField]
        private Sprite _cubFindPairHidden;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private AudioClip _sound;

        private void Start()
        {
            if (!GeoController.IsTopicCompleted(_topic, _mechanics))
            {
                gameObject.SetActive(false);
                return;
            }

            _image.sprite = _mechanics.IsFindPair() ? _cubFindPair : _cubFindPairHidden;
            _image.SetNativeSize();

            if (GeoController.ConfigTopic(_topic).IsShowedCompleted(_mechanics))
            {
                return;
            }

            // Saving right away keeps the animation from replaying on later starts.
            GeoController.ConfigTopic(_topic).ShowCompleted(_mechanics);
            GeoController.Save();

            var animation = GetComponent<Animator>();
            animation.SetBool(BoolShow, true);
            AudioController.PlaySound(_sound);
        }
    }
}
