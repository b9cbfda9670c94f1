/*
 * Drives one shop tile: the sprite name of this object's Image serves as the item key, and
 * selecting the tile writes that item's name, price and, for rockets, energy into the shared
 * detail texts. It then builds a live preview, either by instantiating the rocket prefab or by
 * revealing the matching pre-placed base pump. The selection is recorded on shopManager, and the
 * buy, equip and watch-ads buttons are switched. itemAvailability true means locked preview plus
 * buy or watch-ads; false means unlocked preview plus equip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class ShopPages : MonoBehaviour
{
    Dictionary<string, GameObject> theSoldItem;

    Button[] theButton;
    Image[] theIcon;

    Image thisObjectImage;


    [SerializeField]
    Text itemName;
    [SerializeField]
    Text itemPrice;
    [SerializeField]
    Text itemEnergy;
    [SerializeField]
    Image itemPriceLogo;
    [SerializeField]
    private ShopManager shopManager;

    [SerializeField]
    private string itemType;

    [SerializeField]
    private GameObject rocketViewParent;
    [SerializeField]
    private GameObject basePumpViewParent;

    /// <summary>
    /// True gives the locked preview animation and the buy or watch-ads button; false gives the
    /// unlocked animation and the equip button. It is copied into shopManager on each selection.
    /// </summary>
    public bool itemAvailability = true;

    [SerializeField]
    private GameObject buyButton;
    [SerializeField]
    private GameObject equipButton;
    [SerializeField]
    private GameObject watchAdsButton;

    [SerializeField]
    GameObject equipFrame;
    [SerializeField]
    GameObject clickFrame;

    void Awake()
    {
        theButton = gameObject.GetComponentsInChildren<Button>();
    }

    //Prototype Preview Function
    public void ShowItemForPreview(string itemName, string itemType)
    {
        

        // Only the first child is removed, where one earlier rocket preview is expected; base pump
        // previews are pre-placed children, so they are hidden rather than destroyed.
        if (rocketViewParent.transform.childCount > 0)
        {
            Destroy(rocketViewParent.transform.GetChild(0).gameObject);
        }
        for (int i = 0; i < basePumpViewParent.transform.childCount; i++)
        {
            basePumpViewParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        // itemType must contain "Rocket" for this path; any other value takes the base pump path.
        if (itemType.Contains("Rocket"))
        {
            // Loads the prefab by item name from Resources/Prefab/Rocket, so the tile's sprite
            // name must equal the prefab name, otherwise Load yields null and Instantiate fails.
            GameObject theItemTemporary = Instantiate(Resources.Load("Prefab/Rocket/" + itemName) as GameObject);
            theItemTemporary.transform.parent = rocketViewParent.transform;
            theItemTemporary.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            // The copy is only a display: its StandartRocket script and collider are switched off,
            // and the RocketAnimationShop added below animates it.
            theItemTemporary.GetComponent<StandartRocket>().enabled = false;
            theItemTemporary.GetComponent<BoxCollider2D>().enabled = false;

            theItemTemporary.GetComponentInChildren<UnityArmatureComponent>().sortingOrder = 8;

            if (itemAvailability)
            {
                theItemTemporary.AddComponent<RocketAnimationShop>().LockedShopModeFly();
            }
            else
            {
                theItemTemporary.AddComponent<RocketAnimationShop>().UnlockedShopModeFly();
            }
        } else
        {
            // Each base pump child is expected to hold an armature on child 0 and one beneath
            // child 1; order 9 draws child 1 above child 0 at 8.
            for (int i = 0; i < basePumpViewParent.transform.childCount; i++)
            {
                basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<UnityArmatureComponent>().sortingOrder = 8;
                basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.GetComponentInChildren<UnityArmatureComponent>().sortingOrder = 9;

                // Matching uses Contains, so a name that is part of another child's name activates
                // that child too, e.g. "Base1" also matches "Base10".
                if (basePumpViewParent.transform.GetChild(i).name.Contains(itemName))
                {
                    basePumpViewParent.transform.GetChild(i).gameObject.SetActive(true);

                    if (itemAvailability)
                    {
                        // Locked items play "lock" on the frame armature and "Pump_lock" on the
                        // pump; the Debug.Log lines only print the pump armature and its object
                        // name.
                        basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<UnityArmatureComponent>().animation.Play("lock");
                        Debug.Log(basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.GetComponentInChildren<UnityArmatureComponent>());
                        basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.GetComponentInChildren<UnityArmatureComponent>().animation.Play("Pump_lock");
                        Debug.Log(basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.name);
                    }
                    else
                    {
                        basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.GetComponent<UnityArmatureComponent>().animation.Play("Air1");
                        basePumpViewParent.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.GetComponentInChildren<UnityArmatureComponent>().animation.Play("Pump");
                    }
                }
                else
                {
                    basePumpViewParent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    //Update The Text and Data On The Prototype Preview
    public void UpdateRocketPreviewElement()
    {
        // The sprite name is the key for every lookup below, so it must match the keys of
        // shopManager.theRockets.
        thisObjectImage = GetComponent<Image>();

        itemName.text = thisObjectImage.sprite.name;
        itemEnergy.text =  shopManager.theRockets[thisObjectImage.sprite.name].gameObject.GetComponent<StandartRocket>().getMaxEnergy.ToString();
        itemPrice.text = shopManager.theRockets[thisObjectImage.sprite.name].gameObject.GetComponent<StandartRocket>().getPrice.ToString();
        ShowItemForPreview(thisObjectImage.sprite.name, itemType);
        shopManager.ChangePriceLogo(thisObjectImage.sprite.name, itemType);

        // The selection is written to shopManager (name, type, this component, this object,
        // availability) before HighlightChoosenItem and ChangeCoinAdsCurrencyInfo run.
        shopManager.wannaBuyItemName = thisObjectImage.sprite.name;
        shopManager.wannaBuyItemType = "Rocket";

        shopManager.shopPages = gameObject.GetComponent<ShopPages>();
        shopManager.wannaBuyItem = gameObject;
        shopManager.itemAvailability = itemAvailability;

        BuyEquipWatchAdsButtonManager();
        shopManager.HighlightChoosenItem();

        shopManager.ChangeCoinAdsCurrencyInfo(thisObjectImage.sprite.name, itemType);
    }

    /// <summary>
    /// Base counterpart of the rocket method: no energy text, price from StandartBase in
    /// shopManager.theBases, type recorded as "Base", and only buy or equip can show.
    /// </summary>
    public void UpdateBasePumpPreviewElement()
    {
        thisObjectImage = GetComponent<Image>();

        itemName.text = thisObjectImage.sprite.name;
        itemPrice.text = shopManager.theBases[thisObjectImage.sprite.name].gameObject.GetComponent<StandartBase>().getPrice.ToString();
        ShowItemForPreview(thisObjectImage.sprite.name, itemType);
        shopManager.ChangePriceLogo(thisObjectImage.sprite.name, itemType);

        shopManager.wannaBuyItemName = thisObjectImage.sprite.name;
        shopManager.wannaBuyItemType = "Base";

        shopManager.shopPages = gameObject.GetComponent<ShopPages>();
        shopManager.wannaBuyItem = gameObject;
        shopManager.itemAvailability = itemAvailability;

        BuyEquipButtonManager();
        shopManager.HighlightChoosenItem();

        shopManager.ChangeCoinAdsCurrencyInfo(thisObjectImage.sprite.name, itemType);
    }

    /// <summary>
    /// Rocket-only: it reads thisObjectImage to look the tile up in shopManager.theRockets, so
    /// UpdateRocketPreviewElement must have set that field first.
    /// </summary>
    public void BuyEquipWatchAdsButtonManager()
    {
        if (!itemAvailability)
        {
            equipButton.SetActive(true);
            buyButton.SetActive(false);
            watchAdsButton.SetActive(false);
        } else {
            equipButton.SetActive(false);

            // For ad-priced rockets the price is a count of ads: with price 3 and totalWatchAds 2
            // the watch-ads button shows; at 3 or more watched, buy shows.
            if (shopManager.theRockets[thisObjectImage.sprite.name].gameObject.GetComponent<StandartRocket>().getType == PriceType.ADS)
            {
                if(shopManager.theRockets[thisObjectImage.sprite.name].gameObject.GetComponent<StandartRocket>().getPrice > CloudSaveLoadController.theCSLCont.theData.totalWatchAds)
                {
                    buyButton.SetActive(false);
                    watchAdsButton.SetActive(true);
                } else
                {
                    buyButton.SetActive(true);
                    watchAdsButton.SetActive(false);
                }
            } else
            {
                buyButton.SetActive(true);
                watchAdsButton.SetActive(false);
            }
        }
    }

    public void BuyEquipButtonManager()
    {
        if (!itemAvailability)
        {
            equipButton.SetActive(true);
            buyButton.SetActive(false);
            watchAdsButton.SetActive(false);
        }
        else
        {
            equipButton.SetActive(false);
            buyButton.SetActive(true);
            watchAdsButton.SetActive(false);
        }
    }

}
