// Stand-in for Unity IAP's IStoreController (the store, UnityEngine.Purchasing): starts purchases.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }
}
