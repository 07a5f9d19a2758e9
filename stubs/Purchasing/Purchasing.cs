// Stand-in for Unity IAP's UnityEngine.Purchasing (the store; not available here).
// A local store with no money behind it: purchases fail as cancelled unless a test pays them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity IAP also has NonConsumable and Subscription; here every product is consumable.
    /// </summary>
    public enum ProductType { Consumable }
    /// <summary>
    /// Unity IAP also has Pending, so here a purchase can only be completed at once.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, UserCancelled }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    /// <summary>Test-facing settings of the stand-in store.</summary>
    public static class StoreStandIn
    {
        /// <summary>Only a test sets this: the next InitiatePurchase is paid (then it turns false again).</summary>
        public static bool PayNextPurchase;
        /// <summary>Only a test sets this: the next paid purchase carries this receipt instead of the store's (then it turns null again).</summary>
        public static string NextReceipt;
        /// <summary>Prices by product id (in CurrencyCode); products not listed cost DefaultPrice.</summary>
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();
        public static decimal DefaultPrice = 0.99m;
        public static string CurrencyCode = "USD", CurrencySymbol = "$";
        /// <summary>What ProcessPurchase answered, one entry per paid purchase.</summary>
        public static readonly List<PurchaseProcessingResult> Results = new List<PurchaseProcessingResult>();
        internal static int transactions;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id, storeSpecificId;
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; }
    }

    public class ProductMetadata
    {
        public readonly decimal localizedPrice;
        public readonly string localizedPriceString, isoCurrencyCode;
        internal ProductMetadata(decimal price, string symbol, string currency)
        {
            localizedPrice = price;
            // Unity IAP gives this string as the store formats it for the user's locale; here it
            // is the symbol plus two invariant decimals, so 0.99 with "$" gives "$0.99".
            localizedPriceString = symbol + price.ToString("0.00", CultureInfo.InvariantCulture);
            isoCurrencyCode = currency;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            // Always true here; in Unity IAP a product the store does not know is not available to
            // purchase.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();
        internal ProductCollection(IEnumerable<Product> products) { foreach (Product p in products) byId[p.definition.id] = p; }
        public Product WithID(string id) { return id != null && byId.TryGetValue(id, out Product p) ? p : null; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Unlike Unity IAP, which initializes asynchronously, OnInitialized or OnInitializeFailed
        /// runs before Initialize returns, and failure comes only from a builder with no products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var products = new List<Product>();
            foreach (ProductDefinition d in builder.definitions)
            {
                decimal price = StoreStandIn.Prices.TryGetValue(d.id, out decimal p) ? p : StoreStandIn.DefaultPrice;
                products.Add(new Product(d, new ProductMetadata(price, StoreStandIn.CurrencySymbol, StoreStandIn.CurrencyCode)));
            }
            var store = new LocalStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }

    class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly IStoreListener listener;
        public ProductCollection products { get; }
        public LocalStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public T GetExtension<T>() where T : IStoreExtension { return this is T ext ? ext : default(T); }

        // Every product is consumable, so nothing owned is left to restore.
        public void RestoreTransactions(Action<bool> callback) { callback?.Invoke(true); }

        /// <summary>
        /// The listener's callbacks run before this returns, while Unity IAP reports the outcome of
        /// a purchase later.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            bool paid = StoreStandIn.PayNextPurchase;
            StoreStandIn.PayNextPurchase = false;
            if (product == null || products.WithID(product.definition.id) != product || !product.availableToPurchase)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!paid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            string transaction = "GPA." + (++StoreStandIn.transactions).ToString("0000", CultureInfo.InvariantCulture);
            string data = JsonSerializer.Serialize(new Dictionary<string, object> {
                { "orderId", transaction }, { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseToken", transaction } }, json);
            // No key exists here, so the purchase data carries no signature.
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", data }, { "signature", "" } }, json);
            product.receipt = StoreStandIn.NextReceipt ?? JsonSerializer.Serialize(new Dictionary<string, string> {
                { "Store", "GooglePlay" }, { "TransactionID", transaction }, { "Payload", payload } }, json);
            StoreStandIn.NextReceipt = null;
            StoreStandIn.Results.Add(listener.ProcessPurchase(new PurchaseEventArgs(product)));
        }
    }
}
