// Stand-in for the app store behind Unity IAP: it answers unpaid (every purchase fails) unless a test's own call to CompleteNext pays one.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static readonly Dictionary<string, string> s_PaidNext = new Dictionary<string, string>();
        private readonly IStoreListener _listener;

        private StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            _listener = listener;
            products = new ProductCollection(definitions);
        }

        // For tests only (the game and the example never call it): the next purchase of productId is paid, with this receipt.
        public static void CompleteNext(string productId, string receipt)
        {
            s_PaidNext[productId] = receipt;
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            StandInStore store = new StandInStore(listener, definitions);
            listener.OnInitialized(store, store);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product) { InitiatePurchase(product, null); }

        public void InitiatePurchase(Product product, string payload)
        {
            string receipt;
            if (!s_PaidNext.TryGetValue(product.definition.id, out receipt))
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            s_PaidNext.Remove(product.definition.id);
            product.receipt = receipt;
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(IStoreExtension)this; }

        public void RestoreTransactions(Action<bool> callback) { callback(true); }
    }
}
