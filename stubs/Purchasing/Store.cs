// Stand-in for the app store behind Unity IAP: it answers every purchase unpaid unless a test calls PayNextPurchase.
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace StandIn
{
    public class Store : IStoreController, IExtensionProvider
    {
        private static bool payNext;

        static Store()
        {
            Engine.Resetting += () => payNext = false;
        }

        // Test hook: the next purchase is paid; every later one is unpaid again.
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        private IStoreListener listener;
        private Dictionary<string, Product> products = new Dictionary<string, Product>();

        public Store(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            foreach (ProductDefinition definition in builder.products)
                products[definition.id] = new Product(definition);
        }

        public void InitiatePurchase(string productId)
        {
            Product product = products[productId];
            if (payNext)
            {
                payNext = false;
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            else
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
