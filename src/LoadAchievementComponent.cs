/*
 * Drives one achievement card. It receives progress, claimed count, level count and reached level
 * from AchievementData, and shows the next unclaimed level's title, prize and progress bar. It
 * also enables claiming while the reached level is ahead of the claimed count. Text and targets
 * are read from AchievementData.achievementDataCont.allAchData using this card's serialized
 * achNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadAchievementComponent : MonoBehaviour {

    public Image theUnitIcon;

    public Sprite coinIcon;
    public Sprite diamondIcon;

    /// <summary>
    /// Found in Start as the first Button among this object and its children; only its enabled flag
    /// is toggled.
    /// </summary>
    Button theClaimButton;
     
    [SerializeField]
    private Text achTitle;
    [SerializeField]
    private Text achDesc;
    [SerializeField]
    private Text sliderProg;
    [SerializeField]
    private Text prize;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private GameObject claimText;
    [SerializeField]
    private Image buyButtonImg;
    [SerializeField]
    private UILeader uiLeader;

    // Achievement Data from Achievement Data
    [SerializeField]
    private int achNumber;
    private int progressAch;
    //ach = Achievement
    private int totalClaimedReward;
    private int totalLevelAch;
    private int currentAchLevel;
    private int milestoneAchPerLvl;
    private int claimRewardQuota;

    // Use this for initialization
    void Start() {
        theClaimButton = GetComponentInChildren<Button>();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The only method that sets totalLevelAch, so it must run before either UpdateData overload.
    /// </summary>
    public void SetUp(
        int progress,
        int totalClaimed,
        int totalLevel,
        int currentLevel
        )
    {
        this.progressAch = progress;
        this.totalClaimedReward = totalClaimed;
        this.totalLevelAch = totalLevel;
        this.currentAchLevel = currentLevel;

        // Shows claimed + 1, the next level to claim; with 2 claimed, level 3's texts appear.
        UpdateAchView(totalClaimedReward + 1);
    }

    public void UpdateData (
        int progress,
        int totalClaimed,
        int currentLevel)
    {
        this.progressAch = progress;
        this.totalClaimedReward = totalClaimed;
        this.currentAchLevel = currentLevel;

        UpdateAchView(totalClaimedReward + 1);
    }

    /// <summary>
    /// After a claim only the count changes; progress and reached level keep their last values.
    /// </summary>
    public void UpdateData (
        int totalClaimed)
    {
        this.totalClaimedReward = totalClaimed;

        UpdateAchView(totalClaimedReward + 1);
    }

    private void UpdateAchView(int achLvlU)
    {
        UpdateSliderBar();
        UpdateClaimButton();
        // Past the top level, so the last level's texts are shown with MAX; this branch runs after
        // UpdateClaimButton and overrides its prize and icon visibility.
        if (achLvlU > totalLevelAch)
        {
            achTitle.text = AchievementData.achievementDataCont.allAchData[achNumber]["TitleAch" + achNumber + "Lvl" + (achLvlU -1)].ToString().ToUpper();
            achDesc.text = AchievementData.achievementDataCont.allAchData[achNumber]["DescAch" + achNumber + "Lvl" + (achLvlU - 1)].ToString().ToUpper();
            prize.gameObject.SetActive(true);
            prize.text = "MAX";
            theUnitIcon.gameObject.SetActive(false);
        }
        else
        {
            achTitle.text = AchievementData.achievementDataCont.allAchData[achNumber]["TitleAch" + achNumber + "Lvl" + achLvlU].ToString().ToUpper();
            achDesc.text = AchievementData.achievementDataCont.allAchData[achNumber]["DescAch" + achNumber + "Lvl" + achLvlU].ToString().ToUpper();
            // The prize text is set even when UpdateClaimButton has hidden it, so it is ready once
            // the claim is taken.
            prize.text = AchievementData.achievementDataCont.allAchData[achNumber]["PrizeVariableAch" + achNumber + "Lvl" + achLvlU].ToString();
            switch (AchievementData.achievementDataCont.allAchData[achNumber]["PrizeTypeAch" + achNumber + "Lvl" + achLvlU].ToString())
            {
                case ("Coin"):
                    theUnitIcon.sprite = coinIcon;
                    break;
                case ("Diamond"):
                    theUnitIcon.sprite = diamondIcon;
                    break;
            }
        }
    }

    private void UpdateSliderBar()
    {
        if (totalClaimedReward < totalLevelAch)
        {
            milestoneAchPerLvl = int.Parse(AchievementData.achievementDataCont.allAchData[achNumber]["TotalAch" + achNumber + "Lvl" + (totalClaimedReward + 1)].ToString());
            // Progress is measured against the next unclaimed level's target: with 1 claimed, a
            // level-2 target of 50 and progress 30, the bar reads 0.6 and shows "30 / 50".
            slider.value = (float)progressAch / milestoneAchPerLvl;
            sliderProg.text = progressAch + " / " + milestoneAchPerLvl;
        }
        else
        {
            slider.value = 1;
            sliderProg.text = "MAX";
        }
    }

    private void UpdateClaimButton()
    {
        // Example: reached level 3 with 1 claimed gives a quota of 2, so claiming stays available
        // for two presses.
        claimRewardQuota = currentAchLevel - totalClaimedReward;
        if (claimRewardQuota > 0)
        {
            prize.gameObject.SetActive(false);
            theUnitIcon.gameObject.SetActive(false);
            claimText.gameObject.SetActive(true);
            // Red tint while a claim is available; white otherwise.
            buyButtonImg.color = new Color32(255, 79, 79, 255);
        }
        else
        {
            prize.gameObject.SetActive(true);
            theUnitIcon.gameObject.SetActive(true);
            claimText.gameObject.SetActive(false);
            buyButtonImg.color = new Color32(255, 255, 255, 255);
        }
    } 
    
    /// <summary>
    /// Runs after the claim, when totalClaimedReward already holds the just-claimed level, so the
    /// popup shows that level's prize.
    /// </summary>
    void PopUpReward()
    {
        uiLeader.ActiveUnactivePopUp(true, AchievementData.achievementDataCont.ClosePopUpAhcivementButton);
        uiLeader.UpdateRewardPopUpContent(
            AchievementData.achievementDataCont.allAchData[achNumber]["PrizeTypeAch" + achNumber + "Lvl" + totalClaimedReward].ToString(),
            AchievementData.achievementDataCont.allAchData[achNumber]["PrizeVariableAch" + achNumber + "Lvl" + totalClaimedReward].ToString());
            
    }

    public void ClaimReward()
    {
        claimRewardQuota = currentAchLevel - totalClaimedReward;
        if (claimRewardQuota > 0)
        {
            // AchievementData raises the claimed count and updates this card before PopUpReward
            // reads it.
            AchievementData.achievementDataCont.ClaimedReward(achNumber);
            PopUpReward();
        }
    }

    /// <summary>
    /// Sets the Button component's enabled flag, turning clicks on or off without hiding the
    /// button.
    /// </summary>
    public void ButtonActivateCondition(bool cond)
    {
        theClaimButton.enabled = cond;
    }
}
