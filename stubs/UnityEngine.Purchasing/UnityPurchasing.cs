// Stand-in for Unity IAP's UnityPurchasing (the store, UnityEngine.Purchasing). The store starts
// at once and declines every purchase, unpaid (PaymentDeclined). Only a test may make it pay, by
// setting approvePurchasesForTest; EngineHost.TearDown calls ResetForTest.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// When true, a purchase is paid and ProcessPurchase is called; set only by tests.
        /// </summary>
        public static bool approvePurchasesForTest;

        public static void ResetForTest()
        {
            approvePurchasesForTest = false;
        }

        /// <summary>
        /// Calls OnInitialized at once with a controller for the builder's products.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
        }

        private sealed class StoreController : IStoreController
        {
            private readonly IStoreListener listener;
            private readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

            public StoreController(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                foreach (ProductDefinition definition in definitions)
                {
                    products[definition.id] = new Product(definition);
                }
            }

            /// <summary>
            /// Answers at once: declined, or paid when a test allows it; an unknown id is unavailable.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Product product;
                if (!products.TryGetValue(productId, out product))
                {
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
                }
                else if (approvePurchasesForTest)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }

        private sealed class ExtensionProvider : IExtensionProvider
        {
        }
    }
}
