/*
 * Settings screen with back, restore-purchases and buy-all actions. The buy button's visibility
 * follows GeoController.IsNoPurchases, and ads show only when nothing has been bought. The banner
 * is hidden on destroy.
 */
using UnityEngine;
using I2.Loc;
using Analytics;
using Ads;
using Purchasing;

namespace Geo
{
	public class Settings : MonoBehaviour
	{
        [SerializeField] private GameObject _buttonShop;

	    public void OnClickBack()
	    {
	        Scene.Load( NameScene.Main );
	    }

        public void OnClickShop()
        {
            // Removing the handler before adding it keeps repeated clicks from stacking
            // subscriptions.
            PurchasingController.EventPurchaseDone -= OnPurchaseDone;
            PurchasingController.EventPurchaseDone += OnPurchaseDone;
            PurchasingController.InitiatePurchase( TypeProduct.All.ToString() );
        }

        public void OnClickRestorePurchases()
        {
            PurchasingController.RestorePurchases();
        }

        private void Start()
	    {
            _buttonShop.GetComponentInChildren<Localize>().Term = "ButtonBuyShuffleAndNoAds";
            _buttonShop.SetActive( !GeoController.IsNoPurchases );
            if( !GeoController.IsAnyPurchased )
            {
                AdsController.ShowBanner();
                AdsController.TryShowInterstitial();
            }

            AnalyticsController.LogScreen( NameScene.Settings.ToString() );
        }

        private void OnDestroy()
        {
            PurchasingController.EventPurchaseDone -= OnPurchaseDone;
            AdsController.HideBanner();
        }

        private void OnPurchaseDone( string product )
        {
            // Only a completed all-in-one purchase hides the button. Enum.Parse throws for names
            // that are not in TypeProduct.
            if( product.ToTypeProduct() != TypeProduct.All )
            {
                return;
            }

            _buttonShop.SetActive( false );
        }
	}
}
