// Stand-in for Unity IAP's IExtensionProvider (the store, UnityEngine.Purchasing): the per-store
// extras, none of which the game uses.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
