/*
 * Scrolls stacked foreground pieces and parallax layers downward on each physics step. Each piece
 * is recycled through an ObjectPooling instance once it reaches a bottom marker, and a replacement
 * is spawned above the topmost one. Start builds the pools, splits each level's foreground prefabs
 * into normal, power-up, special-stone and bonus name lists, and places three pieces of each
 * layer. The drop of the first foreground piece is reported to GameplayManager. NextMove uses the
 * travel length it returns to choose a random piece or a pre-boss, boss or post-boss piece, and to
 * decide when the level and speed change.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheBackGround : MonoBehaviour {
    
    /// <summary>
    /// Live foreground pieces, ordered bottom to top: each new piece goes 10 units above the last
    /// element, and index 0 is the piece measured for travel distance.
    /// </summary>
    public List<BarParent> theForeGround;
    /// <summary>
    /// Filled by AddBoomGround; FixedUpdate moves these toward theBot at speedBoom and drops them
    /// from this list, without deactivating them, once they arrive.
    /// </summary>
    public List<BarParent> theBoomForeGround;

    /// <summary>
    /// Live parallax layers; each is deactivated and replaced when it reaches theParalaxBot.
    /// </summary>
    public List<ParallaxController> theParalax;

    /// <summary>
    /// Ordered by level range: MakeNewParalax takes the first entry whose theMaxLevel is above
    /// currentLevel.
    /// </summary>
    public List<TheParalaxAndTheLevel> theParalaxCatalouge;
    /// <summary>
    /// Indexed by level number; entry i is sorted into theSortedForeground[i] in Start.
    /// </summary>
    public List<ForegroundAndLevelBGCatalouge> foregroundCatalog;
    /// <summary>
    /// Indexed by currentLevel when makeNewSPecialOne takes a boss-phase piece.
    /// </summary>
    public List<BossForegroundLevelBGCatalouge> BossCatalog;

    /// <summary>
    /// Converted into processedGameObjectCatalouge by SetObjectCatalouge, before any
    /// BarParent.SetUp call receives it.
    /// </summary>
    public List<InGameObjectCatalouge> gameObjectCatalouge;
        /// <summary>
        /// One inner dictionary per category, keyed by prefab name, so a name may repeat across
        /// categories.
        /// </summary>
        private Dictionary<theCategory, Dictionary<string, GameObject>> processedGameObjectCatalouge = new Dictionary<theCategory, Dictionary<string, GameObject>>();

    /// <summary>
    /// One SortedBG per foregroundCatalog entry, in the same order; RandomTheFGCode reads the entry
    /// at currentLevel.
    /// </summary>
    private List<SortedBG> theSortedForeground = new List<SortedBG>();
    private Dictionary<string, BarParent> theProcessedBossBG;
    
    public LayerMask skyObstacle;
    public LayerMask skyPowerUp;

    private bool obstacleWithBenefit;

    private enum WantedBG
    {
        PREBOSS, BOSS, POSTBOSS
    }

    private WantedBG wantedNextBG;

    [System.Serializable]
    public struct ForegroundAndLevelBGCatalouge
    {
        public string theLevel;
        public List<GameObject> theObject;
        /// <summary>
        /// Travel length at which this level begins; NextMove compares the travel length with the
        /// next entry's value.
        /// </summary>
        public float theStartingHeight;
        /// <summary>
        /// Passed to SetSpeed; a larger value gives a slower scroll.
        /// </summary>
        public float speedByTime;
        /// <summary>
        /// When set, the approach to the next level's starting height spawns pre-boss, boss and
        /// post-boss pieces instead of random ones.
        /// </summary>
        public bool containBoss;
    }

    [System.Serializable]
    public struct BossForegroundLevelBGCatalouge
    {
        public string theLevel;
        public GameObject thePreFight;
        public GameObject theFight;
        public GameObject thePostFight;
    }

    /// <summary>
    /// Prefab names of one level's foreground pieces, split by what Start finds in each piece; the
    /// names are the pool keys passed to takeBarParentObject.
    /// </summary>
    private struct SortedBG
    {
        public List<string> SpecialStoneStage;
        public List<string> NormalStage;
        public List<string> PowerUpStage;
        public List<string> BonusStage;
    }

    [System.Serializable]
    public struct TheParalaxAndTheLevel
    {
        /// <summary>
        /// Exclusive upper bound on currentLevel for this parallax prefab.
        /// </summary>
        public int theMaxLevel;
        public ParallaxController theParalax;
    }

    public GameObject theTop;
    /// <summary>
    /// Target that foreground pieces move toward; reaching it recycles the piece.
    /// </summary>
    public GameObject theBot;
    public GameObject theParalaxTop;
    public GameObject theParalaxBot;

    bool startFlying;
    bool boomFlying;

    public float speed;
    public float speedBoom;
    public float paralaxSpeed;
    private ObjectPooling theOP;

    /// <summary>
    /// Starting height and speed time of the last catalog level. Each endless boss cycle adds 16000
    /// to the height and cuts the time by 15 percent.
    /// </summary>
    float lastOverheight;
    float lastSpeed;

    int bossCode;

    int theRandomCode;
    int currentLevel;
    const int startingLevel = 0;

    /// <summary>
    /// Percent thresholds for a power-up or bonus pick. Each miss raises one by 10, and a hit
    /// resets it to its constant.
    /// </summary>
    int randomPowerUp;
    int randomDiamond;
    private bool canSummonDiamondFG;
    const int randomPowerUpConst = 33;
    const int randomDiamondConst = 33;

    /// <summary>
    /// While true, every newly spawned piece starts its obstacles in the benefit mode.
    /// </summary>
    bool changeToCoin;

    /// <summary>
    /// Y of the first foreground piece at the previous physics step, used to measure how far it
    /// fell.
    /// </summary>
    float theLastLength;
    float currentTravelLength;

    Vector2 topOfScreen;

    private void Awake()
    {
        currentLevel = startingLevel;
    }

    private void Start ()
    {
        topOfScreen = new Vector2(0, 5);

        // Each mask holds one layer; its bit number is the layer index.
        Physics.IgnoreLayerCollision((int)Mathf.Log(skyObstacle.value, 2), (int)Mathf.Log(skyPowerUp.value, 2));

        // Make ObjectPool
        List<BarParent> theParent;

        // The pool owner is a new object made in code and parked below the view; SetUp runs before
        // any pool is made.
        GameObject BarParentPoolHouse = new GameObject();
        BarParentPoolHouse.transform.name = "TheWareHouse_BG";
        BarParentPoolHouse.transform.position = new Vector3(0, -20, 0);
        BarParentPoolHouse.AddComponent<ObjectPooling>();

        theOP = BarParentPoolHouse.GetComponent<ObjectPooling>();
        theOP.SetUp();

        obstacleWithBenefit = false;

        // Must come before the pool loops, because each new BarParent's SetUp receives the
        // processed catalogue.
        SetObjectCatalouge();

        //Spawn Foreground
        for (int i = 0; i < foregroundCatalog.Count; i++)
        {
            bool defaultStage = true;

            SortedBG temp;
            temp.NormalStage = new List<string>();
            temp.BonusStage = new List<string>();
            temp.PowerUpStage = new List<string>();
            temp.SpecialStoneStage = new List<string>();

            for (int j = 0; j < foregroundCatalog[i].theObject.Count; j++)
            {
                defaultStage = true;
                // One instance per prefab; its on-screen objects are inspected to classify the
                // prefab.
                theParent = theOP.MakeBarParentPool(foregroundCatalog[i].theObject[j].transform.name, foregroundCatalog[i].theObject[j], 1);
                for (int k = 0; k < theParent[0].theOnScreenObject.Count; k++)
                {
                    // Checks run per on-screen object and the first match wins. A name holding one
                    // of these substrings makes a bonus piece whatever it contains; otherwise the
                    // first Diamond or PowerUp object decides, so a PowerUp object listed before a
                    // Diamond gives PowerUpStage.
                    if (foregroundCatalog[i].theObject[j].transform.name.Contains("37") || foregroundCatalog[i].theObject[j].transform.name.Contains("38") || foregroundCatalog[i].theObject[j].transform.name.Contains("39") || foregroundCatalog[i].theObject[j].transform.name.Contains("40"))
                    {
                        temp.BonusStage.Add(foregroundCatalog[i].theObject[j].transform.name);
                        defaultStage = false;
                        break;
                    }
                    else if (theParent[0].theOnScreenObject[k].theCategory == theCategory.Diamond)
                    {
                        temp.SpecialStoneStage.Add(foregroundCatalog[i].theObject[j].transform.name);
                        defaultStage = false;
                        break;
                    }
                    else if (theParent[0].theOnScreenObject[k].theCategory == theCategory.PowerUp)
                    {
                        temp.PowerUpStage.Add(foregroundCatalog[i].theObject[j].transform.name);
                        defaultStage = false;
                        break;
                    }
                }

                // A piece with no bonus name and no Diamond or PowerUp object counts as normal.
                if (defaultStage)
                {
                    temp.NormalStage.Add(foregroundCatalog[i].theObject[j].transform.name);
                }

                for (int k = 0; k < theParent.Count; k++)
                {
                    theParent[k].SetUp(processedGameObjectCatalouge);
                }
            }

            theSortedForeground.Add(temp);
        }

        for (int i = 0; i < BossCatalog.Count; i++)
        {
            // Boss-phase prefabs get one pooled instance each. A null slot is skipped, but
            // makeNewSPecialOne needs the slot for any phase it is asked to spawn.
            if (BossCatalog[i].thePreFight != null)
            {
                theParent = theOP.MakeBarParentPool(BossCatalog[i].thePreFight.transform.name, BossCatalog[i].thePreFight, 1);
                for (int k = 0; k < theParent.Count; k++)
                {
                    theParent[k].SetUp(processedGameObjectCatalouge);
                }
            }

            if (BossCatalog[i].theFight != null)
            {
                theParent = theOP.MakeBarParentPool(BossCatalog[i].theFight.transform.name, BossCatalog[i].theFight, 1);
                for (int k = 0; k < theParent.Count; k++)
                {
                    theParent[k].SetUp(processedGameObjectCatalouge);
                }
            }

            if (BossCatalog[i].thePostFight != null)
            {
                theParent =  theOP.MakeBarParentPool(BossCatalog[i].thePostFight.transform.name, BossCatalog[i].thePostFight, 1);
                for (int k = 0; k < theParent.Count; k++)
                {
                    theParent[k].SetUp(processedGameObjectCatalouge);
                }
            }
        }

        //Spawn GameObject
        for (int i = 0; i < theParalaxCatalouge.Count; i++)
        {
            // Four instances per parallax prefab, keyed by object name.
            theOP.MakeObjectPool(theParalaxCatalouge[i].theParalax.gameObject.name, theParalaxCatalouge[i].theParalax.gameObject, 4);
        }

        startFlying = false;

        // Initial layers at fixed heights: parallax at 36, 24 and 12, foreground at 10, 20 and 30,
        // so later pieces stack 10 apart from the topmost.
        MakeNewParalax(36);
        MakeNewParalax(24);
        MakeNewParalax(12);
        makeNewOne(10);
        makeNewOne(20);
        makeNewOne(30);

        randomDiamond = randomDiamondConst;
        randomPowerUp = randomPowerUpConst;

        // Baseline for the first travel-distance delta in FixedUpdate.
        theLastLength = theForeGround[0].transform.position.y;
    }

    public void Restart()
    {
        // The increment clause cancels itself, so i stays 0. TurnOffBG removes the first item on
        // each pass, and the loop runs until the list is empty.
        for (int i = 0; i < theForeGround.Count; i--, i++)
        {
            TurnOffBG(theForeGround[i]);
        }

        // Same draining pattern as the foreground loop above.
        for (int i = 0; i < theParalax.Count; i--, i++)
        {
            TurnOffParalax(theParalax[i]);
        }

        // Rebuilt at the same heights as in Start; currentLevel and the travel length are reset
        // separately, by ResetGame.
        makeNewOne(10);
        makeNewOne(20);
        makeNewOne(30);

        MakeNewParalax(36);
        MakeNewParalax(24);
        MakeNewParalax(12);

        randomDiamond = randomDiamondConst;
        randomPowerUp = randomPowerUpConst;

        theLastLength = theForeGround[0].transform.position.y;
    }

    private void SetObjectCatalouge()
    {
        for (int i = 0; i < gameObjectCatalouge.Count; i++)
        {
            Dictionary<string, GameObject> processedObject = new Dictionary<string, GameObject>();
            foreach(GameObject theObject in gameObjectCatalouge[i].theObjectList)
            {
                // Dictionary.Add throws on two prefabs with the same name in one category, or on a
                // repeated category.
                processedObject.Add(theObject.transform.name, theObject);
            }

            processedGameObjectCatalouge.Add(gameObjectCatalouge[i].theCategory, processedObject);
        }
    }

    // Update is called once per frame
    void Update ()
    {

    }

    void FixedUpdate ()
    {
        if(startFlying)
        {
            // The first piece's drop since the last step, times 8, is sent to GameplayManager, and
            // its return value is the travel length NextMove tests; at speed 0.1 one step sends
            // 0.8.
            currentTravelLength = GameplayManager.theGpMan.updateTravelDistance((theLastLength - theForeGround[0].transform.position.y) * 8);
            theLastLength = theForeGround[0].transform.position.y;

            for (int i = 0; i < theForeGround.Count; i++)
            {
                // MoveTowards advances at most speed units per physics step and stops exactly on
                // theBot.
                theForeGround[i].transform.position = Vector3.MoveTowards(theForeGround[i].transform.position, theBot.transform.position, speed);

                // Removing the piece shifts the later ones down, so i steps back. The baseline is
                // re-read because index 0 may now be another piece.
                if(Vector3.Distance(theForeGround[i].transform.position, theBot.transform.position) <= 0.0002f)
                {
                    TurnOffBG(theForeGround[i]);
                    i--;
                    NextMove();
                    theLastLength = theForeGround[0].transform.position.y;
                }
                else if (Vector3.Distance(theForeGround[i].transform.position, topOfScreen) <= 0.08f)
                {
                    // topOfScreen is a Vector2, converted with z set to 0 for the distance.
                    theForeGround[i].OnTopOfScreen();
                }
                else if (theForeGround[i].transform.position.y <= 0.08)
                {
                    // While y stays within 0.08 of 0, the piece is told on every step that it is
                    // at the centre.
                    if (theForeGround[i].transform.position.y >= -0.08)
                    {
                        theForeGround[i].OnCenterOfScreen();
                    }
                }
            }

            for (int i = 0; i < theParalax.Count; i++)
            {
                theParalax[i].transform.position = Vector3.MoveTowards(theParalax[i].transform.position, theParalaxBot.transform.position, paralaxSpeed);

                if (Vector3.Distance(theParalax[i].transform.position, theParalaxBot.transform.position) <= 0.0002f)
                {
                    TurnOffParalax(theParalax[i]);
                    // Same removal-and-replace pattern as the foreground, with the new layer
                    // spawned at theParalaxTop.
                    i--;
                    MakeNewParalax();
                }
            }
        }

        if(boomFlying)
        {
            for(int i = 0; i < theBoomForeGround.Count; i++)
            {
                theBoomForeGround[i].transform.position = Vector3.MoveTowards(theBoomForeGround[i].transform.position, theBot.transform.position, speedBoom);
                // Unity's Vector3 equality is approximate, and MoveTowards returns the target
                // exactly on arrival, so this match is reached.
                if (theBoomForeGround[i].transform.position == theBot.transform.position)
                {
                    theBoomForeGround.RemoveAt(i);
                    i--;
                    if (theBoomForeGround.Count == 0)
                    {
                        boomFlying = false;
                    }
                }
            }
        }
    }

    public void GoFly()
    {
        startFlying = true;
        // The speed comes from the current level's catalog entry.
        SetSpeed(foregroundCatalog[currentLevel].speedByTime);
    }

    public void SetSpeed(float time)
    {
        // MoveTowards runs once per physics step, so a piece covers the 10-unit spacing in time*50
        // steps. For time 2, speed is 10/100 = 0.1 and the parallax moves at 0.2.
        speed = 10 / (time * 50);
        paralaxSpeed = speed * 2;
    }

    public void AddBoomGround(BarParent pumpingScreen)
    {
        theBoomForeGround.Add(pumpingScreen);
    }

    public void BoomFly()
    {
        boomFlying = true;
        speedBoom = 0.5f;
    }

    public void StartGame()
    {
        startFlying = true;
        boomFlying = true;
    }

    public void BossStartGame()
    {
        startFlying = true;
        boomFlying = true;

        // The BGM and the text colour are both chosen by currentLevel + 1.
        SoundManager.theSoundManager.PlayTheBGM(currentLevel + 1);
        GameplayManager.theGpMan.theUILeader.changeTextColor(currentLevel + 1);
    }

    public void StopGame()
    {
        startFlying = false;
        boomFlying = false;

        SoundManager.theSoundManager.TheGameisRestarted();
    }

    public void BossStopGame()
    {
        startFlying = false;
        boomFlying = false;
    }
    
    private void TurnOffParalax(ParallaxController theParalax)
    {
        theParalax.gameObject.SetActive(false);
        // "this." is needed because the parameter hides the list field.
        this.theParalax.Remove(theParalax);
    }

    private void TurnOffBG(BarParent theBG)
    {
        // Refresh and ChangeObstacleAnimation run while the piece is still active, before it
        // leaves the list.
        theBG.Refresh();

        theBG.ChangeObstacleAnimation();
        theBG.gameObject.SetActive(false);
        theForeGround.Remove(theBG);
    }

    private void KeepFinalLevelForEndlessCycle()
    {
        // Runs on the step that leaves the second-to-last level, before currentLevel is
        // incremented, so it stores the final level's height and speed time for the endless
        // cycles.
        if (currentLevel == foregroundCatalog.Count - 2)
        {
            lastOverheight = foregroundCatalog[currentLevel + 1].theStartingHeight;
            lastSpeed = foregroundCatalog[currentLevel + 1].speedByTime;
        }
    }

    private void NextMove()
    {
        if (currentLevel < foregroundCatalog.Count - 1)
        {
            // Let H be the next level's starting height. Travel above H gives a normal piece;
            // (H-80, H] gives post-boss plus the level change; (H-160, H-80] gives boss; (H-240,
            // H-160] gives pre-boss; lower gives normal. For H = 1000, a travel of 900 gives the
            // boss piece.
            if (foregroundCatalog[currentLevel].containBoss)
            {
                if(currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight)
                {
                    makeNewOne();
                }
                else if (currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight - 80)
                {
                    KeepFinalLevelForEndlessCycle();

                    makeNewSPecialOne(WantedBG.POSTBOSS);

                    // After this change, later pieces use the new level's sorted lists, boss entry
                    // and speed.
                    currentLevel++;
                    SetSpeed(foregroundCatalog[currentLevel].speedByTime);
                    GameplayManager.theGpMan.SetLevel(currentLevel);
                }
                else if(currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight - 80 - 80)
                {
                    makeNewSPecialOne(WantedBG.BOSS);
                }
                else if (currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight - 80 - 160)
                {
                    makeNewSPecialOne(WantedBG.PREBOSS);
                }
                else
                {
                    makeNewOne();

                }
            }
            else if (currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight)
            {
                // make a new BG with default parameter
                makeNewOne();
            }
            else if (currentTravelLength > foregroundCatalog[currentLevel + 1].theStartingHeight - 80)
            {
                // make a new BG with default parameter
                makeNewOne();

                KeepFinalLevelForEndlessCycle();

                // next level change
                currentLevel++;
                // Without a boss, only the 80-unit window below the next starting height changes
                // the level; after the increment, the tests move on to the following entry.
                SetSpeed(foregroundCatalog[currentLevel].speedByTime);
                GameplayManager.theGpMan.SetLevel(currentLevel);
            }
            else
            {
                // make a new BG with default parameter
                makeNewOne();

                // just the making BG
            }
        }
        else
        {
            // Past the last level, the boss sequence repeats against lastOverheight + 16000 with
            // the same 80-unit windows; for lastOverheight 5000 the pre-boss window is (20760,
            // 20840].
            if (currentTravelLength > lastOverheight + 16000)
            {
                // make a new BG with default parameter
                makeNewOne();
            }
            else if (currentTravelLength > lastOverheight + 16000 - 80)
            {
                makeNewSPecialOne(WantedBG.POSTBOSS);
                // next level change
                lastOverheight += 16000;
                // Each cycle cuts the speed time by 15 percent. For example, 2 becomes 1.7, which
                // raises speed from 0.1 to about 0.118.
                lastSpeed = lastSpeed - (15 * lastSpeed / 100);
                SetSpeed(lastSpeed);
                GameplayManager.theGpMan.SetLevel(currentLevel);
            }
            else if (currentTravelLength > lastOverheight + 16000 - 80 - 80)
            {
                makeNewSPecialOne(WantedBG.BOSS);
            }
            else if(currentTravelLength > lastOverheight + 16000 - 80 - 160)
            {
                makeNewSPecialOne(WantedBG.PREBOSS);
            }
            else
            {
                // make a new BG with default parameter
                makeNewOne();

                // just the making BG
            }
        }
    }

    // this to get randomForeground
    private string RandomTheFGCode()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 1 to 100 and the first
        // power-up chance is 32 in 100. Each normal result adds 10, giving 42, then 52.
        int tempRandom = Random.Range(1, 101);

        if (tempRandom < randomPowerUp)
        {
            // this "1" means the NSReg
            if (theSortedForeground[currentLevel].NormalStage.Count > 1 && theSortedForeground[currentLevel].PowerUpStage.Count > 0)
            {
                // A power-up pick needs more than one normal piece and at least one power-up piece
                // at this level. On a hit the threshold returns to its base.
                randomPowerUp = randomPowerUpConst;

                if(canSummonDiamondFG)
                {
                    tempRandom = Random.Range(1, 101);
                    // A second roll against its own rising threshold; a hit draws from BonusStage,
                    // a miss from PowerUpStage.
                    if (tempRandom < randomDiamond)
                    {
                        // make diamond
                        randomDiamond = randomDiamondConst;
                        theRandomCode = Random.Range(0, theSortedForeground[currentLevel].BonusStage.Count);
                        return theSortedForeground[currentLevel].BonusStage[theRandomCode];
                    }
                    else
                    {
                        randomDiamond += 10;
                        theRandomCode = Random.Range(0, theSortedForeground[currentLevel].PowerUpStage.Count);
                        return theSortedForeground[currentLevel].PowerUpStage[theRandomCode];
                    }
                }
                
                theRandomCode = Random.Range(0, theSortedForeground[currentLevel].PowerUpStage.Count);
                return theSortedForeground[currentLevel].PowerUpStage[theRandomCode];
            }
            else
            {
                randomPowerUp += 10;

                // NormalStage must not be empty at the current level, or this index throws.
                theRandomCode = Random.Range(0, theSortedForeground[currentLevel].NormalStage.Count);
                return theSortedForeground[currentLevel].NormalStage[theRandomCode];
            }
        }
        else
        {
            randomPowerUp += 10;

            theRandomCode = Random.Range(0, theSortedForeground[currentLevel].NormalStage.Count);
            return theSortedForeground[currentLevel].NormalStage[theRandomCode];
        }
    }

    // for bonus stage making
    private void MakeBonus()
    {
        bool isNew;

        // Places a random bonus piece 10 units above the top piece, like makeNewOne, but without
        // the SetUp call for new pool items and without the benefit mode.
        theRandomCode = Random.Range(0, theSortedForeground[currentLevel].BonusStage.Count);

        BarParent theBar = theOP.takeBarParentObject(theSortedForeground[currentLevel].BonusStage[theRandomCode], out isNew);
        theBar.transform.position = theForeGround[theForeGround.Count - 1].transform.position + new Vector3(0, 10, 0);
        theForeGround.Add(theBar);
        theBar.gameObject.SetActive(true);
        theBar.RandomTheBG();
        theBar.StartingInTheRealWorld();
    }

    private void makeNewSPecialOne(WantedBG theBG)
    {
        bool isNew;

        BarParent theBar;

        switch (theBG)
        {
            case WantedBG.POSTBOSS:
                theBar = theOP.takeBarParentObject(BossCatalog[currentLevel].thePostFight.transform.name, out isNew);
                break;
            case WantedBG.PREBOSS:
                theBar = theOP.takeBarParentObject(BossCatalog[currentLevel].thePreFight.transform.name, out isNew);
                break;
            // Any value other than POSTBOSS and PREBOSS takes the fight piece.
            default:
                theBar = theOP.takeBarParentObject(BossCatalog[currentLevel].theFight.transform.name, out isNew);
                break;
        }

        theBar.transform.position = theForeGround[theForeGround.Count - 1].transform.position + new Vector3(0, 10, 0);
        theForeGround.Add(theBar);
        theBar.gameObject.SetActive(true);
        theBar.RandomTheBG();
        if(changeToCoin)
        {
            theBar.ObstacleStartWithBenefit();
        }
        theBar.StartingInTheRealWorld();
    }

    private void makeNewOne()
    {
        bool isNew;
        
        BarParent theBar = theOP.takeBarParentObject(RandomTheFGCode(), out isNew);

        // A newly created pool item gets SetUp with the catalogue; reused items keep their earlier
        // setup.
        if(isNew)
        {
            theBar.SetUp(processedGameObjectCatalouge);
        }

        // Stacks the piece 10 units above the current top piece, so theForeGround must not be
        // empty.
        theBar.transform.position = theForeGround[theForeGround.Count - 1].transform.position + new Vector3(0, 10, 0);
        theForeGround.Add(theBar);

        theBar.gameObject.SetActive(true);
        theBar.RandomTheBG();
        if (changeToCoin)
        {
            theBar.ObstacleStartWithBenefit();

        }
        theBar.StartingInTheRealWorld();
    }

    private void makeNewOne(float theY)
    {
        bool isNew;

        BarParent theBar = theOP.takeBarParentObject(RandomTheFGCode(), out isNew);

        if (isNew)
        {
            theBar.SetUp(processedGameObjectCatalouge);
        }

        // Absolute height, used only to place the initial pieces.
        theBar.transform.position = new Vector3(0, theY, 0);
        theForeGround.Add(theBar);

        theBar.gameObject.SetActive(true);
        theBar.RandomTheBG();
        if (changeToCoin)
        {
            theBar.ObstacleStartWithBenefit();

        }
        theBar.StartingInTheRealWorld();
    }

    public void PowerUpObstacleWithBenefit(bool cond)
    {
        obstacleWithBenefit = cond;
        changeToCoin = cond;
        // Enabling applies the mode to every live piece and, through changeToCoin, to later
        // spawns. Disabling only clears the flags and calls nothing on the live pieces.
        if (cond)
        {
            for (int i = 0; i < theForeGround.Count; i++)
            {
                theForeGround[i].ObstacleWithBenefitActivation(cond);
            }
        }
    }

    private void PowerUpChecking(BarParent theFG)
    {
        if (obstacleWithBenefit)
        {
            theFG.ObstacleWithBenefitActivation(true);
        }
    }

    private void MakeNewParalax()
    {
        ParallaxController theBar;
        int bgCode = 0;
        for (int i = 0; i < theParalaxCatalouge.Count; i++)
        {
            // The first entry with currentLevel below theMaxLevel wins; with maxima 2 and 5, level
            // 3 picks entry 1. If no entry fits, entry 0 is used.
            if (currentLevel <= theParalaxCatalouge[i].theMaxLevel - 1)
            {
                bgCode = i;
                break;
            }
        }

        theBar = theOP.takeObject(theParalaxCatalouge[bgCode].theParalax.name).GetComponent<ParallaxController>();
        theBar.transform.position = theParalaxTop.transform.position;
        theParalax.Add(theBar);

        theBar.gameObject.SetActive(true);
        theBar.RandomTheParalax();
    }

    private void MakeNewParalax(float theY)
    {
        ParallaxController theBar;
        int bgCode = 0;
        for (int i = 0; i < theParalaxCatalouge.Count; i++)
        {
            if (currentLevel <= theParalaxCatalouge[i].theMaxLevel - 1)
            {
                bgCode = i;
                break;
            }
        }

        theBar = theOP.takeObject(theParalaxCatalouge[bgCode].theParalax.name).GetComponent<ParallaxController>();
        theBar.transform.position = new Vector3(0, theY, 0);
        theParalax.Add(theBar);

        theBar.gameObject.SetActive(true);
        theBar.RandomTheParalax();
    }

    public void ResetGame()
    {
        // Only these two fields are reset here; the live pieces are rebuilt by Restart.
        currentLevel = startingLevel;
        currentTravelLength = 0;
    }
}
