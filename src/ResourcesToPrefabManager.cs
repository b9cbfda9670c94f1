/*
 * Loads rocket, base and pump prefabs and four sets of shop logo sprites from Resources folders
 * when the object wakes, and indexes each set by asset name. The TakeCurrent methods read the
 * chosen rocket or base/pump name from CloudSaveLoadController's save data. When that saved name
 * is null or empty, they fall back to the basic entry and write that choice back into the save.
 * Because loading happens in Awake, prefabs should be requested from Start onward. The display
 * methods pass out the same dictionary and array instances held here, not copies.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesToPrefabManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by each prefab's transform name, which for a loaded prefab asset is its asset name.
    /// The basic rocket and base/pump names must exist as keys for the fallbacks below to work.
    /// </summary>
    public Dictionary<string, GameObject> theRockets = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> theBases = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> thePumps = new Dictionary<string, GameObject>();
    public Dictionary<string, Sprite> theRocketSprite = new Dictionary<string, Sprite>();
    public Dictionary<string, Sprite> theBasePumpSprite = new Dictionary<string, Sprite>();
    /// <summary>
    /// The locked logo sets are only reached through TakeAllShopDataForDisplay.
    /// </summary>
    private Dictionary<string, Sprite> lockedRocketSprite = new Dictionary<string, Sprite>();
    private Dictionary<string, Sprite> lockedBasePumpSprite = new Dictionary<string, Sprite>();
    /// <summary>
    /// The raw arrays keep the order from Resources.LoadAll and are handed to the shop as they are.
    /// </summary>
    private GameObject[] rawRocket;
    private GameObject[] rawBase;
    private GameObject[] rawPump;
    private Sprite[] rawRocketSprite;
    private Sprite[] rawBasePumpSprite;
    private Sprite[] rawLockedRocketSprite;
    private Sprite[] rawLockedBasePumpSprite;

    public const string basicRocketCode = "Basic Rocket";
    public const string basicBasePumpCode = "Basic";

    private void Awake()
    {
        TakeDataFormResources();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void TakeDataFromSprite()
    {
    }

    private void TakeDataFormResources()
    {
        rawRocket = Resources.LoadAll<GameObject>("Prefab/Rocket");
        rawBase = Resources.LoadAll<GameObject>("Prefab/Base");
        rawPump = Resources.LoadAll<GameObject>("Prefab/Pump");
        rawRocketSprite = Resources.LoadAll<Sprite>("RocketShopLogo");
        rawBasePumpSprite = Resources.LoadAll<Sprite>("BasePumpLogo");
        rawLockedRocketSprite = Resources.LoadAll<Sprite>("LockedRocketShopLogo");
        rawLockedBasePumpSprite = Resources.LoadAll<Sprite>("LockedBasePumpLogo");

        // Dictionary.Add throws on a duplicate key, so two assets with the same name in one folder
        // end loading at that point and leave the later sets empty.
        foreach (GameObject anObj in rawRocket)
        {
            theRockets.Add(anObj.transform.name, anObj);
        }

        foreach (GameObject anObj in rawBase)
        {
            theBases.Add(anObj.transform.name, anObj);
        }

        foreach (GameObject anObj in rawPump)
        {
            thePumps.Add(anObj.transform.name, anObj);
        }

        foreach (Sprite someSprite in rawRocketSprite)
        {
            theRocketSprite.Add(someSprite.name, someSprite);
        }

        foreach (Sprite someSprite in rawBasePumpSprite)
        {
            theBasePumpSprite.Add(someSprite.name, someSprite);
        }

        foreach (Sprite someSprite in rawLockedRocketSprite)
        {
            lockedRocketSprite.Add(someSprite.name, someSprite);
        }

        foreach (Sprite someSprite in rawLockedBasePumpSprite)
        {
            lockedBasePumpSprite.Add(someSprite.name, someSprite);
        }
    }

    /// <summary>
    /// A saved name with no matching prefab throws KeyNotFoundException rather than falling back.
    /// Example: if choosenRocket is empty, it is set to Basic Rocket and the prefab under that key
    /// is returned.
    /// </summary>
    public GameObject  TakeCurrentRocketsPrefab()
    {
        if (CloudSaveLoadController.theCSLCont.theData.choosenRocket != null && CloudSaveLoadController.theCSLCont.theData.choosenRocket != string.Empty)
        {
            return theRockets[CloudSaveLoadController.theCSLCont.theData.choosenRocket];
        }

        CloudSaveLoadController.theCSLCont.theData.choosenRocket = basicRocketCode;
        return theRockets[basicRocketCode];
    }

    public GameObject TakeCurrentBasePrefab()
    {
        if (CloudSaveLoadController.theCSLCont.theData.choosenBasePump != null && CloudSaveLoadController.theCSLCont.theData.choosenBasePump != string.Empty)
        {
            return theBases[CloudSaveLoadController.theCSLCont.theData.choosenBasePump];
        }

        CloudSaveLoadController.theCSLCont.theData.choosenBasePump = basicBasePumpCode;
        return theBases[basicBasePumpCode];
    }

    /// <summary>
    /// Uses the same saved choice as TakeCurrentBasePrefab, so a base and its pump are found by one
    /// shared name in two dictionaries, and each such name needs an entry in both.
    /// </summary>
    public GameObject TakeCurrentPumpPrefab()
    {
        if (CloudSaveLoadController.theCSLCont.theData.choosenBasePump != string.Empty && CloudSaveLoadController.theCSLCont.theData.choosenBasePump != null)
        {
            return thePumps[CloudSaveLoadController.theCSLCont.theData.choosenBasePump];
        }

        CloudSaveLoadController.theCSLCont.theData.choosenBasePump = basicBasePumpCode;
        return thePumps[basicBasePumpCode];
    }

    /// <summary>
    /// The out values are the live dictionaries, so a caller that adds or removes entries changes
    /// this manager's lookups too.
    /// </summary>
    public void TakeAllDataforDisplay(out Dictionary<string, GameObject> allRocket, out Dictionary<string, GameObject> allBase, out Dictionary<string, GameObject> allPump)
    {
        allRocket = theRockets;
        allBase = theBases;
        allPump = thePumps;
    }

    public void TakeAllShopDataForDisplay(out Dictionary<string, Sprite> allRocketLogo, out Dictionary<string, Sprite> allBasePumpLogo, out Dictionary<string, Sprite> allLockedRocketLogo, out Dictionary<string, Sprite> allLockedBasePumpLogo, out GameObject[] allRocketObj, out GameObject[] allBaseObj)
    {
        allRocketLogo = theRocketSprite;
        allBasePumpLogo = theBasePumpSprite;
        allLockedRocketLogo = lockedRocketSprite;
        allLockedBasePumpLogo = lockedBasePumpSprite;
        allRocketObj = rawRocket;
        allBaseObj = rawBase;
    }
}
