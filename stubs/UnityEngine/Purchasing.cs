// Stand-in for Unity IAP (UnityEngine.Purchasing): the configuration builder, UnityPurchasing
// initialisation, the store listener and controller, and products with their receipt. No store
// and no account: initialisation succeeds with the configured products, none of them paid
// (hasReceipt false). A purchase happens only through the host hook UnityPurchasing.HostPurchase,
// which completes it the way a store does (receipt, then ProcessPurchase).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum InitializationFailureReason { NoProductsAvailable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { }

    public interface IPurchasingModule { }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; private set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        private readonly List<Product> list = new List<Product>();

        internal void Add(Product product) { list.Add(product); }

        /// <summary>The product with this store-independent id, or null.</summary>
        public Product WithID(string id)
        {
            foreach (Product p in list)
            {
                if (p.definition.id == id) return p;
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs() { }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private class Controller : IStoreController, IExtensionProvider
        {
            private readonly ProductCollection collection = new ProductCollection();
            public ProductCollection products { get { return collection; } }
        }

        private static IStoreListener listener;
        private static Controller controller;
        /// <summary>Non-consumables bought on this "account", restored at each initialisation.</summary>
        private static readonly Dictionary<string, string> owned = new Dictionary<string, string>();
        private static int transactions;

        /// <summary>
        /// Builds the products of the configuration and answers OnInitialized, or
        /// OnInitializeFailed(NoProductsAvailable) when the configuration has none.
        /// Non-consumables bought before come back with their receipt, as a store restores them.
        /// </summary>
        public static void Initialize(IStoreListener storeListener, ConfigurationBuilder builder)
        {
            if (builder.definitions.Count == 0)
            {
                storeListener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Controller c = new Controller();
            foreach (ProductDefinition d in builder.definitions)
            {
                Product p = new Product(d);
                string receipt;
                if (d.type != ProductType.Consumable && owned.TryGetValue(d.id, out receipt))
                {
                    p.receipt = receipt;
                }
                c.products.Add(p);
            }
            listener = storeListener;
            controller = c;
            storeListener.OnInitialized(c, c);
        }

        /// <summary>
        /// Host hook (not part of Unity IAP): the player pays for a product. The product gets a
        /// receipt and the listener's ProcessPurchase is called. False when the store is not
        /// initialised or the id is unknown.
        /// </summary>
        public static bool HostPurchase(string productId)
        {
            if (controller == null) return false;
            Product p = controller.products.WithID(productId);
            if (p == null) return false;
            transactions++;
            p.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"T" + transactions + "\",\"Payload\":\"\"}";
            if (p.definition.type != ProductType.Consumable) owned[productId] = p.receipt;
            listener.ProcessPurchase(new PurchaseEventArgs());
            return true;
        }

        /// <summary>Called by Host.Reset: no store, nothing bought.</summary>
        internal static void ResetState()
        {
            listener = null;
            controller = null;
            owned.Clear();
            transactions = 0;
        }
    }
}
