/*
 * Topic buttons act as a two-step selector that shares two static events. The first click on a
 * button makes it current: it stores its topic and broadcasts EventSetCurrent so every button
 * updates its highlight. A second click on the current button starts the All purchase if the topic
 * is premium and not yet bought, or otherwise raises EventSelected to move on.
 */
using System;
using Purchasing;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Geo
{
    [RequireComponent(typeof(ButtonCollider2D))]
    public class ButtonTopic : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private TypeTopic _type = TypeTopic.Africa;
        [SerializeField]
        private GameObject _over;
        [SerializeField]
        private AudioClip _sound;
        [SerializeField]
        private Main _main;

        private bool _selected;

        /// <summary>
        /// Both events start with an empty delegate, so they can be invoked without a null check;
        /// subscribers add themselves in Start and remove themselves in OnDestroy.
        /// </summary>
        public static Action EventSelected = () => { };
        public static Action<ButtonTopic> EventSetCurrent = (ButtonTopic a) => { };

        public void OnClick()
        {
            // Null is passed because OnPointerClick never reads the event data.
            OnPointerClick(null);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            AudioController.PlaySound(_sound);

            if (!_selected)
            {
                GeoController.Topic = _type;
                EventSetCurrent(this);
                return;
            }

            if (GeoController.IsTopicPremium(_type) && !GeoController.IsTopicPurchased(_type))
            {
                PurchasingController.EventPurchaseDone += _main.OnPurchaseDone;
                PurchasingController.InitiatePurchase(TypeProduct.All.ToString());
                return;
            }

            EventSelected();
        }

        private void Start()
        {
            EventSetCurrent += OnSetCurrent;
            // Called directly rather than through the event, so each button starts unselected with
            // its highlight off.
            OnSetCurrent(null);
        }

        private void OnDestroy()
        {
            EventSetCurrent -= OnSetCurrent;
        }

        private void OnSetCurrent(ButtonTopic topic)
        {
            _selected = topic == this;
            _over.SetActive(_selected);
        }
    }
}
