/*
 * Loads the achievement definitions from a JSON resource into one table per achievement. It then
 * checks the saved counters in CloudSaveLoadController against each level's target and passes the
 * results to the LoadAchievementComponent cards. Awake loads the JSON; Start sizes the working
 * arrays from it, binds the claimed-reward counts to the save data and fills the cards. After
 * that, the CheckAch methods copy saved counters into progressAch and currentLvlAch and raise
 * levels through CheckTheAchievement. Claiming a reward grants the prize, unlocks the matching
 * platform achievement, saves, and locks the list until the reward popup is closed. Index 8 has a
 * check method but is left out of every grouped check and every card loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

// AchievementData Manager

public class AchievementData : MonoBehaviour {

    // Singleton
    public static AchievementData achievementDataCont;
    /// <summary>
    /// The current run's counts, cleared by setZeroTempProgressData.
    /// </summary>
    public static InGameAchievementProgress theIngameAchievementTempProgress;

    // Achievement JSON
    public ScrollRect theAchievementRect;
    /// <summary>
    /// Raw text of the resource, held only so LoadJSON can parse it.
    /// </summary>
    private string achievementJSON;
    /// <summary>
    /// Scratch table for LoadJSON; a new instance is made for each achievement, so the entries in
    /// allAchData never share a table.
    /// </summary>
    private Hashtable tempHash;

    // For UI
    public LoadAchievementComponent[] theAchievementList;

    // Define the Achievement
    public List<Hashtable> allAchData = new List<Hashtable>();

    /// <summary>
    /// Rewards claimed so far, indexed by achievement number. After Start this is the same array
    /// object as the save data's totalClaimedReward, so increments land there directly.
    /// </summary>
    private int[] totalClaimedReward;
    /// <summary>
    /// Number of levels per achievement, derived in Start from the size of each table.
    /// </summary>
    private int[] totalLevelForEachAch;

    /// <summary>
    /// Latest counter value per achievement, copied from the save data by the CheckAch methods.
    /// </summary>
    private int[] progressAch;
    /// <summary>
    /// Highest level reached per achievement. It can run ahead of totalClaimedReward, and the gap
    /// is what a card offers to claim.
    /// </summary>
    private int[] currentLvlAch;
    /// <summary>
    /// Together with totalLevelAch, carries the current achievement's values into
    /// CheckTheAchievement, so both must be set just before that call.
    /// </summary>
    private int claimedReward;

    /// <summary>
    /// Count of achievement entries in the JSON; it sizes every per-achievement array.
    /// </summary>
    private int totalAchivements;
    private int totalLevelAch;
    private int milestoneAchPerLvl;
    private int claimRewardQuota;

    /// <summary>
    /// Receives CheckTheAchievement's out value and is reused by every CheckAch method.
    /// </summary>
    private bool levelUp;

    // All achievement

    // Success Launch
    // Hit Bird
    // Hit Alien
    // Kill the Boss
    // Pick Power-Ups
    // Total Fly Ft
    // Fail to Launch x time
    // Number of Rocket Unlocked
    // Facebook Share
    // Total Level Achievement

    // For PopUp Management
    public Button closeAchievementButton;

    // Use this for initialization
    void Awake () {
        // The first instance keeps the static reference; any later copy destroys its own
        // GameObject.
        if (achievementDataCont == null)
        {
            achievementDataCont = this;
        }
        //Destroy if achievementData exist
        else if (achievementDataCont != this)
        {
            Destroy(gameObject);
        }

        //Default
        DontDestroyOnLoad(gameObject);

        // Runs in Awake so totalAchivements and allAchData exist before this Start sizes its
        // arrays from them.
        LoadJSON();
    }

	// Use this for initialization
	void Start () {
        // All per-achievement arrays share this length, and card i in theAchievementList reads
        // index i from each.
        totalLevelForEachAch = new int[totalAchivements];
        progressAch = new int[totalAchivements];
        currentLvlAch = new int[totalAchivements];

        // Check all level each every achievement
        for (int i = 0; i < totalLevelForEachAch.Length; i++)
        {
            // LoadJSON adds six keys per level, so dividing by 6 gives the level count; for
            // example, 18 entries mean 3 levels.
            totalLevelForEachAch[i] = achievementDataCont.allAchData[i].Count / 6;
        }

        // For Checking Claimed progress in the cloud (if there is no file, make a new one)
        if (CloudSaveLoadController.theCSLCont.theData.totalClaimedReward != null && CloudSaveLoadController.theCSLCont.theData.totalClaimedReward.Length != 0)
        {
            // Keeps the saved array object itself, so later changes in ClaimedReward are already
            // in the save data.
            totalClaimedReward = CloudSaveLoadController.theCSLCont.theData.totalClaimedReward;
        } else
        {
            // When nothing is saved yet, every count starts at zero, and the new array is stored
            // in the save data so both hold the same object.
            totalClaimedReward = new int[totalAchivements];
            CloudSaveLoadController.theCSLCont.theData.totalClaimedReward = totalClaimedReward;
        }

        // The first full check and card fill; it needs the arrays set up above.
        SetUpData();
    }

    /// <summary>
    /// Clears the launch flag and four counters of the static run record; the saved totals in
    /// CloudSaveLoadController are not touched.
    /// </summary>
    public void setZeroTempProgressData ()
    {
        theIngameAchievementTempProgress.Launched = false;
        theIngameAchievementTempProgress.birdHit = 0;
        theIngameAchievementTempProgress.alienHit = 0;
        theIngameAchievementTempProgress.bossKilled = 0;
        theIngameAchievementTempProgress.PowerUpCollected = 0;
    }

    private void SetUpData()
    {
        // Levels are recomputed before the cards are filled, so each card shows the current level
        // and claim state.
        CheckAllAch();
        for (int i = 0; i < theAchievementList.Length; i++)
        {
            // Do not yet include Facebook Achievement
            if (i != 8)
            {
                // SetUp is the only call that gives a card its level count; the UpdateData calls
                // rely on it having run first.
                theAchievementList[i].SetUp(
                    progressAch[i],
                    totalClaimedReward[i],
                    totalLevelForEachAch[i],
                    currentLvlAch[i]);
            }
        }
    }

    public void UpdateAchievementLooks()
    {
        // Lighter refresh: levels are recomputed, but each card keeps the level count it got from
        // SetUp.
        CheckAllAch();
        for (int i = 0; i < theAchievementList.Length; i++)
        {
            // Do not yet include Facebook Achievement
            if (i != 8)
            {
                theAchievementList[i].UpdateData(
                                    progressAch[i],
                                    totalClaimedReward[i],
                                    currentLvlAch[i]);
            }
        }
    }
    /// <summary>
    /// Used after a claim: only the claimed count changes, and the card keeps its last progress and
    /// level.
    /// </summary>
    private void UpdateAchievementLooks(int achNumber)
    {
        theAchievementList[achNumber].UpdateData(
                            totalClaimedReward[achNumber]);
    }

    void LoadJSON()
    {
        // Reads the TextAsset named AchievementJSON from a Resources folder; ToString of a
        // TextAsset yields its text.
        achievementJSON = Resources.Load("AchievementJSON", typeof(TextAsset)).ToString();
        var N = JSON.Parse(achievementJSON);

        // Total Achievement in the Game
        totalAchivements = N["Achievement"].Count;

        for (int i = 0; i < N["Achievement"].Count; i++)
        {
            tempHash = new Hashtable();

            // Entries are looked up by name, so the JSON must name them Achievement0 up to
            // AchievementN-1; each entry is an array of level objects.
            for (int j = 0; j < N["Achievement"]["Achievement" + i].Count; j++)
            {
                // Keys use 1-based levels: element 0 of Achievement2 becomes LevelAch2Lvl1,
                // TotalAch2Lvl1 and so on. Hashtable.Add would throw on a repeated key, and the i
                // and j parts keep every key distinct.
                tempHash.Add
                    ("LevelAch" + i + "Lvl" + (j+1) , 
                    N["Achievement"]["Achievement" + i][j]["Level"].Value);

                tempHash.Add
                    ("TotalAch" + i + "Lvl" + (j+1),
                    N["Achievement"]["Achievement" + i][j]["Total"].Value);

                tempHash.Add
                    ("PrizeTypeAch" + i + "Lvl" + (j + 1),
                    N["Achievement"]["Achievement" + i][j]["PrizeType"].Value);

                tempHash.Add
                    ("PrizeVariableAch" + i + "Lvl" + (j + 1),
                    N["Achievement"]["Achievement" + i][j]["PrizeVariable"].Value);

                tempHash.Add
                    ("TitleAch" + i + "Lvl" + (j + 1),
                    N["Achievement"]["Achievement" + i][j]["Title"].Value);

                tempHash.Add
                    ("DescAch" + i + "Lvl" + (j + 1),
                    N["Achievement"]["Achievement" + i][j]["Desc"].Value);
            }
            // The list position equals the achievement number i, which every later lookup relies
            // on.
            allAchData.Add(tempHash);
        }
    }

    public void CheckAllAch ()
    {
        // CheckAchFinishAllAchievement must stay last, because every earlier check can add to
        // totalFinAch, which it reads as its progress.
        CheckAchSuccessLaunch();
        CheckAchHitBird();
        CheckAchHitAlien();
        CheckAchKillTheBoss();
        CheckAchPickPowerUp();
        CheckAchTotalFlyFt();
        CheckAchFailToLaunch();
        CheckAchTotalUnlockedRocket();
        CheckAchFinishAllAchievement();
    }

    /// <summary>
    /// Covers indices 0 to 6; unlocked rockets and finish-all are left to CheckNonGameAch.
    /// </summary>
    public void CheckInGameAch ()
    {
        CheckAchSuccessLaunch();
        CheckAchHitBird();
        CheckAchHitAlien();
        CheckAchKillTheBoss();
        CheckAchPickPowerUp();
        CheckAchTotalFlyFt();
        CheckAchFailToLaunch();
    }

    /// <summary>
    /// Covers indices 7 and 9; neither group, nor CheckAllAch, calls CheckAchFBShare.
    /// </summary>
    public void CheckNonGameAch ()
    {
        CheckAchTotalUnlockedRocket();
        CheckAchFinishAllAchievement();
    }

    /// <summary>
    /// Same steps as SetUpData, exposed for refreshing the whole list when it is shown.
    /// </summary>
    public void ShowAchievement ()
    {
        CheckAllAch();

        for (int i = 0; i < theAchievementList.Length; i++)
        {
            // Do not yet include Facebook Achievement
            if (i != 8)
            {
                theAchievementList[i].SetUp(
                    progressAch[i], 
                    totalClaimedReward[i],
                    totalLevelForEachAch[i],
                    currentLvlAch[i]);
            }
        }
    }
    
    // Check Achievement Functions
    public void CheckAchSuccessLaunch ()
    {
        // For Progression Number
        progressAch[0] = CloudSaveLoadController.theCSLCont.theData.successLaunch;
        // For Current Level Matching
        currentLvlAch[0] = CloudSaveLoadController.theCSLCont.theData.successLaunchAchievedLevel;
        // Every CheckAch method follows the same pattern: load the counter and the stored level,
        // set the shared fields, run CheckTheAchievement, and write the level back only if it
        // rose.
        claimedReward = totalClaimedReward[0];
        totalLevelAch = totalLevelForEachAch[0];

        CheckTheAchievement(0, out levelUp);
        if (levelUp == true)
        {
            // currentLvlAch already holds the final level after any recursive level-ups, so
            // several levels can be stored in one write.
            CloudSaveLoadController.theCSLCont.theData.successLaunchAchievedLevel = currentLvlAch[0];
        }
    }
    public void CheckAchHitBird ()
    {
        // For Progression Number
        progressAch[1] = CloudSaveLoadController.theCSLCont.theData.hitBird;
        // For Current Level Matching
        currentLvlAch[1] = CloudSaveLoadController.theCSLCont.theData.hitBirdAchievedLevel;
        claimedReward = totalClaimedReward[1];
        totalLevelAch = totalLevelForEachAch[1];
        
        CheckTheAchievement(1, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.hitBirdAchievedLevel = currentLvlAch[1];
        }
    }
    void CheckAchHitAlien ()
    {
        // For Progression Number
        progressAch[2] = CloudSaveLoadController.theCSLCont.theData.hitAlien;
        // For Current Level Matching
        currentLvlAch[2] = CloudSaveLoadController.theCSLCont.theData.hitAlienAchievedLevel;
        claimedReward = totalClaimedReward[2];
        totalLevelAch = totalLevelForEachAch[2];

        CheckTheAchievement(2, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.hitAlienAchievedLevel = currentLvlAch[2];
        }
    }
    public void CheckAchKillTheBoss ()
    {
        // For Progression Number
        progressAch[3] = CloudSaveLoadController.theCSLCont.theData.killTheBoss;
        // For Current Level Matching
        currentLvlAch[3] = CloudSaveLoadController.theCSLCont.theData.killTheBossAchievedLevel;
        claimedReward = totalClaimedReward[3];
        totalLevelAch = totalLevelForEachAch[3];

        CheckTheAchievement(3, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.killTheBossAchievedLevel = currentLvlAch[3];
        }
    }
    public void CheckAchPickPowerUp ()
    {
        // For Progression Number
        progressAch[4] = CloudSaveLoadController.theCSLCont.theData.PickPowerUp;
        // For Current Level Matching
        currentLvlAch[4] = CloudSaveLoadController.theCSLCont.theData.PickPowerUpAchievedLevel;
        claimedReward = totalClaimedReward[4];
        totalLevelAch = totalLevelForEachAch[4];

        CheckTheAchievement(4, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.PickPowerUpAchievedLevel = currentLvlAch[4];
        }
    }
    public void CheckAchTotalFlyFt ()
    {
        // For Progression Number
        progressAch[5] = CloudSaveLoadController.theCSLCont.theData.totalFlyFt;
        // For Current Level Matching
        currentLvlAch[5] = CloudSaveLoadController.theCSLCont.theData.totalFlyFtAchievedLevel;
        claimedReward = totalClaimedReward[5];
        totalLevelAch = totalLevelForEachAch[5];

        CheckTheAchievement(5, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.totalFlyFtAchievedLevel = currentLvlAch[5];
        }
    }

    public void CheckAchFailToLaunch ()
    {
        // For Progression Number
        progressAch[6] = CloudSaveLoadController.theCSLCont.theData.failToLaunch;
        // For Current Level Matching
        currentLvlAch[6] = CloudSaveLoadController.theCSLCont.theData.failToLaunchAchievedLevel;
        claimedReward = totalClaimedReward[6];
        totalLevelAch = totalLevelForEachAch[6];

        CheckTheAchievement(6, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.failToLaunchAchievedLevel = currentLvlAch[6];
        }
    }

    public void CheckAchTotalUnlockedRocket ()
    {
        // For Progression Number
        progressAch[7] = CloudSaveLoadController.theCSLCont.theData.theUnlockedRocket.Count;
        // For Current Level Matching
        currentLvlAch[7] = CloudSaveLoadController.theCSLCont.theData.UnlockedRocketAchievedLevel;
        claimedReward = totalClaimedReward[7];
        totalLevelAch = totalLevelForEachAch[7];

        CheckTheAchievement(7, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.UnlockedRocketAchievedLevel = currentLvlAch[7];
        }
    }

    /// <summary>
    /// Not called by CheckAllAch, CheckInGameAch or CheckNonGameAch.
    /// </summary>
    public void CheckAchFBShare ()
    {
        // For Progression Number
        progressAch[8] = CloudSaveLoadController.theCSLCont.theData.fbShare;
        // For Current Level Matching
        currentLvlAch[8] = CloudSaveLoadController.theCSLCont.theData.fbShareAchievedLevel;
        claimedReward = totalClaimedReward[8];
        totalLevelAch = totalLevelForEachAch[8];

        CheckTheAchievement(8, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.fbShareAchievedLevel = currentLvlAch[8];
        }
    }

    public void CheckAchFinishAllAchievement ()
    {
        // For Progression Number
        progressAch[9] = CloudSaveLoadController.theCSLCont.theData.totalFinAch;
        // For Current Level Matching
        currentLvlAch[9] = CloudSaveLoadController.theCSLCont.theData.totalFinAchAchievedLevel;
        claimedReward = totalClaimedReward[9];
        totalLevelAch = totalLevelForEachAch[9];

        CheckTheAchievement(9, out levelUp);
        if (levelUp == true)
        {
            CloudSaveLoadController.theCSLCont.theData.totalFinAchAchievedLevel = currentLvlAch[9];
            // The only CheckAch method that calls SaveData, and only when this achievement levels
            // up.
            CloudSaveLoadController.theCSLCont.SaveData();
        }
    }

    /// <summary>
    /// Called by a card only after it has seen a positive quota. Example: the claimed count goes
    /// from 1 to 2, so the prize, the platform id and the popup all use level 2. The order is:
    /// grant, unlock, refresh the card, save, then lock the list.
    /// </summary>
    public void ClaimedReward (int number)
    {
        // add totalClaimed reward and save
        totalClaimedReward[number]++;
        CloudSaveLoadController.theCSLCont.theData.totalClaimedReward = totalClaimedReward;
        // Actually apply the achievement
        RedeemPrize(number, totalClaimedReward[number]);
        
        // CheckingGPGSString returns null for any achievement and level pair that is not in its
        // table.
        CloudSaveLoadController.theCSLCont.UnlockAchievement(CheckingGPGSString(number, totalClaimedReward[number]));

        UpdateAchievementLooks(number);
        CloudSaveLoadController.theCSLCont.SaveData();
        // Locks scrolling and every button until ClosePopUpAhcivementButton is called.
        PopUpAchievement();
    }

    /// <summary>
    /// Disables the ScrollRect, the close button and each card's claim button except index 8.
    /// </summary>
    void PopUpAchievement ()
    {
        theAchievementRect.enabled = false;
        closeAchievementButton.enabled = false;

        
        for (int i = 0; i < theAchievementList.Length; i++)
        {
            // Do not yet include Facebook Achievement
            if (i != 8)
            {
                theAchievementList[i].ButtonActivateCondition(false);
            }
        }
    }

    /// <summary>
    /// A card passes this to its popup as the close callback, undoing PopUpAchievement.
    /// </summary>
    public void ClosePopUpAhcivementButton ()
    {
        theAchievementRect.enabled = true;
        closeAchievementButton.enabled = true;

        for (int i = 0; i < theAchievementList.Length; i++)
        {
            // Do not yet include Facebook Achievement
            if (i != 8)
            {
                theAchievementList[i].ButtonActivateCondition(true);
            }
        }
    }


    /// <summary>
    /// Maps an achievement index and a 1-based claimed level to a platform achievement id.
    /// Achievements 0 to 9 have 7, 3, 3, 3, 5, 7, 5, 5, 3 and 1 levels listed; any other pair
    /// returns null.
    /// </summary>
    string CheckingGPGSString (int numberAch, int levelAch)
    {
        string idString = null;

        switch (numberAch)
        {
            case (0):
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_0_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_0_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_0_3";
                }
                else if (levelAch == 4)
                {
                    // Lv 4
                    idString = "ACHIEVEMENT_ID_0_4";
                }
                else if (levelAch == 5)
                {
                    // Lv 5
                    idString = "ACHIEVEMENT_ID_0_5";
                }
                else if (levelAch == 6)
                {
                    // Lv 6
                    idString = "ACHIEVEMENT_ID_0_6";
                }
                else if (levelAch == 7)
                {
                    // Lv 7
                    idString = "ACHIEVEMENT_ID_0_7";
                }
                break;
            case (1):
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_1_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_1_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_1_3";
                }
                break;
            case (2):
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_2_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_2_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_2_3";
                }
                break;
            case (3):
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_3_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_3_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_3_3";
                }
                break;
            case 4:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_4_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_4_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_4_3";
                }
                else if (levelAch == 4)
                {
                    // Lv 4
                    idString = "ACHIEVEMENT_ID_4_4";
                }
                else if (levelAch == 5)
                {
                    // Lv 5
                    idString = "ACHIEVEMENT_ID_4_5";
                }
                break;
            case 5:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_5_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_5_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_5_3";
                }
                else if (levelAch == 4)
                {
                    // Lv 4
                    idString = "ACHIEVEMENT_ID_5_4";
                }
                else if (levelAch == 5)
                {
                    // Lv 5
                    idString = "ACHIEVEMENT_ID_5_5";
                }
                else if (levelAch == 6)
                {
                    // Lv 6
                    idString = "ACHIEVEMENT_ID_5_6";
                }
                else if (levelAch == 7)
                {
                    // Lv 7
                    idString = "ACHIEVEMENT_ID_5_7";
                }
                break;
            case 6:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_6_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_6_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_6_3";
                }
                else if (levelAch == 4)
                {
                    // Lv 4
                    idString = "ACHIEVEMENT_ID_6_4";
                }
                else if (levelAch == 5)
                {
                    // Lv 5
                    idString = "ACHIEVEMENT_ID_6_5";
                }
                break;
            case 7:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_7_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_7_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_7_3";
                }
                else if (levelAch == 4)
                {
                    // Lv 4
                    idString = "ACHIEVEMENT_ID_7_4";
                }
                else if (levelAch == 5)
                {
                    // Lv 5
                    idString = "ACHIEVEMENT_ID_7_5";
                }
                break;
            case 8:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_8_1";
                }
                else if (levelAch == 2)
                {
                    // Lv 2
                    idString = "ACHIEVEMENT_ID_8_2";
                }
                else if (levelAch == 3)
                {
                    // Lv 3
                    idString = "ACHIEVEMENT_ID_8_3";
                }
                break;
            case 9:
                if (levelAch == 1)
                {
                    // Lv 1
                    idString = "ACHIEVEMENT_ID_9_1";
                }
                break;
        }
        
        return idString;
    }

    /// <summary>
    /// The parameter hides the field of the same name and is the 1-based level just claimed. Prize
    /// types other than Coin and Diamond grant nothing, and int.Parse throws if PrizeVariable is
    /// not an integer.
    /// </summary>
    void RedeemPrize (int number, int totalClaimedReward)
    {
        switch (allAchData[number]["PrizeTypeAch" + number + "Lvl" + totalClaimedReward].ToString())
        {
            case ("Coin"):
                CloudSaveLoadController.theCSLCont.theData.coin += 
                    int.Parse(allAchData[number]["PrizeVariableAch" + number + "Lvl" + totalClaimedReward].ToString());
                break;
            case ("Diamond"):
                CloudSaveLoadController.theCSLCont.theData.diamond +=
                    int.Parse(allAchData[number]["PrizeVariableAch" + number + "Lvl" + totalClaimedReward].ToString());
                break;
        }
    }
    /// <summary>
    /// Reads the claimedReward and totalLevelAch fields, so the caller must set them for this
    /// achievement first.
    /// </summary>
    void CheckTheAchievement (int achNumber, out bool levelUp)
    {
        // Already at the top level, so there is nothing to compare.
        if (currentLvlAch[achNumber] >= totalLevelAch)
        {
            // do nothing
            levelUp = false;
        }
        else
        {
            int theMilestone;
            // A failed parse leaves theMilestone at 0, so such a level is passed by any
            // non-negative progress.
            int.TryParse(allAchData[achNumber]["TotalAch" + achNumber + "Lvl" + (currentLvlAch[achNumber] + 1)].ToString(), out theMilestone);

            // Example: targets of 10, 50 and 100, level 0 and progress 60. Level 1 passes (60 ≥
            // 10), the recursion passes level 2 (60 ≥ 50), then stops because 60 < 100.
            if (progressAch[achNumber] >= theMilestone)
            {
                // Set Level up trigger
                levelUp = true;

                // Level up level progression
                currentLvlAch[achNumber]++;
                claimRewardQuota = currentLvlAch[achNumber] - claimedReward;
                // Check Recursive until it not level up anymore
                bool nextLevelUp;
                // Recursion ends because each step raises the level and the first branch stops at
                // totalLevelAch. nextLevelUp is ignored because levelUp is already true. Each
                // level gained adds one to totalFinAch.
                CheckTheAchievement(achNumber, out nextLevelUp);
                // Plus 1 to finished prize progression
                CloudSaveLoadController.theCSLCont.theData.totalFinAch++;
            }
            else
            {
                // Do nothing
                levelUp = false;
            }
        }
    }
}
