// Stand-in for the Unity IAP product types: Product, ProductDefinition, ProductCollection, PurchaseEventArgs and the enums the game names (UnityEngine.Purchasing).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Enums keep one member each, or none; storeSpecificId copies the ID, and availableToPurchase
    /// is always true, where Unity IAP takes it from the store's answer.
    /// </summary>
    public enum ProductType { Consumable = 0 }

    public enum PurchaseProcessingResult { Complete = 0 }

    public enum PurchaseFailureReason { PaymentDeclined = 5 }

    public enum InitializationFailureReason { }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> _products = new List<Product>();

        internal ProductCollection(List<ProductDefinition> definitions)
        {
            foreach (ProductDefinition d in definitions) _products.Add(new Product(d));
        }

        public Product WithID(string id) { return _products.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }
}
