/*
 * Controls the home screen UI: it switches groups of objects on and off for the shop, options,
 * achievements, tutorial and pause panels. It pauses the home screen through GameplayManager while
 * a panel is open and resumes it on close. It also fades the height text colour by stage, shows
 * the launch bar on request, and runs a generic pop-up, a reward pop-up and an Android quit
 * pop-up. The generic pop-up keeps a callback that runs when it closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a colour with the lowest stage that uses it; the list is searched from the end, so entries
/// go in rising level order.
/// </summary>
[System.Serializable]
public class TextColor
{
    public Color theTextColor;
    public int theLevel;
}

public class UILeader : MonoBehaviour
{
    public GameObject theBarObject;
    LaunchBar theBar;
    ShopManager theShopManager;

    public Text theHeight;
    public Button[] allHomeScreenButton;
    public TextColor[] textColorList;

    //PauseStuff
    public GameObject thePauseStuff; //Parent of Pause Stuff

    public GameObject[] theHomeScreenStuff;//Array of Home Screen Stuff

    public GameObject[] theOptionStuff;//Array of Option Stuff

    public GameObject[] theShopStuff;//Array of Shop Stuff

    public GameObject[] achievmentStuff;

    public GameObject[] tutorialStuff;

    /// <summary>
    /// Length in seconds of the fade run by ChangeTextColor.
    /// </summary>
    const float theTimeForTextColorTransition = 0.4f;

    [SerializeField]
    GameObject popUpImage;
    [SerializeField]
    GameObject popUpText;
    [SerializeField]
    GameObject popUpTitleText;
    [SerializeField]
    GameObject popUpObj;
    [SerializeField]
    GameObject quitPopUpObj;
    // State Variable
    System.Action ActivePopUpCallback;


    [SerializeField]
    GameObject commonContent;
    [SerializeField]
    GameObject rewardContent;
    [SerializeField]
    GameObject diamondLogo;
    [SerializeField]
    GameObject coinLogo;
    [SerializeField]
    GameObject prizeText;

    void Awake()
    {
        // LaunchBar and ShopManager are cached once; the bar and height text stay hidden until
        // TakeLauncherBar and activeInfoNumber show them.
        theBar = theBarObject.GetComponentInChildren<LaunchBar>();
        theShopManager = GetComponent<ShopManager>();
        theBarObject.SetActive(false);
        theHeight.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Only on Android does Escape, the back button there, open the quit pop-up; GetKey is true
        // every frame the key is down, so the call repeats while held.
        if (Application.platform != RuntimePlatform.Android)
            return;
        if (Input.GetKey(KeyCode.Escape))
        {
            ActiveUnactiveQuitPopUp(true);
        }
    }

    /// <summary>
    /// Searching from the end, the first entry whose level the stage has reached gives the colour.
    /// For levels [0, 5, 10] and stage 7, the level-5 colour is set.
    /// </summary>
    public void SettextColor(int theStage)
    {
        for (int i = textColorList.Length - 1; i >= 0; i--)
        {
            if (theStage >= textColorList[i].theLevel)
            {
                theHeight.color = textColorList[i].theTextColor;
                break;
            }
        }
    }

    public void changeTextColor(int theStage)
    {

        // Searching from the end, the first entry whose level the stage has reached gives the colour;
        // the fade starts only if that colour is not already shown.
        for (int i = textColorList.Length - 1; i >= 0; i--)
        {
            if (theStage >= textColorList[i].theLevel)
            {
                if (textColorList[i].theTextColor != theHeight.color)
                    StartCoroutine("ChangeTextColor", textColorList[i].theTextColor);
                break;
            }
        }
    }

    /// <summary>
    /// Lerps from the starting colour toward the target in 1/60 s steps; Lerp clamps its factor at
    /// 1, so after about 24 steps (0.4 s) the colour equals the target and the loop ends.
    /// </summary>
    IEnumerator ChangeTextColor(Color theColor)
    {
        Vector4 starting = theHeight.color;
        float theStart = 0.0f;

        while (theHeight.color != theColor)
        {
            theHeight.color = Vector4.Lerp(starting, theColor, theStart / theTimeForTextColorTransition);
            theStart += 0.0166666666666f;
            yield return new WaitForSeconds(0.0166666666666f);
        }
    }

    /// <summary>
    /// Opening the shop hides the home screen group and calls HomeScreenStop, and the matching
    /// close restores both; ShopManager.TurnOnShop runs after the shop objects are active.
    /// </summary>
    public void TurnOnTheShop()
    {
        UISound();

        foreach (GameObject anObject in theShopStuff)
        {
            anObject.SetActive(true);
        }

        TurnOffHomeScreen();

        theShopManager.TurnOnShop();

        GameplayManager.theGpMan.HomeScreenStop();
    }

    public void TurnOffTheShop()
    {
        UISound();

        foreach (GameObject anObject in theShopStuff)
        {
            anObject.SetActive(false);
        }

        TurnOnHomeScreen();

        GameplayManager.theGpMan.HomeScreenResume();
    }

    public void TurnOnOption()
    {
        UISound();

        foreach (GameObject anObject in theOptionStuff)
        {
            anObject.SetActive(true);
        }
        TurnOffHomeScreen();

        GameplayManager.theGpMan.HomeScreenStop();
    }

    public void TurnOffOption()
    {
        UISound();

        foreach (GameObject anObject in theOptionStuff)
        {
            anObject.SetActive(false);
        }

        TurnOnHomeScreen();

        GameplayManager.theGpMan.HomeScreenResume();

        // Volume set in the options panel is saved here, when the panel closes.
        SoundManager.theSoundManager.SaveCurrentVolume();
    }

    /// <summary>
    /// Unlike shop and options, achievements leave the home screen objects visible and only stop
    /// and resume the home screen.
    /// </summary>
    public void TurnOnAchievment()
    {
        UISound();
        foreach (GameObject anObject in achievmentStuff)
        {
            anObject.SetActive(true);
        }
        GameplayManager.theGpMan.HomeScreenStop();

        AchievementData.achievementDataCont.UpdateAchievementLooks();
    }

    public void TurnOffAchievement()
    {
        UISound();
        foreach (GameObject anObject in achievmentStuff)
        {
            anObject.SetActive(false);
        }
        GameplayManager.theGpMan.HomeScreenResume();
    }

    public void TurnOnHomeScreen()
    {
        foreach (GameObject anObject in theHomeScreenStuff)
        {
            anObject.SetActive(true);
        }
        GameplayManager.theGpMan.GlowingPump(true);
    }

    public void TurnOffHomeScreen()
    {
        foreach (GameObject anObject in theHomeScreenStuff)
        {
            anObject.SetActive(false);
        }
        GameplayManager.theGpMan.GlowingPump(false);
    }

    public void TurnOnPauseButton()
    {
        thePauseStuff.SetActive(true);
    }

    public void TurnOffPauseButton()
    {
        UISound();
        thePauseStuff.SetActive(false);
    }

    public void TurnOnTutorial()
    {
        foreach (GameObject anObject in tutorialStuff)
        {
            anObject.SetActive(true);

            // Any tutorial object carrying a TutorialManager is told to open after it is
            // activated.
            if(anObject.GetComponent<TutorialManager>() != null)
            {
                anObject.GetComponent<TutorialManager>().OpenTutorial();
            }
        }

        GameplayManager.theGpMan.HomeScreenStop();
    }

    public void TurnOffTutorial()
    {
        UISound();

        foreach (GameObject anObject in tutorialStuff)
        {
            anObject.SetActive(false);
        }

        GameplayManager.theGpMan.HomeScreenResume();
    }

    public void TurnOnLeaderboard()
    {
        UISound();
        // A false result from ShowLeaderboard brings up the text pop-up asking the player to sign
        // in.
        if(!CloudSaveLoadController.theCSLCont.ShowLeaderboard())
        {
            ActiveUnactivePopUp(true);
            UpdatePopUpContent("Text", "You are not login to Google Play Account" + System.Environment.NewLine + "Please Check your internet connection and your google account" + System.Environment.NewLine + "Thank you");
        }
    }

    /// <summary>
    /// Shows the bar object and returns the cached LaunchBar; DropLauncherBar hides it again.
    /// </summary>
    public LaunchBar TakeLauncherBar()
    {
        theBarObject.SetActive(true);
        return theBar;
    }

    public void activeInfoNumber()
    {
        theHeight.gameObject.SetActive(true);
    }

    public void deActiveInfoNumber()
    {
        theHeight.gameObject.SetActive(false);
    }

    public void DropLauncherBar()
    {
        theBarObject.SetActive(false);
    }

    public void setScore(string theScore)
    {
        theHeight.text = theScore;
    }

    public void UISound()
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.BUTTON);
    }

    /// <summary>
    /// Opening resets the callback to GameplayManager.DoNothing, dropping any callback stored by
    /// the two-argument overload; closing calls the stored callback before resuming. Before any
    /// open the field is null.
    /// </summary>
    public void ActiveUnactivePopUp(bool command)
    {
        popUpObj.SetActive(command);

        if(command) ActivePopUpCallback = GameplayManager.DoNothing;

        if(command)
        {
            GameplayManager.theGpMan.HomeScreenStop();
        } else
        {
            ActivePopUpCallback();
            GameplayManager.theGpMan.HomeScreenResume();
        }
    }

    /// <summary>
    /// Stores Callback on open and close alike; on close the home screen resumes first, then the
    /// callback runs, and the pop-up object is toggled last.
    /// </summary>
    public void ActiveUnactivePopUp(bool command, System.Action Callback)
    {
        ActivePopUpCallback = Callback;
        if (command)
        {
            GameplayManager.theGpMan.HomeScreenStop();
        } else
        {
            GameplayManager.theGpMan.HomeScreenResume();
            ActivePopUpCallback();
        }
        popUpObj.SetActive(command);
    }

    public void UpdatePopUpContent(string command, string textContent)
    {
        commonContent.SetActive(true);
        rewardContent.SetActive(false);

        // "Image" is tested first, so a command containing both words takes the image branch; a
        // command with neither only switches the content panels. The image branch leaves
        // popUpText's text unchanged.
        if (command.Contains("Image"))
        {
            popUpImage.SetActive(true);
            popUpText.SetActive(false);
            popUpTitleText.GetComponent<Text>().text = "BOOM!";
        } else if (command.Contains("Text"))
        {
            popUpImage.SetActive(false);
            popUpText.SetActive(true);
            popUpTitleText.GetComponent<Text>().text = "ATTENTION!";
            popUpText.GetComponent<Text>().text = textContent;
        }
    }

    public void UpdateRewardPopUpContent(string prizeType, string totalReward)
    {
        commonContent.SetActive(false);
        rewardContent.SetActive(true);

        // A prize type with neither word leaves both logos as they were, but the prize text is
        // always written.
        if (prizeType.Contains("Diamond"))
        {
            coinLogo.SetActive(false);
            diamondLogo.SetActive(true);        
        } else if (prizeType.Contains("Coin"))
        {
            coinLogo.SetActive(true);
            diamondLogo.SetActive(false);
        }

        prizeText.GetComponent<Text>().text = totalReward;
    }

    public void ActiveUnactiveQuitPopUp(bool command)
    {
        // While the quit pop-up shows, the home screen Button components are disabled, leaving the
        // objects visible, and re-enabled on close.
        HomeScreenButtonSet(!command);

        if (command)
        {
            GameplayManager.theGpMan.HomeScreenStop();
        } else
        {
            GameplayManager.theGpMan.HomeScreenResume();
        }
        quitPopUpObj.SetActive(command);
    }

    private void HomeScreenButtonSet(bool cond)
    {
        foreach (Button anObject in allHomeScreenButton)
        {
            anObject.enabled = cond;
        }
    }

    public void YesQuitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Goes through ActiveUnactiveQuitPopUp so the buttons are re-enabled and the home screen
    /// resumes.
    /// </summary>
    public void NoQuitButton()
    {
        ActiveUnactiveQuitPopUp(false);
    }
}
