// Stand-in for Unity IAP (UnityEngine.Purchasing). Billing is not rebuilt: initialisation answers
// on a later frame with the products asked for and no prices; every purchase is answered unpaid on
// a later frame. Only a test's own call to TestPaysNextPurchase makes the next purchase paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Always empty here; Unity IAP fills the localised price from the store.
        /// </summary>
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Fixed at true here; in Unity IAP it reflects whether the store offered the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> items;
        internal ProductCollection(List<Product> items) { this.items = items; }
        public Product[] all { get { return items.ToArray(); } }
        public Product WithID(string id) { return items.FirstOrDefault(p => p.definition.id == id); }
        public Product WithStoreSpecificID(string id) { return items.FirstOrDefault(p => p.definition.storeSpecificId == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        /// <summary>
        /// The purchasing modules passed in are ignored here; Unity IAP builds its store from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool paysNext;
        static UnityPurchasing() { Engine.ResetHooks += () => paysNext = false; }

        /// <summary>For tests only: the next purchase is answered paid.</summary>
        public static void TestPaysNextPurchase() { paysNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, new ProductCollection(builder.products));
            Engine.Later(() => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                bool paid = paysNext;
                paysNext = false;
                Console.WriteLine("[billing] purchase of " + product.definition.id + " answered " + (paid ? "paid" : "unpaid"));
                Engine.Later(() =>
                {
                    if (paid)
                    {
                        if (product.definition.type != ProductType.Consumable) product.hasReceipt = true;
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

            /// <summary>
            /// Answers true without calling ProcessPurchase, where Unity IAP delivers restored
            /// purchases through ProcessPurchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("[billing] restore answered");
                Engine.Later(() => callback(true));
            }
        }
    }
}
