// Stand-in for Unity IAP: products as added, purchases declined (unpaid) unless a test sets StandInStore.Pays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }
    public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public string receipt;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule first) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    // The store's answer: unpaid unless a test's own call sets Pays. Receipts it issues are the only valid ones.
    public static class StandInStore
    {
        public static bool Pays;
        internal static readonly HashSet<string> issued = new HashSet<string>();
    }

    internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; }
        internal Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public void InitiatePurchase(Product product)
        {
            if (!StandInStore.Pays) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
            // The receipt is a colon-joined string of the product id and a new GUID, not Unity
            // IAP's JSON receipt.
            product.receipt = "stand-in:" + product.definition.id + ":" + Guid.NewGuid();
            StandInStore.issued.Add(product.receipt);
            // The listener's returned result is ignored, so Pending holds nothing back, unlike
            // Unity, which keeps the transaction open until it is confirmed.
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
        /// <summary>
        /// Always reports a failed restore, where Unity reports the store's real result.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            // OnInitialized runs at once inside this call, unlike Unity, which calls back later
            // and may report a failure instead.
            listener.OnInitialized(store, store);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception { }
    public interface IPurchaseReceipt { string productID { get; } DateTime purchaseDate { get; } string transactionID { get; } }

    class Receipt : IPurchaseReceipt
    {
        public string productID { get; set; }
        public DateTime purchaseDate { get; set; }
        public string transactionID { get; set; }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            // The keys are ignored; a receipt passes only if this store issued it, with no
            // signature check as in Unity.
            if (unityIAPReceipt == null || !StandInStore.issued.Contains(unityIAPReceipt)) throw new IAPSecurityException();
            var parts = unityIAPReceipt.Split(':');
            // The purchase date is the time of validation, not of the purchase.
            return new IPurchaseReceipt[] { new Receipt { productID = parts[1], purchaseDate = DateTime.UtcNow, transactionID = parts[2] } };
        }
    }

    // Generated by Unity IAP's obfuscator in a real project; the stand-in holds no keys.
    public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
    public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
