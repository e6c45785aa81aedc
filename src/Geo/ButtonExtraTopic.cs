/*
 * A secondary topic button that stays hidden and unclickable until its linked base topic becomes
 * the current one. Clicking it then stores its own topic in GeoController and raises
 * ButtonTopic.EventSelected, the same event a confirmed base topic raises, without a purchase
 * check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Geo
{
    [RequireComponent(typeof(ButtonCollider2D))]
    public class ButtonExtraTopic : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private TypeTopic _type = TypeTopic.Africa;
        [SerializeField]
        private ButtonTopic _baseTopic;
        [SerializeField]
        private GameObject _body;
        [SerializeField]
        private AudioClip _sound;
        private Collider2D _collider;

        public void OnPointerClick(PointerEventData eventData)
        {
            AudioController.PlaySound(_sound);
            GeoController.Topic = _type;
            ButtonTopic.EventSelected();
        }

        private void Start()
        {
            _collider = GetComponent<Collider2D>();
            _collider.enabled = false;
            _body.SetActive(false);
            ButtonTopic.EventSetCurrent += OnSetCurrent;
        }

        private void OnDestroy()
        {
            ButtonTopic.EventSetCurrent -= OnSetCurrent;
        }

        private void OnSetCurrent(ButtonTopic topic)
        {
            // The null check keeps the button hidden when a null topic is broadcast, even if
            // _baseTopic is left unassigned and would otherwise compare equal to null.
            var selected = topic != null && topic == _baseTopic;
            _collider.enabled = selected;
            _body.SetActive(selected);
        }
    }
}
