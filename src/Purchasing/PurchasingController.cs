/*
 * Wraps Unity IAP. Before the first scene loads, Init reads a ConfigPurchasing asset from
 * Resources, registers each configured product with its App Store and Google Play ids, and starts
 * initialization with a new listener instance. When OnInitialized fires, the controller and
 * extension provider go into static fields; until then the purchase, price and restore helpers
 * return false or an empty string. Completed purchases are reported through EventPurchaseDone
 * using the product's configured Name as id and are confirmed to the store immediately.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Purchasing
{
    /// <summary>
    /// Only Init creates an instance, as the listener handed to UnityPurchasing; the private
    /// constructor keeps other code from creating one, so callers use the static members.
    /// </summary>
    public class PurchasingController : IStoreListener
    {
        /// <summary>
        /// Resources path of the ConfigPurchasing asset that Init loads.
        /// </summary>
        public const string PathResourcesConfig = "Purchasing";

        /// <summary>
        /// Unity purchasing system
        /// </summary>
        private static IStoreController _storeController;
        /// <summary>
        /// Set in OnInitialized; RestorePurchases takes the Apple extension from it.
        /// </summary>
        private static IExtensionProvider _storeExtensionProvider;
        /// <summary>
        /// Product list from Resources, kept for GetAndroidId lookups.
        /// </summary>
        private static ConfigPurchasing _config;

        private PurchasingController()
        {
        }

        /// <summary>
        /// Runs once before the first scene loads, so store setup starts before scene code can ask
        /// for prices or purchases; the store answers later through OnInitialized or
        /// OnInitializeFailed.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            _config = Resources.Load<ConfigPurchasing>(PathResourcesConfig);

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Each product is registered under its Name as the shared id, with the Apple and
            // Android ids mapped to the AppleAppStore and GooglePlay store names.
            foreach (var p in _config.Products)
            {
                var ids = new IDs
                {
                    {p.AppleId, "AppleAppStore"},
                    {p.AndroidId, "GooglePlay"},
                };

                builder.AddProduct(p.Name, p.ProductType, ids);
            }

            UnityPurchasing.Initialize(new PurchasingController(), builder);
        }

        #region IStoreListener methods

        /// <summary>
        /// Subscribers receive the purchased product's id, which is the configured Name; the empty
        /// default handler lets ProcessPurchase invoke it with no null check, as long as nobody
        /// assigns null.
        /// </summary>
        public static Action<string> EventPurchaseDone = a => { };
        /// <summary>
        /// Called when Unity IAP is ready to make purchases.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Until this runs, the static helpers see a null controller and return their fallback
            // values.
            _storeController = controller;
			_storeExtensionProvider = extensions;
        }


        /// <summary>
        /// Called when Unity IAP encounters an unrecoverable initialization error.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason reason)
        {
        }


        /// <summary>
        /// Returns false when the store isn't initialized, the id is unknown or the product can't
        /// be bought; true only means the purchase flow started, and the outcome arrives in
        /// ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public static bool InitiatePurchase(string Id)
        {
            if (_storeController == null)
            {
                return false;
            }

            var product = _storeController.products.WithID(Id);
            if (product == null || !product.availableToPurchase)
            {
                return false;
            }

            _storeController.InitiatePurchase(product);
            return true;
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Returning Complete tells Unity IAP the transaction is finished, so content is
            // granted only by EventPurchaseDone subscribers during this call.
            EventPurchaseDone(args.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }


        /// <summary>
        /// Called when a purchase fails.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
        }


        /// <summary>
        /// Returns the store's formatted price string, or empty when the store isn't ready, the id
        /// is unknown or the localized price is 0, so callers can treat empty as no price to show.
        /// </summary>
        public static string GetLocalizedPrice(string productId)
        {
            if (_storeController == null)
            {
                return string.Empty;
            }

            var product = _storeController.products.WithID(productId);
            if (product == null)
            {
                return string.Empty;
            }

            if (product.metadata.localizedPrice == 0)
            {
                return string.Empty;
            }

            return product.metadata.localizedPriceString;
        }


        public static bool IsAvailableRestorePurchases
        {
            // True on the iPhone player, the macOS player and the Windows editor; RestorePurchases
            // returns false on every other platform.
            get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor; }
        }


        public static bool RestorePurchases()
        {
            if (_storeController == null || !IsAvailableRestorePurchases)
            {
                return false;
            }

            // Restore goes through the Apple extension; the callback's result is ignored, so true
            // only means the restore request was sent.
            var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(a => { });

            return true;
        }


        /// <summary>
        /// Matches on the configured Name, not a store id, and returns that product's Android id,
        /// or empty when no product matches; it relies on Init having loaded the config.
        /// </summary>
        public static string GetAndroidId(string productId)
        {
            var p = Array.Find(_config.Products, p1 => p1.Name == productId);
            return p != null ? p.AndroidId : string.Empty;
        }

        #endregion
    }
}
