/*
 * Registers five non-consumable rocket products with the store on Start and keeps the controller
 * the store returns, so the shop's buttons can start purchases. Each BuyCashRocketN passes its
 * product id to BuyProduct, which starts a purchase only once OnInitialized has stored that
 * controller. The store then answers through ProcessPurchase for a paid purchase or
 * OnPurchaseFailed otherwise. A paid purchase adds the name of the rocket the shop is showing to
 * the cloud save data, saves it and refreshes the shop preview.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Sells the five real-money rockets through the store. A paid purchase unlocks the rocket the
    /// shop is showing; a declined one changes nothing.
    /// </summary>
    public class UnityIAP : MonoBehaviour, IStoreListener
    {
        public ShopManager shopManager;

        /// <summary>
        /// Null until OnInitialized runs, and it stays null if start-up fails, so every buy then
        /// only logs.
        /// </summary>
        private IStoreController theStoreController;

        // One product per real-money rocket, in the order of ShopManager's prices
        // (4000, 9000, 20000, 38000, 60000).
        public const string cashRocket1 = "cash_rocket_1";
        public const string cashRocket2 = "cash_rocket_2";
        public const string cashRocket3 = "cash_rocket_3";
        public const string cashRocket4 = "cash_rocket_4";
        public const string cashRocket5 = "cash_rocket_5";

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(cashRocket1, ProductType.NonConsumable);
            builder.AddProduct(cashRocket2, ProductType.NonConsumable);
            builder.AddProduct(cashRocket3, ProductType.NonConsumable);
            builder.AddProduct(cashRocket4, ProductType.NonConsumable);
            builder.AddProduct(cashRocket5, ProductType.NonConsumable);
            // With the UnityPurchasing shown here, OnInitialized is called inside this call, so
            // the controller is set before Start returns.
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyCashRocket1()
        {
            BuyProduct(cashRocket1);
        }

        public void BuyCashRocket2()
        {
            BuyProduct(cashRocket2);
        }

        public void BuyCashRocket3()
        {
            BuyProduct(cashRocket3);
        }

        public void BuyCashRocket4()
        {
            BuyProduct(cashRocket4);
        }

        public void BuyCashRocket5()
        {
            BuyProduct(cashRocket5);
        }

        void BuyProduct(string productId)
        {
            if (theStoreController != null)
            {
                theStoreController.InitiatePurchase(productId);
            }
            else
            {
                Debug.Log("Store not ready, cannot buy " + productId);
            }
        }

        #region IStoreListener implementation

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            theStoreController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Store failed to start: " + error);
        }

        /// <summary>
        /// Paid: the shop's shown rocket is unlocked, counted for the achievement and saved.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Purchase paid: " + e.purchasedProduct.definition.id);
            // The name comes from the shop's current selection, not from e.purchasedProduct, whose
            // id is only logged.
            CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket.Add(shopManager.wannaBuyItemName);
            AchievementData.achievementDataCont.CheckAchTotalUnlockedRocket();
            CloudSaveLoadController.theCSLCont.SaveData();
            shopManager.UpdateCashRocketPreview();
            // Complete tells the store the purchase is fully handled and not to be delivered
            // again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A declined payment or an unknown product id ends here, with nothing unlocked or
            // saved.
            Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
        }

        #endregion
    }
}
