/*
 * Main menu controller. On start it relabels the shop button, shows it unless
 * GeoController.IsNoPurchases is set, and tries an interstitial ad for players with no purchases.
 * A confirmed topic from ButtonTopic.EventSelected opens the mechanics selection menu. Purchases
 * of the All product, whether started here or from ButtonTopic, end in OnPurchaseDone, which hides
 * the shop button and the not-purchased icon.
 */
using Ads;
using Analytics;
using I2.Loc;
using Purchasing;
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
    public class Main : MonoBehaviour
    {
        [SerializeField]
        private MenuSelectionMechanics _menuSelectionMechanics;
        [SerializeField]
        private GameObject _buttonShop;
        [SerializeField]
        private GameObject _noAds;
        [SerializeField]
        private IconNotPurchasedTopic _icon;

        public void OnClickPurchase()
        {
            PurchasingController.EventPurchaseDone += OnPurchaseDone;
            PurchasingController.InitiatePurchase(TypeProduct.All.ToString());
        }

        public void OnPurchaseDone(string product)
        {
            // Any other product reported on the same event is ignored.
            if (product.ToTypeProduct() != TypeProduct.All)
            {
                return;
            }
            _buttonShop.SetActive(false);
            _icon.gameObject.SetActive(false);
        }

        public void OnClickOptions()
        {
            Scene.Load(NameScene.Settings);
        }

        public void OnClickMoreGames()
        {
            AnalyticsController.LogEvent("KickStarterBanner", "Tap", string.Empty, 0);
        }

        private void Start()
        {
            ButtonTopic.EventSelected += OnSelectedTopic;
            // Changes the term and font size of the shop label at runtime, before the button is
            // shown.
            _buttonShop.GetComponentInChildren<Localize>().Term = "ButtonBuyShuffleAndNoAds";
            _buttonShop.GetComponentInChildren<Text>().fontSize = 30;

            _noAds.SetActive(true);
            _buttonShop.SetActive(!GeoController.IsNoPurchases);
            if (!GeoController.IsAnyPurchased)
            {
                AdsController.TryShowInterstitial();
            }

            AnalyticsController.LogScreen(NameScene.Main.ToString());
        }

        private void OnDestroy()
        {
            ButtonTopic.EventSelected -= OnSelectedTopic;
            // Removing the handler from the static purchase event keeps it from calling into a
            // destroyed menu.
            PurchasingController.EventPurchaseDone -= OnPurchaseDone;
        }

        private void OnSelectedTopic()
        {
            _menuSelectionMechanics.ShowSelect();
        }
    }
}
