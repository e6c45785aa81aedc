// Billing stand-in for Unity IAP (UnityEngine.Purchasing): no store can be reached, so every purchase answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Geo.Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined = 5 }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        /// <summary>
        /// A new module is made on each call, where Unity IAP returns one shared instance.
        /// </summary>
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) _ids[s] = id; }
        public IEnumerator GetEnumerator() { return _ids.GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The store IDs are dropped, whereas Unity IAP keeps them to name the product in each
            // store.
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    /// <summary>Offline no price is known.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string localizedPriceString = "";
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = new ProductCollection { all = builder.products } };
            // The listener hears at once, inside this call, and never through OnInitializeFailed;
            // Unity IAP answers later, once the store replies.
            listener.OnInitialized(store, store);
        }
    }

    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>Only test code sets the store to pay.</summary>
        internal static bool Paid;
        internal IStoreListener listener;
        public ProductCollection products { get; set; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Billing: purchase " + product.definition.id + (Paid ? " paid" : " not paid"));
            // The answer of ProcessPurchase is dropped, so Pending keeps no transaction open as it
            // does in Unity IAP.
            if (Paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Billing: restore transactions");
            callback(false);
        }
    }
}
