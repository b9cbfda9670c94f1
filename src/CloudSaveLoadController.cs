using UnityEngine;
using RocketPump;

/// <summary>
/// One save controller kept across scenes. It loads the local save, signs in to the games service
/// and passes the high score and achievement unlocks on to it.
/// </summary>
public class CloudSaveLoadController : SaveLoadController
{
    public static CloudSaveLoadController theCSLCont;

    /// <summary>
    /// True once the save is loaded and the sign-in has answered, signed in or not.
    /// </summary>
    public bool DoneLoading;

    protected override void Awake()
    {
        base.Awake();
        if (theCSLCont == null)
        {
            theCSLCont = this;
            LoadLocalData();
            Social.localUser.Authenticate(OnAuthenticated);
        }
        else if (theCSLCont != this)
        {
            Destroy(gameObject);
        }
        // Also runs on a duplicate that has just been flagged for destruction.
        DontDestroyOnLoad(gameObject);
    }

    private void OnAuthenticated(bool success)
    {
        DoneLoading = true;
    }

    public void SaveData()
    {
        SaveLocalData();
    }

    public void ReportScoreToLeaderboard(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, GPGSIds.leaderboard_high_score, (bool success) => { });
        }
    }

    /// <summary>
    /// False when not signed in, so the caller can tell the player why nothing is shown.
    /// </summary>
    public bool ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null id (a level with no entry on the service) is skipped.
    /// </summary>
    public void UnlockAchievement(string id)
    {
        if (Social.localUser.authenticated && id != null)
        {
            Social.ReportProgress(id, 100.0, (bool success) => { });
        }
    }
}
