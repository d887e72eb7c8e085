// Stand-in for Unity IAP (billing is not rebuilt). It answers unpaid: Initialize answers
// OnInitialized on the next frame with the products the builder named, available, at the prices the
// store was given (empty where none), with no receipt; InitiatePurchase ends in OnPurchaseFailed.
// Only a test's own call to Store.Approve makes a product's purchase go through ProcessPurchase
// (and gives an approved non-consumable its receipt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new Product(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
        public bool hasReceipt;

        public Product(string id, ProductType type)
        {
            definition = new ProductDefinition() { id = id, type = type };
            metadata = new ProductMetadata() { localizedPriceString = Store.PriceOf(id) };
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> All;

        internal ProductCollection(List<Product> all)
        {
            All = all;
        }

        public Product WithID(string id)
        {
            return All.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new Store.Controller(listener, builder.Products);
            Debug.Log(string.Format("[Store] initializing {0} products", builder.Products.Count));
            Host.Later(() => listener.OnInitialized(controller, controller));
        }
    }

    /// <summary>
    /// The store stand-in's own surface: its price catalogue and, for tests only, approval of a
    /// product's purchase. Nothing else approves a purchase.
    /// </summary>
    public static class Store
    {
        static readonly Dictionary<string, string> _prices = new Dictionary<string, string>();
        static readonly HashSet<string> _approved = new HashSet<string>();

        public static void SetPrice(string productId, string price)
        {
            _prices[productId] = price;
        }

        /// <summary>
        /// For a test: the store takes payment for this product.
        /// </summary>
        public static void Approve(string productId)
        {
            _approved.Add(productId);
        }

        internal static string PriceOf(string productId)
        {
            return _prices.TryGetValue(productId, out string price) ? price : string.Empty;
        }

        internal static void Reset()
        {
            _prices.Clear();
            _approved.Clear();
        }

        internal class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener _listener;

            public ProductCollection products { get; private set; }

            public Controller(IStoreListener listener, List<Product> all)
            {
                _listener = listener;
                foreach (Product p in all) p.hasReceipt = p.definition.type == ProductType.NonConsumable && _approved.Contains(p.definition.id);
                products = new ProductCollection(all);
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (!_approved.Contains(productId))
                {
                    Debug.Log("[Store] purchase of " + productId + " refused: not paid");
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                Debug.Log("[Store] purchase of " + productId + " paid");
                if (product.definition.type == ProductType.NonConsumable) product.hasReceipt = true;
                Debug.Log("[Store] ProcessPurchase " + productId + ": " + _listener.ProcessPurchase(new PurchaseEventArgs(product)));
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// InAppPurchase imports this namespace; the game calls nothing in it.
    /// </summary>
    public static class ReceiptValidation
    {
    }
}
