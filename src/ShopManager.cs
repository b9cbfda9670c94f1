/*
 * Builds a paged, horizontally snapping shop for rockets and base pumps, and handles buying,
 * equipping and highlighting their items. Start pulls item prefabs and logo dictionaries from a
 * ResourcesToPrefabManager and orders the rocket and base arrays. It then clones one page template
 * per page and fills each slot with a locked or unlocked logo, so the array order decides the slot
 * order. Drag-end handlers pick a target page and set snap, and Update eases the shared scrollbar
 * toward that target each frame. Purchase and equip calls act on wannaBuyItemName,
 * wannaBuyItemType, wannaBuyItem and shopPages, which must be set beforehand, and they read and
 * write the player's saved data through CloudSaveLoadController.theCSLCont.
 */
using System.Collections.Generic;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// One scrollbar serves both tabs: both drop handlers write the same targetScrollBarValue, and
    /// Update eases this bar toward it.
    /// </summary>
    public Scrollbar theBar;
    public ScrollRect theRocketRect, theBasePumpRect;
    public GameObject AnchorOfUniverse;
    public RectTransform theShopAnchor;
    public GameObject theShopObject;
    public RectTransform rocketItemParentObj, rocketItemObj,
        baseItemParentObj, baseItemObj;
    /// <summary>
    /// Page transforms in left-to-right order. A page's index in this list times the per-page bar
    /// step gives the scrollbar value for that page.
    /// </summary>
    public List<Transform> theRocketGridList = new List<Transform>();
    public List<Transform> basePumpGridList = new List<Transform>();
    public float snapSpeed, moveSensitivity;
    /// <summary>
    /// Slots per page, used to compute the page counts. It must be nonzero, since the counts use
    /// integer division by it.
    /// </summary>
    public int iconPerPage;

    /// <summary>
    /// Keyed by item name. BuyItemFunction and the price helpers look up wannaBuyItemName here, so
    /// an unknown name throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, GameObject> theRockets, theBases, thePumps;
    /// <summary>
    /// Logos for unlocked items, keyed by the sprite name of the locked logo; CheckingBoughtItem
    /// swaps a slot to these.
    /// </summary>
    Dictionary<string, Sprite> theRocketLogos;
    Dictionary<string, Sprite> theBasePumpLogos;

    /// <summary>
    /// Logos every slot gets first. Their count is taken as the number of items when trimming spare
    /// slots and when limiting the equipped-frame scan.
    /// </summary>
    public Dictionary<string, Sprite> lockedRocketLogos;
    public Dictionary<string, Sprite> lockedBasePumpLogos;

    /// <summary>
    /// Reordered in place by SortRocketForDisplay. LoadSpriteShopData reads it by slot index to
    /// choose each slot's logo.
    /// </summary>
    public GameObject[] allRocketObj;
    GameObject[] allSortedRocketObj;

    /// <summary>
    /// Sorted in place by price during Start, so base pump slots appear cheapest first.
    /// </summary>
    public GameObject[] allBaseObj;
    GameObject[] allSortedBaseObj;

    private List<GameObject> sortedRocketByPrice = new List<GameObject>();
    /// <summary>
    /// Rockets bucketed by PriceType, each list sorted by ascending price; the coin, ads and RP
    /// lists feed the display order.
    /// </summary>
    [HideInInspector]
    public List<GameObject> sortedAchRocket;
    [HideInInspector]
    public List<GameObject> sortedRpRocket;
    [HideInInspector]
    public List<GameObject> sortedCoinRocket;
    [HideInInspector]
    public List<GameObject> sortedDiamondRocket;
    [HideInInspector]
    public List<GameObject> sortedAdsRocket;

    /// <summary>
    /// Per-difficulty rocket counts. SortRocketForDisplay adds to them and nothing in this class
    /// resets them.
    /// </summary>
    private int veryEasyRocket, easyRocket, mediumRocket, hardRocket, veryHardRocket;

    /// <summary>
    /// The page each list currently rests on. Drop handlers measure the drag distance from it and
    /// never pick it again as the new target.
    /// </summary>
    Transform currFocusRocket;
    Transform currFocusBasePump;

    /// <summary>
    /// Scrollbar step between neighbouring pages, 1 / (pages - 1). For example, 3 pages give 0.5,
    /// so the pages sit at 0, 0.5 and 1.
    /// </summary>
    float theScrollPerPointBarValueRocket;
    float theScrollPerPointBarValueBasePump;

    float targetScrollBarValue;

    /// <summary>
    /// True while Update should keep easing the bar; it is cleared once the bar equals the target.
    /// </summary>
    bool snap;
    bool Bought;

    /// <summary>
    /// Name and type of the item last picked. The type is tested with Contains("Rocket"), and any
    /// other string is treated as a base pump.
    /// </summary>
    public string wannaBuyItemName;
    public string wannaBuyItemType;

    /// <summary>
    /// ShopPages of the picked item; BuyItemFunction and UpdateCashRocketPreview mark it
    /// unavailable and ask it for a preview.
    /// </summary>
    [HideInInspector]
    public ShopPages shopPages;

    /// <summary>
    /// Taken from the first slot of the first page in LoadSpriteShopData. The tab buttons refresh
    /// their preview through these, so they are null until Start has run.
    /// </summary>
    public ShopPages defaultRocketShopPages, defaultBasePumpShopPages;
    [HideInInspector]
    public GameObject wannaBuyItem;

    /// <summary>
    /// Read by CheckingItemAvailability to choose between the purchase confirmation and the
    /// already-sold message; nothing in this class assigns it.
    /// </summary>
    public bool itemAvailability;

    public GameObject yesNoPopUp, okPopUp, listRocket, listBasePump,
        rocketBG, baseBG;

    /// <summary>
    /// The frame lit on the equipped slot of each list. EquipedItem hides the old one before
    /// lighting the new one, so CheckingEquippedItem must have set it first.
    /// </summary>
    GameObject equippedRocketFrame;
    GameObject equippedBaseFrame;
    /// <summary>
    /// Highlight frames of the last clicked slot per tab; they stay null until the first highlight,
    /// which HighlightChoosenItem checks for.
    /// </summary>
    GameObject highlightRocketFrame;
    GameObject highlightBaseFrame;

    [SerializeField]
    GameObject rocketItemParent, basePumpItemParent,
        rocketItemParentPreview, basePumpItemParentPreview,
        unityIAP;        /// <summary>
                         /// Shop Bar untuk menampilkan koin dan ads
                         /// </summary>

    [SerializeField]
    Image priceLogo;
    [SerializeField]
    Sprite coinLogo, adsLogo, rpLogo;

    [SerializeField]
    GameObject pricePreview;
    [SerializeField]
    GameObject energyPreview;

    [SerializeField]
    Text totalCoinAdsDisplay, descCoinAdsDisplay;
    [SerializeField]
    Image adsCoinImg;
    [SerializeField]
    Sprite coinSprite, adsSprite;

    [SerializeField]
    Image rocketBtnImg, basePumpBtnImg;
    [SerializeField]
    Sprite activeBtnImg, nonActiveBtnImg;

    public GoogleAdmobScript adMob;

    /// <summary>
    /// first stays true until the shop is opened once; firstTrigger then asks the next Update to
    /// reset the bar to 0 a single time.
    /// </summary>
    bool first;
    bool firstTrigger;

    /// <summary>
    /// Page counts rounded up. For example, 14 items at 6 per page give 14 / 6 = 2, plus one for
    /// the remainder, so 3.
    /// </summary>
    public float totalPagesRocket;
    public float totalPagesBasePump;
    public GameObject ResourceToPrefab;

    /// <summary>
    /// Width of one page, taken from the rect of AnchorOfUniverse; pages are laid side by side at
    /// multiples of it.
    /// </summary>
    private float theWitdth;

    // Use this for initialization
    void Start()
    {
        // These two calls fill the prefab dictionaries, the logo dictionaries and the rocket and
        // base arrays through out parameters, replacing any earlier values.
        ResourceToPrefab.GetComponent<ResourcesToPrefabManager>().TakeAllDataforDisplay(out theRockets, out theBases, out thePumps);
        ResourceToPrefab.GetComponent<ResourcesToPrefabManager>().TakeAllShopDataForDisplay(out theRocketLogos, out theBasePumpLogos, out lockedRocketLogos, out lockedBasePumpLogos, out allRocketObj, out allBaseObj);

        setTheObjectPosition();

        // Integer division first, then one more page if a partial page remains.
        totalPagesRocket = theRockets.Count / iconPerPage;
        if (theRockets.Count % iconPerPage > 0)
            totalPagesRocket++;

        totalPagesBasePump = theBases.Count / iconPerPage;
        if (theBases.Count % iconPerPage > 0)
            totalPagesBasePump++;

        snap = false;
        first = true;
        firstTrigger = false;

        // Order matters. The buckets must be filled and price-sorted before the display pass reads
        // them, and both array orders must be final before CreateTheItem reads them to assign
        // logos.
        SortRocketByPriceType(allRocketObj);
        // The inner call counts rockets per difficulty; the outer call rewrites allRocketObj slot
        // by slot from the coin, ads and RP buckets.
        SortRocketForDisplay(SortRocketForDisplay(allRocketObj), sortedCoinRocket, sortedAdsRocket, sortedRpRocket);

        // Sorts allBaseObj itself, so base pump slots follow price alone, with no difficulty
        // grouping.
        SortBasePumpByPrice(allBaseObj);

        // Each call builds its list's pages, fills the logos and marks the equipped slot.
        CreateTheItem(rocketItemParentObj, rocketItemObj, totalPagesRocket, theRocketGridList);
        CreateTheItem(baseItemParentObj, baseItemObj, totalPagesBasePump, basePumpGridList);
    }

    /// <summary>
    /// Moves theShopObject's x and y to the world point of the shop anchor's lower-left viewport
    /// anchor, keeping its own z.
    /// </summary>
    private void setTheObjectPosition()
    {
        Vector3 leftBottomPos = Camera.main.ViewportToWorldPoint(new Vector3(theShopAnchor.anchorMin.x, theShopAnchor.anchorMin.y, 0));
        theShopObject.transform.position = new Vector3(leftBottomPos.x, leftBottomPos.y, theShopObject.transform.position.z);
    }

    /// <summary>
    /// Runs every frame: applies the one-time bar reset after the first shop opening, then
    /// continues any pending snap.
    /// </summary>
    void Update()
    {
        if (firstTrigger)
        {
            theBar.value = 0;
            firstTrigger = false;
        }

        if (snap == true)
        {
            // This equality test ends snapping. SnapBro assigns the exact target once it is close,
            // which makes the values equal.
            if (theBar.value != targetScrollBarValue)
            {
                SnapBro();
            }
            else
            {
                snap = false;
            }
        }
    }


    /// <summary>
    /// Clones the page template once per page, lays the clones out left to right, fills their
    /// slots, and sets the content parent's width from the page count. The parent's name decides
    /// which list's fields are set: a name containing "Rocket" means the rocket list, and anything
    /// else means the base pump list.
    /// </summary>
    private void CreateTheItem(RectTransform theItemParent, RectTransform TheItem, float totalPages, List<Transform> theGridList)
    {
        // totalPages is a float, so this is float division; 3 pages give 1 / 2 = 0.5 per page.
        if (theItemParent.name.Contains("Rocket"))
            theScrollPerPointBarValueRocket = ((1 / (totalPages - 1))); //To know just how many Scroll Point to achieve Every Level
        else
            theScrollPerPointBarValueBasePump = ((1 / (totalPages - 1)));


        RectTransform tempGridObj;
        theWitdth = AnchorOfUniverse.GetComponent<RectTransform>().rect.size.x;

        for (int i = 0; i < totalPages; i++)
        {
            tempGridObj = Instantiate(TheItem.gameObject).GetComponent<RectTransform>();
            tempGridObj.transform.SetParent(theItemParent.transform);
            // Anchors are pinned to the parent's left edge and stretched vertically, so the
            // offsets below are x positions measured from that edge.
            tempGridObj.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
            tempGridObj.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            tempGridObj.localScale = new Vector3(1, 1, 1);

            // Page i spans i * width to (i + 1) * width; with a width of 800, the third page runs
            // from 1600 to 2400.
            tempGridObj.offsetMax = new Vector2((i + 1) * theWitdth, 0);
            tempGridObj.offsetMin = new Vector2((i) * theWitdth, 0);
            
            theGridList.Add(tempGridObj.transform);
        }

        // Hides the template so only the clones show.
        TheItem.gameObject.SetActive(false); //setTheOriginalGridChild to be notActive

        /**Checking first Element in start**/
        if (theItemParent.name.Contains("Rocket"))
        {
            // Focus starts on the first page, which matches a bar value of 0.
            currFocusRocket = theGridList[0];
            LoadSpriteShopData(theGridList, lockedRocketLogos, "Rocket");
            CheckingEquippedItem(theGridList, lockedRocketLogos.Count, "Rocket");
        }
        else
        {
            currFocusBasePump = theGridList[0];
            LoadSpriteShopData(theGridList, lockedBasePumpLogos, "Base");
            CheckingEquippedItem(theGridList, lockedBasePumpLogos.Count, "Base");
        }

        // The content width is one page short of the total; 3 pages of 800 give 1600.
        theItemParent.GetComponent<RectTransform>().sizeDelta = new Vector2(theWitdth * (totalPages - 1), theItemParent.GetComponent<RectTransform>().sizeDelta.y);
        // Rebuilds the canvas layout immediately instead of waiting for the end of the frame.
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Walks every slot of every page in order and gives slot n the locked logo of entry n of
    /// allRocketObj or allBaseObj, then upgrades it to the full logo if it is unlocked. Once every
    /// item has a slot, the leftover slots on that page are destroyed. Finally it keeps the first
    /// slot's ShopPages as the tab's default preview.
    /// </summary>
    private void LoadSpriteShopData(List<Transform> listShop, Dictionary<string, Sprite> spriteLogos, string rocketOrBase)
    {
        // Counts slots filled across all pages, so it indexes the item array globally rather than
        // per page.
        int theCounter = 0;

        for (int i = 0; i < listShop.Count; i++)
        {
            for (int j = 0; j < listShop[i].childCount; j++)
            {
                /**
                 * Preferences:
                 * DO NOT UPDATE TO NEW VERSION IF THERE IS SIGNED LINE
                 */
                if (rocketOrBase.Contains("Rocket"))
                {
                    listShop[i].GetChild(j).GetComponentInChildren<Image>().sprite = spriteLogos[allRocketObj[theCounter].gameObject.name]; //Just to Change the Default Sprite
                    CheckingBoughtItem(listShop[i].GetChild(j).gameObject, CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket, "Rocket");
                    theCounter++;

                    // Trim step: x becomes the next multiple of 6 at or above the item count,
                    // minus the count, which is the number of empty slots after this one. With 14
                    // items, x runs 6, 12, 18, so 18 - 14 = 4 slots after the fourteenth are
                    // destroyed. With an exact multiple, x is 0 and nothing is removed.
                    if (theCounter == spriteLogos.Count)
                    {
                        int x = 0;

                        while (x < spriteLogos.Count)
                        {
                            x += 6;
                        }
                        x = x - spriteLogos.Count;

                        for (int z = 1; z <= x; z++)
                        {
                            // Destroy takes effect at the end of the frame, so childCount and the
                            // indexes stay unchanged during this loop, and CheckingEquippedItem
                            // still sees these slots.
                            Destroy(listShop[i].GetChild(j + z).gameObject);
                        }
                        // Leaves only the slot loop of this page.
                        break;
                    }
                }
                else
                {
                    listShop[i].GetChild(j).GetComponentInChildren<Image>().sprite = spriteLogos[allBaseObj[theCounter].gameObject.name]; //Just to Change the Default Sprite
                    CheckingBoughtItem(listShop[i].GetChild(j).gameObject, CloudSaveLoadController.theCSLCont.theData.theUnlockedBasePump, "Base");
                    theCounter++;

                    // Same trimming as the rocket branch, with the same step of 6.
                    if (theCounter == spriteLogos.Count)
                    {
                        int x = 0;

                        while (x < spriteLogos.Count)
                        {
                            x += 6;
                        }
                        x = x - spriteLogos.Count;

                        for (int z = 1; z <= x; z++)
                        {
                            Destroy(listShop[i].GetChild(j + z).gameObject);
                        }
                        break;
                    }
                }
            }
        }

        if (rocketOrBase.Contains("Rocket"))
        {
            // The first slot's ShopPages becomes the preview the rocket tab button refreshes.
            defaultRocketShopPages = listShop[0].GetChild(0).GetComponentInChildren<ShopPages>();
        }
        else
        {
            defaultBasePumpShopPages = listShop[0].GetChild(0).GetComponentInChildren<ShopPages>();
        }
    }

    /// <summary>
    /// Marks one slot as owned when the name of its current sprite appears in itemData. Its
    /// ShopPages gets itemAvailability false, and the image switches to the full logo with the same
    /// key. Slot sprite names must therefore match the saved item names and the full-logo keys; a
    /// missing key throws KeyNotFoundException. With no match, the slot is left unchanged.
    /// </summary>
    private void CheckingBoughtItem(GameObject item, List<string> itemData, string itemType)
    {
        // On the first fill this is the locked logo's name, since the swap happens below.
        string spriteName = item.GetComponentInChildren<Image>().sprite.name;

        for (int i = 0; i < itemData.Count; i++)
        {
            if (itemData[i] == spriteName)
            {

                item.GetComponentInChildren<ShopPages>().itemAvailability = false;
                if (itemType.Contains("Rocket"))
                {
                    item.GetComponentInChildren<Image>().sprite = theRocketLogos[spriteName]; //mengganti item yang sudah dibeli menjadi full foto/warna
                }

                else
                {
                    item.GetComponentInChildren<Image>().sprite = theBasePumpLogos[spriteName]; //mengganti item yang sudah dibeli menjadi full foto/warna
                }
                break;
            }
        }
    }
    /// <summary>
    /// Lights the equipped frame (the first child of the slot's first child) on the slot whose
    /// sprite name equals the saved choice, hides it on every other slot, and remembers the lit
    /// frame for EquipedItem. theCounter stops the scan after totalItem slots, so the slots queued
    /// for destruction are left alone. If no slot matches, the remembered frame stays unset.
    /// </summary>
    private void CheckingEquippedItem(List<Transform> listShop, int totalItem, string itemType)
    {
        int theCounter = 0;

        for (int i = 0; i < listShop.Count; i++)
        {
            // With no saved choice of this type, the first slot is shown as equipped and the loop ends.
            if ((itemType.Contains("Rocket") ? CloudSaveLoadController.theCSLCont.theData.choosenRocket : CloudSaveLoadController.theCSLCont.theData.choosenBasePump) != null)
            {
                for (int j = 0; j < listShop[i].childCount; j++)
                {
                    if (itemType.Contains("Rocket"))
                    {
                        //Listening to Choosen Rocket Stored in the CloudSaveLoadController if it is not null
                        if (listShop[i].GetChild(j).GetComponentInChildren<Image>().sprite.name == CloudSaveLoadController.theCSLCont.theData.choosenRocket)
                        {
                            listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                            equippedRocketFrame = listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject;
                        }
                        else
                        {
                            listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (listShop[i].GetChild(j).GetComponentInChildren<Image>().sprite.name == CloudSaveLoadController.theCSLCont.theData.choosenBasePump)
                        {
                            listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                            equippedBaseFrame = listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject;
                        }
                        else
                        {
                            listShop[i].GetChild(j).gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                        }
                    }
                    theCounter++;
                    // Counted across pages like LoadSpriteShopData's counter; reaching the item
                    // count ends the current page's slot loop.
                    if (theCounter == totalItem)
                    {
                        break;
                    }
                }
            }
            else
            {
                //Give the Default Display for first Item if there is nothing in Storage
                listShop[0].GetChild(0).gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                
                if (itemType.Contains("Rocket"))
                {
                    equippedRocketFrame = listShop[0].GetChild(0).gameObject.transform.GetChild(0).GetChild(0).gameObject;
                }
                else
                {
                    equippedBaseFrame = listShop[0].GetChild(0).gameObject.transform.GetChild(0).GetChild(0).gameObject;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Called when a rocket drag ends. If the drag moved past moveSensitivity and there is another
    /// page, the nearest page other than the current one becomes the target. If not, the old
    /// target stays, so the bar snaps back.
    /// </summary>
    public void DropTheMouseRocket()
    {
        float temp = float.PositiveInfinity;
        Transform tempGrid = null;

        // Positions are compared in world x, between the ScrollRect's transform and each page
        // transform.
        if (Mathf.Abs(theRocketRect.transform.position.x - currFocusRocket.position.x) > moveSensitivity && theRocketGridList.Count > 1)
        {
            foreach (Transform item in theRocketGridList)
            {
                if (currFocusRocket != item)
                {
                    if (Mathf.Abs(theRocketRect.transform.position.x - item.position.x) < temp)
                    {
                        temp = Mathf.Abs(theRocketRect.transform.position.x - item.position.x);
                        tempGrid = item;
                    }
                }
            }
            currFocusRocket = tempGrid;
            // With 3 pages and the chosen page at index 2, the target is 2 * 0.5 = 1.
            targetScrollBarValue = theRocketGridList.IndexOf(tempGrid) * theScrollPerPointBarValueRocket;
        }
        snap = true;
    }

    /// <summary>
    /// Base pump counterpart of DropTheMouseRocket. It uses basePumpGridList with its own focus and
    /// step, but writes the same shared target that Update applies to the one scrollbar.
    /// </summary>
    public void DropTheMouseBasePump()
    {
        float temp = float.PositiveInfinity;
        Transform tempGrid = null;

        if (Mathf.Abs(theBasePumpRect.transform.position.x - currFocusBasePump.position.x) > moveSensitivity && basePumpGridList.Count > 1)
        {
            foreach (Transform item in basePumpGridList)
            {
                if (currFocusBasePump != item)
                {
                    if (Mathf.Abs(theBasePumpRect.transform.position.x - item.position.x) < temp)
                    {
                        temp = Mathf.Abs(theBasePumpRect.transform.position.x - item.position.x);
                        tempGrid = item;
                    }
                }
            }
            currFocusBasePump = tempGrid;
            targetScrollBarValue = basePumpGridList.IndexOf(tempGrid) * theScrollPerPointBarValueBasePump;
        }
        snap = true;
    }

    /// <summary>
    /// Each frame, moves the bar by deltaTime * snapSpeed of the remaining gap, then assigns the
    /// exact target once within 0.005. Example: value 0.2, target 0.5, deltaTime 0.016 and
    /// snapSpeed 10 give t = 0.16 and a new value of 0.248. Mathf.Lerp clamps t, so a product above
    /// 1 jumps straight to the target.
    /// </summary>
    void SnapBro()
    {
        if (Mathf.Abs(theBar.value - targetScrollBarValue) > 0.005f)
        {
            theBar.value = Mathf.Lerp(theBar.value, targetScrollBarValue, Time.deltaTime * snapSpeed);
        }

        else
        {
            theBar.value = targetScrollBarValue;
        }
    }

    /// <summary>
    /// FOR ROCKET ONLY
    /// This Function to Sort the Rocket by Cost / Price
    /// </summary>
    /// <param name="itemArr"></param>
    private void SortRocketByPriceAndType(List<GameObject> itemArr)
    {
        GameObject temp;
        // Bubble sort, ascending by getPrice, in place. It swaps only when a price is strictly
        // greater, so rockets of equal price keep their original order.
        for (int i = 0; i < itemArr.Count; i++)
        {
            for (int j = 0; j < itemArr.Count - 1; j++)
            {
                if (itemArr[j].GetComponent<StandartRocket>().getPrice > itemArr[j + 1].GetComponent<StandartRocket>().getPrice)
                {
                    temp = itemArr[j + 1];
                    itemArr[j + 1] = itemArr[j];
                    itemArr[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Splits the rockets into one list per PriceType, appending to whatever the lists already
    /// hold, then price-sorts each list. A type without a case is left out of every list.
    /// </summary>
    private void SortRocketByPriceType(GameObject[] itemArr)
    {
        for (int i = 0; i < itemArr.Length; i++)
        {
            switch (itemArr[i].GetComponent<StandartRocket>().getType)
            {
                case PriceType.ACHIVEMENT:
                    sortedAchRocket.Add(itemArr[i]);
                    break;
                case PriceType.ADS:
                    sortedAdsRocket.Add(itemArr[i]);
                    break;
                case PriceType.COIN:
                    sortedCoinRocket.Add(itemArr[i]);
                    break;
                case PriceType.DIAMOND:
                    sortedDiamondRocket.Add(itemArr[i]);
                    break;
                case PriceType.RP:
                    sortedRpRocket.Add(itemArr[i]);
                    break;
            }
        }

        SortRocketByPriceAndType(sortedAchRocket);
        SortRocketByPriceAndType(sortedAdsRocket);
        SortRocketByPriceAndType(sortedCoinRocket);
        SortRocketByPriceAndType(sortedDiamondRocket);
        SortRocketByPriceAndType(sortedRpRocket);
    }

    /// <summary>
    /// Counts rockets per difficulty into the five fields and returns the counts in the order very
    /// easy, easy, medium, hard, very hard. Because the fields are added to, the totals include any
    /// earlier call.
    /// </summary>
    private int[] SortRocketForDisplay(GameObject[] itemArr)
    {
        int[] diffSet = new int[5];
        for (int i = 0; i < itemArr.Length; i++)
        {
            switch (itemArr[i].GetComponent<StandartRocket>().getRocketDiff)

            {
                case RocketDiff.VERYEASY:
                    veryEasyRocket++;
                    break;
                case RocketDiff.EASY:
                    easyRocket++;
                    break;
                case RocketDiff.MEDIUM:
                    mediumRocket++;
                    break;
                case RocketDiff.HARD:
                    hardRocket++;
                    break;
                case RocketDiff.VERYHARD:
                    veryHardRocket++;
                    break;
            }
        }

        diffSet[0] = veryEasyRocket;
        diffSet[1] = easyRocket;
        diffSet[2] = mediumRocket;
        diffSet[3] = hardRocket;
        diffSet[4] = veryHardRocket;

        return diffSet;
    }

    /// <summary>
    /// Karena Array, bisa harus ada urutan spesifik BUKAN BY PRICE ORDER!!!
    /// </summary>
    /// <param name="diffIntSet"></param>
    private void SortRocketForDisplay(int[] diffIntSet, List<GameObject> sorCoinRocket, List<GameObject> sorAdsRocket, List<GameObject> sorRpRocket)
    {
        // Rebuilds allRocketObj one group at a time, each group as long as one difficulty count.
        // In each group, every slot but the last two takes the next coin rocket, the
        // second-to-last takes the next ads rocket, and the last takes the next RP rocket, each
        // bucket drained cheapest first. Example: counts 4 and 3 give coin at 0 and 1, ads at 2
        // and RP at 3, then coin at 4, ads at 5 and RP at 6. Positions come only from the counts,
        // and achievement and diamond rockets are not placed.
        int TotalRocket = 0;
        for (int i = 0; i < diffIntSet.Length; i++)
        {
            TotalRocket += diffIntSet[i];
        }

        int coinRocketCounter = 0, adsRocketCounter = 0, rpRocketCounter = 0;

        for (int i = 0; i < TotalRocket; i++)
        {
            if (i < diffIntSet[0] - 2)
            {
                allRocketObj[i] = sorCoinRocket[coinRocketCounter];
                coinRocketCounter++;
            }
            else if (i == diffIntSet[0] - 2)
            {
                allRocketObj[i] = sorAdsRocket[adsRocketCounter];
                adsRocketCounter++;
            }
            else if (i == diffIntSet[0] - 1)
            {
                allRocketObj[i] = sorRpRocket[rpRocketCounter];
                rpRocketCounter++;
            }

            // When each count is at least 2, exactly one of these five chains assigns any given
            // index.
            if (i < (diffIntSet[0] + diffIntSet[1] - 2) && i >= diffIntSet[0])
            {
                allRocketObj[i] = sorCoinRocket[coinRocketCounter];
                coinRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] - 2))
            {
                allRocketObj[i] = sorAdsRocket[adsRocketCounter];
                adsRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] - 1))
            {
                allRocketObj[i] = sorRpRocket[rpRocketCounter];
                rpRocketCounter++;
            }

            if (i < (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] - 2) && i >= (diffIntSet[0] + diffIntSet[1]))
            {
                allRocketObj[i] = sorCoinRocket[coinRocketCounter];
                coinRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] - 2))
            {
                allRocketObj[i] = sorAdsRocket[adsRocketCounter];
                adsRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] - 1))
            {
                allRocketObj[i] = sorRpRocket[rpRocketCounter];
                rpRocketCounter++;
            }

            if (i < (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] - 2) && i >= (diffIntSet[0] + diffIntSet[1] + diffIntSet[2]))
            {
                allRocketObj[i] = sorCoinRocket[coinRocketCounter];
                coinRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] - 2))
            {
                allRocketObj[i] = sorAdsRocket[adsRocketCounter];
                adsRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] - 1))
            {
                allRocketObj[i] = sorRpRocket[rpRocketCounter];
                rpRocketCounter++;
            }

            if (i < (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] + diffIntSet[4] - 2) && i >= (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3]))
            {
                allRocketObj[i] = sorCoinRocket[coinRocketCounter];
                coinRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] + diffIntSet[4] - 2))
            {
                allRocketObj[i] = sorAdsRocket[adsRocketCounter];
                adsRocketCounter++;
            }
            else if (i == (diffIntSet[0] + diffIntSet[1] + diffIntSet[2] + diffIntSet[3] + diffIntSet[4] - 1))
            {
                allRocketObj[i] = sorRpRocket[rpRocketCounter];
                rpRocketCounter++;
            }

        }
    }

    /// <summary>
    /// Bubble sort of allBaseObj by StandartBase price, ascending and in place; equal prices keep
    /// their order.
    /// </summary>
    private void SortBasePumpByPrice(GameObject[] itemArr)
    {
        GameObject temp;
        for (int i = 0; i < itemArr.Length; i++)
        {
            for (int j = 0; j < itemArr.Length - 1; j++)
            {
                if (itemArr[j].GetComponent<StandartBase>().getPrice > itemArr[j + 1].GetComponent<StandartBase>().getPrice)
                {
                    temp = itemArr[j + 1];
                    itemArr[j + 1] = itemArr[j];
                    itemArr[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Only opens a popup: the confirmation when itemAvailability is true, otherwise the sold
    /// message. BuyItemFunction does the purchase itself.
    /// </summary>
    public void CheckingItemAvailability()
    {
        if (itemAvailability == true)
        {
            yesNoPopUp.SetActive(true);
            UpdatePopUp(yesNoPopUp, "Are you sure want to buy " + wannaBuyItemName + " ?");
            Debug.Log("Yakin mau beli?");

        }
        else
        {
            okPopUp.SetActive(true);
            UpdatePopUp(okPopUp, "The item has been sold");
            Debug.Log("Udah dibeli itemnya brai");
        }
    }

    /// <summary>
    /// Buys wannaBuyItemName. For rockets, the price type picks the currency: coin prices are
    /// checked against the coin balance, ads prices against the saved watch count, and RP prices go
    /// to an in-app purchase. Base pumps are always paid in coin. Bought gates the achievement
    /// check and the single cloud save at the end, so a declined purchase saves nothing.
    /// </summary>
    public void BuyItemFunction()
    {
        Bought = false;

        if (wannaBuyItemType.Contains("Rocket"))
        {
            GameObject chosenRocket = theRockets[wannaBuyItemName].gameObject;
            // ACHIVEMENT and DIAMOND rockets have no case here, so picking one changes nothing and
            // saves nothing.
            switch (chosenRocket.GetComponent<StandartRocket>().getType)
            {
                case PriceType.COIN:
                    // The test is <=, so an exact balance is enough: a price of 500 with 500 coins
                    // leaves 0.
                    if (chosenRocket.GetComponent<StandartRocket>().getPrice <= CloudSaveLoadController.theCSLCont.theData.coin) //Checking the Amount of Coin
                    {
                        CloudSaveLoadController.theCSLCont.theData.coin -= chosenRocket.GetComponent<StandartRocket>().getPrice;
                        CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket.Add(wannaBuyItemName);
                        shopPages.itemAvailability = false;

                        // Runs after the Add, so the new name is found and the slot switches to
                        // its full logo.
                        CheckingBoughtItem(wannaBuyItem, CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket, "Rocket");
                        shopPages.ShowItemForPreview(wannaBuyItemName, wannaBuyItemType);
                        okPopUp.SetActive(true);
                        UpdatePopUp(okPopUp, "Congratulations,  " + wannaBuyItemName + " is yours");
                        yesNoPopUp.SetActive(false);
                        wannaBuyItem.GetComponent<ShopPages>().BuyEquipButtonManager();
                        //Change Coin Value Display
                        UpdateTextCoinDisplay();

                        Bought = true;
                    }
                    else
                    {
                        okPopUp.SetActive(true);
                        UpdatePopUp(okPopUp, "Not Enough Coin");
                        yesNoPopUp.SetActive(false);
                    }
                    break;
                
                case PriceType.ADS:
                    if (chosenRocket.GetComponent<StandartRocket>().getPrice <= CloudSaveLoadController.theCSLCont.theData.totalWatchAds) //Checking the Amount of Free Ads Watch
                    {
                        CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket.Add(wannaBuyItemName);
                        CheckingBoughtItem(wannaBuyItem, CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket, "Rocket");
                        shopPages.ShowItemForPreview(wannaBuyItemName, wannaBuyItemType);
                        okPopUp.SetActive(true);
                        UpdatePopUp(okPopUp, "Congratulations,  " + wannaBuyItemName + " is yours");
                        yesNoPopUp.SetActive(false);
                        wannaBuyItem.GetComponent<ShopPages>().BuyEquipWatchAdsButtonManager();
                        // Subtracted before UpdateTextAdsDisplay, so the shown count already
                        // reflects the spend.
                        CloudSaveLoadController.theCSLCont.theData.totalWatchAds -= chosenRocket.GetComponent<StandartRocket>().getPrice;
                        //Change Ads Watch Value Display
                        UpdateTextAdsDisplay();

                        Bought = true;
                    }
                    else
                    {
                        okPopUp.SetActive(true);
                        UpdatePopUp(okPopUp, "Watch ads please?");
                        yesNoPopUp.SetActive(false);
                    }
                    break;
                
                case PriceType.RP:
                    // Nothing is added to theUnlockedRocket in this branch, so this call changes
                    // the slot only if the rocket is already recorded. The purchase itself goes to
                    // UnityIAP, chosen by price.
                    CheckingBoughtItem(wannaBuyItem, CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket, "Rocket");
                    AssignIAPRocketButton(chosenRocket.GetComponent<StandartRocket>().getPrice);
                    wannaBuyItem.GetComponent<ShopPages>().BuyEquipButtonManager();
                    Bought = true;
                    break;
            }
        }
        else
        {
            GameObject chosenBasePump = theBases[wannaBuyItemName].gameObject;
            if (chosenBasePump.GetComponent<StandartBase>().getPrice <= CloudSaveLoadController.theCSLCont.theData.coin)
            {
                CloudSaveLoadController.theCSLCont.theData.coin -= chosenBasePump.GetComponent<StandartBase>().getPrice;
                CloudSaveLoadController.theCSLCont.theData.theUnlockedBasePump.Add(wannaBuyItemName);
                CheckingBoughtItem(wannaBuyItem, CloudSaveLoadController.theCSLCont.theData.theUnlockedBasePump, "Base");
                shopPages.ShowItemForPreview(wannaBuyItemName, wannaBuyItemType);
                okPopUp.SetActive(true);
                UpdatePopUp(okPopUp, "Congratulations,  " + wannaBuyItemName + " is yours");
                yesNoPopUp.SetActive(false);
                wannaBuyItem.GetComponent<ShopPages>().BuyEquipButtonManager();
                UpdateTextCoinDisplay();

                Bought = true;
            }
            else
            {
                okPopUp.SetActive(true);
                UpdatePopUp(okPopUp, "Not Enough Coin");
                yesNoPopUp.SetActive(false);
            }
        }
        
        if(Bought)
        {
            AchievementData.achievementDataCont.CheckAchTotalUnlockedRocket();
            CloudSaveLoadController.theCSLCont.SaveData();
        }
    }

    /// <summary>
    /// This Function Will Used Later On to Update The Preview List
    /// </summary>
    public void UpdateCashRocketPreview()
    {
        // Repeats the UI steps of a coin purchase without charging. The name must already be in
        // theUnlockedRocket for CheckingBoughtItem to swap the logo. The ads display runs last, so
        // the shared balance text ends on the watch count.
        shopPages.itemAvailability = false;
        CheckingBoughtItem(wannaBuyItem, CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket, "Rocket");
        shopPages.ShowItemForPreview(wannaBuyItemName, wannaBuyItemType);
        okPopUp.SetActive(true);
        UpdatePopUp(okPopUp, "Congratulations,  " + wannaBuyItemName + " is yours");
        yesNoPopUp.SetActive(false);
        wannaBuyItem.GetComponent<ShopPages>().BuyEquipButtonManager();
        UpdateTextCoinDisplay();
        UpdateTextAdsDisplay();
    }

    /// <summary>
    /// Stores the picked name as the saved choice, moves the equipped frame to the first child of
    /// wannaBuyItem, and asks GameplayManager to spawn the rocket, or the base and pump, and to
    /// refresh the bar level. The choice is not saved to the cloud here. equippedRocketFrame or
    /// equippedBaseFrame must already be set by CheckingEquippedItem.
    /// </summary>
    public void EquipedItem()
    {
        if (wannaBuyItemType.Contains("Rocket"))
        {
            CloudSaveLoadController.theCSLCont.theData.choosenRocket = wannaBuyItemName;
            equippedRocketFrame.SetActive(false);
            wannaBuyItem.transform.GetChild(0).gameObject.SetActive(true);
            equippedRocketFrame = wannaBuyItem.transform.GetChild(0).gameObject;
            GameplayManager.theGpMan.SummonTheRocket();
            GameplayManager.theGpMan.ChangeTheBarLevel();
        }
        else
        {
            CloudSaveLoadController.theCSLCont.theData.choosenBasePump = wannaBuyItemName;
            equippedBaseFrame.SetActive(false);
            wannaBuyItem.transform.GetChild(0).gameObject.SetActive(true);
            equippedBaseFrame = wannaBuyItem.transform.GetChild(0).gameObject;
            GameplayManager.theGpMan.SummonTheBase();
            GameplayManager.theGpMan.SummonThePump();
            GameplayManager.theGpMan.ChangeTheBarLevel();
        }
    }

    public void WatchAdsForItem()
    {
        // Assigning with = replaces any earlier reward delegate, so the reward of this video lands
        // in WatchAdsForRocket.
        adMob.theAdReward = new GoogleAdmobScript.TheAdReward(WatchAdsForRocket);
        adMob.RequestDoubleCoinRewardedVideo();
    }

    /// <summary>
    /// amountAds is not used: each reward adds exactly one to totalWatchAds, saves, and refreshes
    /// the slot's buttons and the balance text.
    /// </summary>
    private void WatchAdsForRocket(float amountAds)
    {
        CloudSaveLoadController.theCSLCont.theData.totalWatchAds++;
        CloudSaveLoadController.theCSLCont.SaveData();
        wannaBuyItem.GetComponent<ShopPages>().BuyEquipWatchAdsButtonManager();
        UpdateTextAdsDisplay();
    }

    /// <summary>
    /// Moves the selection highlight (the second child of wannaBuyItem) to the picked slot. Each
    /// tab keeps its own highlight, so picking in one tab leaves the other tab's highlight lit.
    /// </summary>
    public void HighlightChoosenItem()
    {
        if (wannaBuyItemType.Contains("Rocket"))
        {
            if (highlightRocketFrame != null)
            {
                highlightRocketFrame.SetActive(false);
            }
            wannaBuyItem.transform.GetChild(1).gameObject.SetActive(true);
            highlightRocketFrame = wannaBuyItem.transform.GetChild(1).gameObject;
        }
        else
        {
            if (highlightBaseFrame != null)
            {
                highlightBaseFrame.SetActive(false);
            }
            wannaBuyItem.transform.GetChild(1).gameObject.SetActive(true);
            highlightBaseFrame = wannaBuyItem.transform.GetChild(1).gameObject;
        }
    }

    /// <summary>
    /// Starts the UnityIAP purchase that matches one of five exact prices; any other price starts
    /// nothing.
    /// </summary>
    void AssignIAPRocketButton(int rocketPrice)
    {
        if (rocketPrice == 4000)
        {
            unityIAP.GetComponent<UnityIAP>().BuyCashRocket1();
        }

        else if (rocketPrice == 9000)
        {
            unityIAP.GetComponent<UnityIAP>().BuyCashRocket2();
        }

        else if (rocketPrice == 20000)
        {
            unityIAP.GetComponent<UnityIAP>().BuyCashRocket3();
        }

        else if (rocketPrice == 38000)
        {
            unityIAP.GetComponent<UnityIAP>().BuyCashRocket4();
        }

        else if (rocketPrice == 60000)
        {
            unityIAP.GetComponent<UnityIAP>().BuyCashRocket5();
        }
    }

    /// <summary>
    /// Always opens on the rocket tab. Only the first opening sets firstTrigger, which makes the
    /// next Update put the bar back to 0.
    /// </summary>
    public void TurnOnShop()
    {
        RocketShopButton();
        UpdateTextCoinDisplay();

        if (first == true)
        {
            firstTrigger = true;
            first = false;
        }
    }

    /// <summary>
    /// Shows the rocket list, background and preview, hides the base pump ones, and swaps the tab
    /// button sprites; energyPreview is shown only on this tab. Needs defaultRocketShopPages, which
    /// is set during Start.
    /// </summary>
    public void RocketShopButton()
    {
        listRocket.SetActive(true);
        listBasePump.SetActive(false);
        rocketBG.SetActive(true);
        baseBG.SetActive(false);
        rocketItemParentPreview.SetActive(true);
        basePumpItemParentPreview.SetActive(false);
        rocketBtnImg.sprite = activeBtnImg;
        basePumpBtnImg.sprite = nonActiveBtnImg;
        energyPreview.SetActive(true);
        defaultRocketShopPages.UpdateRocketPreviewElement();
        UpdateTextCoinDisplay();
    }

    /// <summary>
    /// Mirror of RocketShopButton for the base pump tab, which hides energyPreview.
    /// </summary>
    public void BasePumpButton()
    {
        listRocket.SetActive(false);
        listBasePump.SetActive(true);
        rocketBG.SetActive(false);
        baseBG.SetActive(true);
        rocketItemParentPreview.SetActive(false);
        basePumpItemParentPreview.SetActive(true);
        rocketBtnImg.sprite = nonActiveBtnImg;
        basePumpBtnImg.sprite = activeBtnImg;
        energyPreview.SetActive(false);
        defaultBasePumpShopPages.UpdateBasePumpPreviewElement();
        UpdateTextCoinDisplay();
    }

    /// <summary>
    /// Hides both lists, backgrounds and previews; the popups, tab sprites and scrollbar stay as
    /// they are.
    /// </summary>
    public void TurnOffAll()
    {
        listRocket.SetActive(false);
        listBasePump.SetActive(false);
        rocketBG.SetActive(false);
        baseBG.SetActive(false);
        rocketItemParentPreview.SetActive(false);
        basePumpItemParentPreview.SetActive(false);
    }

    public void CloseOKPopUp()
    {
        okPopUp.SetActive(false);
    }

    public void CloseYesNoPopUp()
    {
        yesNoPopUp.SetActive(false);
    }

    public void UpdatePopUp(GameObject popup, string desc)
    {
        // Writes desc into the first Text found under popup.
        popup.GetComponentInChildren<Text>().text = desc;
    }

    /// <summary>
    /// Sets the price icon from the rocket's PriceType. Rocket types without a branch keep the
    /// previous icon, and every base pump shows the coin icon.
    /// </summary>
    public void ChangePriceLogo(string itemName, string itemType)
    {
        if (itemType.Contains("Rocket"))
        {
            if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.COIN)
            {
                priceLogo.sprite = coinLogo;
            }
            else if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.ADS)
            {
                priceLogo.sprite = adsLogo;
            }
            else if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.RP)
            {
                priceLogo.sprite = rpLogo;
            }
        }
        else
        {
            priceLogo.sprite = coinLogo;
        }
    }

    /// <summary>
    /// Chooses which balance the shared currency bar shows: ads rockets show the watch count, while
    /// coin and RP rockets and every base pump show coins.
    /// </summary>
    public void ChangeCoinAdsCurrencyInfo(string itemName, string itemType)
    {
        if(itemType.Contains("Rocket"))
        {
            if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.COIN)
            {
                UpdateTextCoinDisplay();
            }
            else if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.ADS)
            {
                UpdateTextAdsDisplay();
            }
            else if (theRockets[itemName].GetComponent<StandartRocket>().getType == PriceType.RP)
            {
                UpdateTextCoinDisplay();
            }
        }
        else
        {
            UpdateTextCoinDisplay();
        }
    }

    /// <summary>
    /// Both display methods write the same two Text fields and the same icon, so whichever runs
    /// last decides what the bar shows.
    /// </summary>
    public void UpdateTextCoinDisplay()
    {
        totalCoinAdsDisplay.text = CloudSaveLoadController.theCSLCont.theData.coin.ToString();
        descCoinAdsDisplay.text = "MY COIN";
        adsCoinImg.sprite = coinSprite;
    }

    public void UpdateTextAdsDisplay()
    {
        totalCoinAdsDisplay.text = CloudSaveLoadController.theCSLCont.theData.totalWatchAds.ToString();
        descCoinAdsDisplay.text = "TOTAL WATCH ADS";
        adsCoinImg.sprite = adsSprite;
    }
}
