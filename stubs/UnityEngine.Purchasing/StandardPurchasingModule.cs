// Stand-in for Unity IAP's purchasing modules (the store, UnityEngine.Purchasing): the standard
// module picks the device's store; here there is only the stand-in store.
namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule theInstance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return theInstance;
        }
    }
}
