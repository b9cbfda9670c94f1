// Stand-in for Unity IAP's PurchaseEventArgs (the store, UnityEngine.Purchasing): the product of a
// paid purchase.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }
}
