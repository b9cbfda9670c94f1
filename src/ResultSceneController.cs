using UnityEngine;
using UnityEngine.UI;

public class ResultSceneController : MonoBehaviour
{
    public Text Score, Coin;
    private float theCoin;

    public Button Restart, ads;

    public GameObject doubleCoinIcon;
    public Sprite normalAdsSprite, lockAdsSprite;

    public GoogleAdmobScript adMob;

    // Use this for initialization
    void Awake()
    { }
    void Start()
    { }

    // Update is called once per frame
    void Update()
    {
        // Pressing A does what the ad button does: while it is usable, it asks for the ad that
        // doubles the coins.
        if (Input.GetKeyDown(KeyCode.A) && ads.enabled)
            ShowAds();

    }

    /// <summary>
    /// Resets the ad button to its usable state for each new result.
    /// </summary>
    public void DisplayData(float theScore, float theCoin)
    {
        this.theCoin = theCoin;

        Score.text = Mathf.CeilToInt(theScore).ToString("F0");
        Coin.text = theCoin.ToString("F0");

        ads.image.sprite = normalAdsSprite;
        doubleCoinIcon.SetActive(false);
        Restart.enabled = true;
        ads.enabled = true;

        ads.GetComponent<Image>().sprite = normalAdsSprite;
    }

    public void ShowAds()
    {
        // The callback is set before the request so a finished ad pays out through AdReward.
        adMob.theAdReward = new GoogleAdmobScript.TheAdReward(AdReward);
        ads.enabled = false;
        ads.GetComponent<Image>().sprite = lockAdsSprite;
        adMob.RequestDoubleCoinRewardedVideo();
    }

    void AdReward(float theMultiplier)
    {
        // Only the extra part is added, since the base coins are counted elsewhere; 15 coins with
        // multiplier 2 adds 15.
        int extraCoin = (int)(theCoin * (theMultiplier) - theCoin);

        Coin.text = (theCoin * theMultiplier).ToString("F0");
        doubleCoinIcon.SetActive(true);

        CloudSaveLoadController.theCSLCont.theData.coin += extraCoin;
        CloudSaveLoadController.theCSLCont.SaveData();
    }
}
