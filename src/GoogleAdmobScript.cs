/*
 * Loads and shows rewarded video ads through the shared RewardBasedVideoAd instance and passes the
 * reward amount to whoever set theAdReward. RequestDoubleCoinRewardedVideo starts a load and shows
 * the loading object. The loaded event shows the ad straight away, and the other events hide the
 * loading object again. Start must run before a request, since it initializes the SDK and
 * subscribes the handlers that OnDestroy removes.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class GoogleAdmobScript : MonoBehaviour
{
    /// <summary>
    /// Receives the reward amount as a multiplier. It is invoked without a null check, so it must
    /// be set before any reward arrives.
    /// </summary>
    public delegate void TheAdReward(float theMultiplier);
    public TheAdReward theAdReward;

    private RewardBasedVideoAd rewardBasedVideo;

    public GameObject loading;

    public void Start()
    {
        string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
        MobileAds.Initialize(appId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Events come from the shared RewardBasedVideoAd singleton, which outlives this script, so
        // OnDestroy removes the handlers again.
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }

    private void OnDestroy()
    {
        rewardBasedVideo.OnAdLoaded -= this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= this.HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= this.HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= this.HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Each call issues a new load. The ad appears only when the loaded event fires, not from this
    /// method.
    /// </summary>
    public void RequestDoubleCoinRewardedVideo()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
        loading.SetActive(true);
    }

    /// <summary>
    /// Shows the ad as soon as it loads instead of keeping it for later.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLoaded event received");
        ShowAds();
        loading.SetActive(false);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        loading.SetActive(false);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoOpened event received");
        loading.SetActive(false);
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoStarted event received");
        loading.SetActive(false);
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed event received");
        loading.SetActive(false);
    }

    /// <summary>
    /// The amount arrives as a double and is narrowed to float for theAdReward; the type is only
    /// logged.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        loading.SetActive(false);
        theAdReward((float)amount);
        Debug.Log(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoLeftApplication event received");
    }

    #region ShowAds

    /// <summary>
    /// Also callable directly. It logs instead of showing when no ad is loaded.
    /// </summary>
    public void ShowAds()
    {
        loading.SetActive(false);
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("Ads is not ready");
        }
    }

}


#endregion
