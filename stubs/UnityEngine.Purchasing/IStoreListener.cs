// Stand-in for Unity IAP's IStoreListener (the store, UnityEngine.Purchasing): the game's side of
// the store, told when the store is ready and how each purchase ends.
namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }
}
