/*
 * Builds the whole game scene in code: world objects, the gameplay manager with its positions and
 * tuning, the background with its stage and object catalogues, the shop items it puts under
 * Resources, and every UI panel wired to the components that drive it. Build is the single entry
 * point and runs in a fixed order: sound, the gameplay manager, the ad and purchase objects, the
 * UI leader and the shop manager exist before the buttons, sliders and shop pages that bind to
 * them. Stage tables are plain strings that Stage parses into named placeholders, looking up each
 * key's category in a dictionary built from the catalogue prefabs' names. Shop items are
 * registered once, guarded by a lookup of the first rocket's resource path. Many private fields
 * are filled through Set with their names as strings, which the compiler does not check against
 * the components.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;
using static Kit;

/// <summary>
/// The game scene in its plainest working form: the gameplay objects, the stage and object
/// catalogues, the shop items under Resources, and the UI panels, with the values an inspector
/// would hold. World: the camera sees x -2.8..2.8, y -5..5; the pump is tapped at (1.5, -3).
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The pump's collider sits on this layer; GameplayManager.thePumpLayer holds its bit.
    /// </summary>
    const int PumpLayer = 8;

    /// <summary>
    /// Where a tap starts play: the centre of the pump's collider.
    /// </summary>
    public static readonly Vector2 PumpPoint = new Vector2(1.5f, -3f);

    /// <summary>
    /// The rockets of the shop, one row each: every difficulty tier ends with one ADS rocket (price
    /// = ads to watch) and one RP rocket (real money, the store's five prices), as
    /// ShopManager.SortRocketForDisplay expects; 12 rockets fill two pages of 6.
    /// </summary>
    static readonly (string name, RocketDiff diff, PriceType type, int price, float energy, int damage)[] Rockets =
    {
        ("Basic Rocket", RocketDiff.VERYEASY, PriceType.COIN, 0, 600f, 2),
        ("Bottle Rocket", RocketDiff.VERYEASY, PriceType.COIN, 200, 650f, 2),
        ("Soda Rocket", RocketDiff.VERYEASY, PriceType.ADS, 2, 700f, 3),
        ("Jet Rocket", RocketDiff.VERYEASY, PriceType.RP, 4000, 750f, 3),
        ("Comet Rocket", RocketDiff.EASY, PriceType.ADS, 3, 800f, 3),
        ("Star Rocket", RocketDiff.EASY, PriceType.RP, 9000, 850f, 4),
        ("Moon Rocket", RocketDiff.MEDIUM, PriceType.ADS, 4, 900f, 4),
        ("Nova Rocket", RocketDiff.MEDIUM, PriceType.RP, 20000, 950f, 4),
        ("Orbit Rocket", RocketDiff.HARD, PriceType.ADS, 5, 1000f, 5),
        ("Galaxy Rocket", RocketDiff.HARD, PriceType.RP, 38000, 1050f, 5),
        ("Nebula Rocket", RocketDiff.VERYHARD, PriceType.ADS, 6, 1100f, 6),
        ("Cosmo Rocket", RocketDiff.VERYHARD, PriceType.RP, 60000, 1200f, 6),
    };

    /// <summary>
    /// Bases and pumps share these names; the price is the base's.
    /// </summary>
    static readonly (string name, int price)[] BasePumps =
    {
        ("Basic", 0),
        ("Golden", 300),
    };

    /// <summary>
    /// The stages, 10 units tall, each slot "Key x y": a placeholder named after a catalogue
    /// prefab at that local position. Lanes: goodies in the middle (x 0), obstacles at the sides
    /// (x -1.5 or 1.5), birds fly across. A stage whose first PowerUp-or-Diamond slot is a
    /// PowerUp is a power-up stage, so each diamond comes after a power-up.
    /// </summary>
    static readonly string[][] SkyStages =
    {
        new[] { "Sky1", "Bird -1.5 3", "Coin 0 1", "Coin 0 0", "Coin 0 -1" },
        new[] { "Sky2", "Balloon -1.5 2", "Rock 1.5 -2", "Coin 0 2", "Coin 0 -2" },
        new[] { "Sky3", "Meteor 1.5 3", "Alien -1.5 0", "Coin 0 0" },
        new[] { "SkyMagnet", "Magnet 0 3", "Diamond 0 0", "Coin -1.5 1", "Coin -1.5 0", "Coin 1.5 -1" },
        new[] { "SkyShield", "Shield 0 3", "Bird 1.5 0", "Coin 0 -2" },
        new[] { "SkyDoubleCoin", "DoubleCoin 0 3", "Coin 0 1", "Coin 0 0", "Coin 0 -1", "Coin 0 -2" },
        new[] { "SkyCoinRain", "CoinRain 0 3", "Balloon -1.5 0", "Alien 1.5 -2" },
        new[] { "SkyAir", "Air 0 3", "Coin 0 0" },
    };

    /// <summary>
    /// Same slot format and lanes as SkyStages; these feed the Space level, whose catalogue entry
    /// starts at height 400. Every key must be a catalogue prefab's name, since Stage looks it up
    /// in a dictionary and an unknown key throws.
    /// </summary>
    static readonly string[][] SpaceStages =
    {
        new[] { "Space1", "Alien 1.5 2", "Coin 0 0", "Coin 0 -1" },
        new[] { "Space2", "Bird 1.5 3", "Rock -1.5 -1", "Coin 0 1" },
        new[] { "Space3", "Meteor -1.5 3", "Balloon 1.5 0", "Coin 0 -2" },
        new[] { "SpaceMagnet", "Magnet 0 3", "Diamond 0 0", "Coin 1.5 0", "Coin -1.5 -2" },
        new[] { "SpaceShield", "Shield 0 3", "Alien -1.5 0" },
        new[] { "SpaceDoubleCoin", "DoubleCoin 0 3", "Coin 0 0", "Coin 0 -1" },
        new[] { "SpaceCoinRain", "CoinRain 0 3", "Bird -1.5 0", "Rock 1.5 -2" },
        new[] { "SpaceAir", "Air 0 3", "Coin 0 -1" },
    };

    /// <summary>
    /// Pre-fight (boss warning at the centre), fight (the boss) and post-fight stages of a level.
    /// </summary>
    static string[][] BossStages(string level)
    {
        // The three rows must stay in this order because BuildBackground reads them by index as
        // pre-fight, fight and post-fight. For level "Sky" the stage prefabs are named
        // SkyBossWarning, SkyBossFight and SkyBossDone.
        return new[]
        {
            new[] { level + "BossWarning", "WarningRemote 0 0", "Coin 0 -2" },
            new[] { level + "BossFight", "Boss 0 2" },
            new[] { level + "BossDone", "Coin 0 1", "Coin 0 0", "Coin 0 -1" },
        };
    }

    /// <summary>
    /// Steps that use a local made earlier (sound, gm, adMob, unityIAP, leader, shop) must stay
    /// after it; BuildShop comes last because it takes six of them.
    /// </summary>
    public static void Build()
    {
        MainCamera();

        // The cloud save controller is only added; none of its fields are set here.
        Obj("CloudSaveLoadController").AddComponent<CloudSaveLoadController>();

        // Resources outlive scenes (until a tear-down), so the shop items are made once.
        if (Resources.Load("Prefab/Rocket/" + Rockets[0].name) == null)
            RegisterShopItems();

        // Sound is built before the UI because the pause, resume and option controls bind to its
        // methods, and its slider fields are filled there.
        SoundManager sound = BuildSound();
        // Its scroll rect, rows and close button are filled later, once the achievement panel
        // exists.
        AchievementData achievementData = Obj("AchievementData").AddComponent<AchievementData>();

        GameObject gameplay = Obj("GameplayManager");
        // ResourcesToPrefabManager shares the GameplayManager's object; the shop reaches it
        // through gm.gameObject, passed as ResourceToPrefab in BuildShop.
        gameplay.AddComponent<ResourcesToPrefabManager>();
        GameplayManager gm = gameplay.AddComponent<GameplayManager>();

        // The pumping screen holds the launch pad; it drops away at take-off.
        GameObject pumping = Obj("PumpingScreen");
        // The pumping screen is a BarParent with no on-screen objects, and is handed to the
        // background as its boom foreground.
        BarParent pumpingBar = pumping.AddComponent<BarParent>();
        pumpingBar.theOnScreenObject = new List<InGameObject>();
        gm.pumpingScreen = pumping;
        // These three are children of the pumping screen, so they move with it: the base at y
        // -3.5, the rocket above it at -1.7, and the pump at PumpPoint so a tap at (1.5, -3) lands
        // on it.
        gm.theStartingBasePosition = Obj("BasePosition", pumping, 0f, -3.5f);
        gm.theStartingRocketPumpingPosition = Obj("RocketPosition", pumping, 0f, -1.7f);
        gm.theStartingPumpPosition = Obj("PumpPosition", pumping, PumpPoint.x, PumpPoint.y);

        // Flight positions hang from their own root rather than the pumping screen, so they stay
        // put when that screen drops away.
        GameObject positions = Obj("FlightPositions");
        gm.finalPumpRocketPosition = Obj("FinalRocketPosition", positions, 0f, -2.5f);
        gm.bossFightPosition = Obj("BossFightPosition", positions, 0f, 2.5f);
        gm.rocketWhenBossFightPosition = Obj("RocketBossFightPosition", positions, 0f, -2.5f);
        // The fall position at y -8 lies below the camera's bottom edge at -5.
        gm.theFallWhenDiePopsiton = Obj("FallPosition", positions, 0f, -8f);

        // The pumping-stage air loss rate of 0.1 is a tenth of the flying-stage rate of 1.
        gm.theCountdown = 3f;
        gm.pumpingStageAirLossRate = 0.1f;
        gm.flyingStageAirLossRate = 1f;
        gm.flyingStageAirLossValue = 1f;
        // A layer mask, not a layer index: 1 << 8 is 256, the bit for the layer Pump puts each
        // pump's collider on.
        gm.thePumpLayer = 1 << PumpLayer;

        // The pumping screen's BarParent goes in so the background can list it among its boom
        // foregrounds.
        TheBackGround background = BuildBackground(pumpingBar);
        gm.theBG = background;

        // Birds turn round on these walls at the screen edges.
        GameObject walls = Obj("SideWalls");
        // Each wall sits on a camera edge, x -2.8 or 2.8, with a box 0.2 wide and 80 tall, far
        // more than the 10-unit view, so a bird meets it at any height.
        foreach ((string name, float x) in new[] { ("Left", -2.8f), ("Right", 2.8f) })
        {
            GameObject wall = Obj(name, walls, x, 0f);
            wall.tag = "SideWall";
            Box(wall, 0.2f, 80f);
        }

        // The markers live apart from the WarningManager, whose children are its pooled warnings.
        GameObject warningPositions = Obj("WarningPositions");
        // The four markers sit just inside the view: x -2.5 and 2.5 against edges at 2.8, y -4.5
        // and 4.5 against edges at 5.
        WarningManager warnings = Obj("WarningManager").AddComponent<WarningManager>();
        warnings.theLeftPos = Obj("LeftWarning", warningPositions, -2.5f, 0f);
        warnings.theRightPos = Obj("RightWarning", warningPositions, 2.5f, 0f);
        warnings.TheBotPos = Obj("BottomWarning", warningPositions, 0f, -4.5f);
        warnings.theTopPos = Obj("TopWarning", warningPositions, 0f, 4.5f);
        // Only a sprite is added to this prefab; the Warning art is what it shows.
        GameObject smallWarning = EngineHost.Prefab("SmallWarning");
        smallWarning.AddComponent<SpriteRenderer>().sprite = Art("Warning");
        warnings.SmallWarningPrefab = smallWarning;

        GameObject jumpInObject = Obj("JumpInManager");
        JumpInManager jumpIn = jumpInObject.AddComponent<JumpInManager>();
        // Jump-in points at y 7 and -7, two units beyond the view's top and bottom edges.
        jumpIn.top = Obj("JumpInTop", jumpInObject, 0f, 7f);
        jumpIn.bot = Obj("JumpInBottom", jumpInObject, 0f, -7f);
        // The only jump-in prefab is MeteorMain; stages place the "Meteor" key object made by
        // MeteorKey, and that name plus "Main" names this one.
        jumpIn.TheJumpInObjectCatalouge = new[] { MeteorMain() };

        // One AdMob object and one IAP object, later shared by the result panel, the ad loading
        // panel and the shop.
        GoogleAdmobScript adMob = Obj("AdMob").AddComponent<GoogleAdmobScript>();
        UnityIAP unityIAP = Obj("UnityIAP").AddComponent<UnityIAP>();

        // ---- UI ----
        GameObject canvas = UI("Canvas", null);
        // UILeader and ShopManager sit on the canvas itself; every panel below is a child of it.
        UILeader leader = canvas.AddComponent<UILeader>();
        ShopManager shop = canvas.AddComponent<ShopManager>();
        gm.theUILeader = leader;

        GameObject home = UI("HomeScreen", canvas);
        Label("Title", home, "HOME");
        Label("TapHint", home, "Tap the pump to play");
        // Each of the five home buttons calls one UILeader opener.
        leader.allHomeScreenButton = new[]
        {
            Press("Shop", home, leader.TurnOnTheShop),
            Press("Option", home, leader.TurnOnOption),
            Press("Achievement", home, leader.TurnOnAchievment),
            Press("Tutorial", home, leader.TurnOnTutorial),
            Press("Leaderboard", home, leader.TurnOnLeaderboard),
        };
        leader.theHomeScreenStuff = new[] { home };

        // The height readout starts at "0" and sits on the canvas outside every panel.
        leader.theHeight = Label("Height", canvas, "0");
        // Stages count from 1 (level 0 is stage 1): the home screen sets stage 1, a boss win the
        // stage of the level it leads into.
        leader.textColorList = new[]
        {
            new TextColor { theLevel = 1, theTextColor = Color.white },
            new TextColor { theLevel = 2, theTextColor = new Color(1f, 0.92f, 0.016f, 1f) },
            new TextColor { theLevel = 3, theTextColor = new Color(0f, 1f, 1f, 1f) },
        };

        GameObject flightBar = UI("FlightBar", canvas);
        // The in-flight air bar is horizontal, unlike the base's vertical pumping bar, and has an
        // empty layer array where the base bar has three threshold layers.
        LaunchBar airBar = flightBar.AddComponent<LaunchBar>();
        airBar.Horizontal = true;
        airBar.theIndicator = Picture("AirFill", flightBar, "AirBar").gameObject;
        airBar.theBonusIndicator = Picture("BonusFill", flightBar, "BonusAirBar").gameObject;
        airBar.theBarLayer = new GameObject[0];
        leader.theBarObject = flightBar;

        GameObject countDownObject = UI("CountDown", canvas);
        CountDownManager countDown = countDownObject.AddComponent<CountDownManager>();
        // Index order is GO!, 1, 2, 3, so theNumber[n] holds the label showing n, with GO! at
        // index 0; all four start hidden.
        countDown.theNumber = new[]
        {
            Label("CountGo", countDownObject, "GO!", false).gameObject,
            Label("Count1", countDownObject, "1", false).gameObject,
            Label("Count2", countDownObject, "2", false).gameObject,
            Label("Count3", countDownObject, "3", false).gameObject,
        };
        // The false argument creates the object inactive, as with the hidden panels and labels
        // throughout Build.
        countDown.theTapIcon = Picture("TapIcon", countDownObject, "TapToPump", false).gameObject;

        // The boss warning text is a canvas label but is handed to WarningManager.
        warnings.bossWarning = Label("BossWarning", canvas, "WARNING!", false).gameObject;

        // This button is given two actions: the game's pause toggle and the sound manager's pause
        // hook. It starts hidden and is kept in thePauseStuff.
        Button pause = Press("Pause", canvas, gm.PauseResumeGame, sound.PausedTheGame);
        pause.gameObject.SetActive(false);
        leader.thePauseStuff = pause.gameObject;
        GameObject pauseMenu = UI("PauseMenu", canvas, false);
        Label("PausedText", pauseMenu, "PAUSED");
        // Resume calls the same PauseResumeGame as the pause button; only the sound call differs.
        Press("Resume", pauseMenu, gm.PauseResumeGame, sound.ResumeTheGame);
        Press("Quit", pauseMenu, gm.QuitGame);
        gm.thePauseObject = pauseMenu;

        // The pop-up has two bodies: CommonContent, shown by default, and RewardContent, created
        // hidden, holding the prize icons and amount.
        GameObject popUp = UI("PopUp", canvas, false);
        Text popUpTitle = Label("PopUpTitle", popUp, "ATTENTION!");
        GameObject commonContent = UI("CommonContent", popUp);
        Image popUpImage = Picture("PopUpImage", commonContent, "Boom");
        Text popUpText = Label("PopUpText", commonContent, "");
        GameObject rewardContent = UI("RewardContent", popUp, false);
        Image diamondLogo = Picture("PrizeDiamond", rewardContent, "Diamond");
        Image coinLogo = Picture("PrizeCoin", rewardContent, "Coin");
        Text prizeText = Label("PrizeText", rewardContent, "0");
        // Close goes through UILeader.ActiveUnactivePopUp(false) rather than hiding the object
        // directly.
        Press("PopUpClose", popUp, () => leader.ActiveUnactivePopUp(false));
        // Set takes field names as strings, so each must match a field of UILeader exactly; a
        // misspelt name is not caught at compile time.
        Set(leader, "popUpImage", popUpImage.gameObject);
        Set(leader, "popUpText", popUpText.gameObject);
        Set(leader, "popUpTitleText", popUpTitle.gameObject);
        Set(leader, "popUpObj", popUp);
        Set(leader, "commonContent", commonContent);
        Set(leader, "rewardContent", rewardContent);
        Set(leader, "diamondLogo", diamondLogo.gameObject);
        Set(leader, "coinLogo", coinLogo.gameObject);
        Set(leader, "prizeText", prizeText.gameObject);

        GameObject quitPopUp = UI("QuitPopUp", canvas, false);
        Label("QuitText", quitPopUp, "Quit the game?");
        // Yes and No both go to UILeader, which gets the pop-up object through its quitPopUpObj
        // field.
        Press("QuitYes", quitPopUp, leader.YesQuitButton);
        Press("QuitNo", quitPopUp, leader.NoQuitButton);
        Set(leader, "quitPopUpObj", quitPopUp);

        GameObject resultPanel = UI("Result", canvas, false);
        // ResultSceneController lives on its panel and gets its labels, buttons, ad sprites and
        // the AdMob object here; gm reaches it through theResultScene.
        ResultSceneController result = resultPanel.AddComponent<ResultSceneController>();
        Label("ResultTitle", resultPanel, "RESULT");
        result.Score = Label("ResultScore", resultPanel, "0");
        result.Coin = Label("ResultCoins", resultPanel, "0");
        result.Restart = Press("Restart", resultPanel, gm.RestartFlying);
        // The double-coin ad button starts with the WatchAd sprite; normalAdsSprite and
        // lockAdsSprite are the two looks it can be given.
        result.ads = Press("DoubleCoinAds", resultPanel, "WatchAd", result.ShowAds);
        result.doubleCoinIcon = Picture("DoubleCoinIcon", resultPanel, "DoubleCoin", false).gameObject;
        result.normalAdsSprite = Art("WatchAd");
        result.lockAdsSprite = Art("WatchAdLocked");
        result.adMob = adMob;
        gm.theResultScene = result;

        GameObject option = UI("OptionPanel", canvas, false);
        OptionManager optionManager = option.AddComponent<OptionManager>();
        Label("OptionTitle", option, "OPTION");
        // Both sliders start at 1, the value BuildSound gives theSFXVolume and theBGMVolume; each
        // change calls its volume setter and MuteSpriteOff.
        sound.TheSFXVolumeSlider = Slide("SFXSlider", option, 1f, sound.ChangeSFXVolume, optionManager.MuteSpriteOff);
        sound.theBGMVolumeSlider = Slide("BGMSlider", option, 1f, sound.ChangeBGMVolume, optionManager.MuteSpriteOff);
        // Only the mute button's Image is kept, starting on the MuteOff sprite; muteOn and muteOff
        // are the two sprites for it.
        optionManager.theMuteButton = Press("Mute", option, "MuteOff", optionManager.MuteButton).image;
        optionManager.muteOn = Art("MuteOn");
        optionManager.muteOff = Art("MuteOff");
        Press("OptionClose", option, leader.TurnOffOption);
        leader.theOptionStuff = new[] { option };

        GameObject achievement = UI("AchievementPanel", canvas, false);
        Label("AchievementTitle", achievement, "ACHIEVEMENT");
        // The rows sit in a content object under the scroll rect; the cast below relies on UI
        // objects carrying a RectTransform.
        ScrollRect achievementScroll = UI("AchievementScroll", achievement).AddComponent<ScrollRect>();
        GameObject achievementRows = UI("AchievementRows", achievementScroll.gameObject);
        achievementScroll.content = (RectTransform)achievementRows.transform;
        // Ten rows, indexed 0 to 9; each index becomes that row's achNumber, and row 8 gets a
        // fixed title.
        var rows = new LoadAchievementComponent[10];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = AchievementRow(i, achievementRows, leader);
        achievementData.theAchievementRect = achievementScroll;
        achievementData.theAchievementList = rows;
        achievementData.closeAchievementButton = Press("AchievementClose", achievement, leader.TurnOffAchievement);
        leader.achievmentStuff = new[] { achievement };
        // The first achievement row is also handed to the gameplay manager as AchievementShit.
        gm.AchievementShit = rows[0];

        GameObject tutorial = UI("TutorialPanel", canvas, false);
        TutorialManager tutorialManager = tutorial.AddComponent<TutorialManager>();
        // The preview starts on Tutorial1, the first of the sprites Range(1, 5) yields, Tutorial1
        // to Tutorial5.
        Image tutorialImage = Picture("TutorialImage", tutorial, "Tutorial1");
        Press("TutorialBack", tutorial, tutorialManager.BackTutorialButton);
        Press("TutorialNext", tutorial, tutorialManager.NextTutorialButton);
        Press("TutorialClose", tutorial, leader.TurnOffTutorial);
        Set(tutorialManager, "tutorialPreviewImg", tutorialImage);
        Set(tutorialManager, "tutorialImg", Enumerable.Range(1, 5).Select(i => Art("Tutorial" + i)).ToArray());
        tutorialManager.theUILeader = leader;
        leader.tutorialStuff = new[] { tutorial };

        GameObject adLoading = UI("AdLoading", canvas, false);
        LoadingAds loadingAds = adLoading.AddComponent<LoadingAds>();
        // LoadingAds gets its text, image and two-frame sprite array through Set; the text starts
        // at "Loading .".
        Set(loadingAds, "loadingText", Label("AdLoadingText", adLoading, "Loading ."));
        Set(loadingAds, "loadingImg", Picture("AdLoadingImage", adLoading, "Loading1"));
        Set(loadingAds, "loadingSprite", new[] { Art("Loading1"), Art("Loading2") });
        // The loading panel is handed to the AdMob object.
        adMob.loading = adLoading;

        // The shop is built last: it needs the canvas, leader, shop manager, gameplay manager,
        // AdMob and IAP objects made above.
        BuildShop(canvas, leader, shop, gm, adMob, unityIAP);
    }

    // ---- sound ----

    static SoundManager BuildSound()
    {
        GameObject soundObject = Obj("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        // One audio source for effects and two for music.
        sound.sfxSource = Obj("SFXSource", soundObject).AddComponent<AudioSource>();
        sound.musicSource = new[]
        {
            Obj("MusicSource1", soundObject).AddComponent<AudioSource>(),
            Obj("MusicSource2", soundObject).AddComponent<AudioSource>(),
        };
        // The button click clip is kept apart from the effects catalogue.
        sound.theUISound = Clip("sfx_button");
        // One entry per TheSFXSounClipList value except UNDEFINED, each loading a clip named
        // "sfx_" plus the lowercased value, so BOSSHIT loads "sfx_bosshit"; a new enum value needs
        // a clip of the matching name. ToLowerInvariant keeps the name the same under every
        // locale, where a Turkish culture would lower "I" to a dotless i.
        sound.theSoundSFXCatalouge = Enum.GetValues<TheSFXSounClipList>()
            .Where(s => s != TheSFXSounClipList.UNDEFINED)
            .Select(s => new TheSounds { theType = s, theClip = Clip("sfx_" + s.ToString().ToLowerInvariant()) })
            .ToArray();
        // Music for levels 1 to 3, the same level numbers the height text colours use in Build.
        sound.theBGM = new[]
        {
            new TheBGMandLevel { theBGM = Clip("bgm_sky"), theLevel = 1 },
            new TheBGMandLevel { theBGM = Clip("bgm_space"), theLevel = 2 },
            new TheBGMandLevel { theBGM = Clip("bgm_deep_space"), theLevel = 3 },
        };
        // Volumes start full, matching the option sliders' starting value of 1.
        sound.theBGMVolume = 1f;
        sound.theSFXVolume = 1f;
        return sound;
    }

    // ---- achievements ----

    /// <summary>
    /// One row: texts, progress slider, prize icon and the claim button (the row's only Button).
    /// Row 8 (Facebook) is never set up by AchievementData, so it keeps these texts.
    /// </summary>
    static LoadAchievementComponent AchievementRow(int i, GameObject parent, UILeader leader)
    {
        // Every child name carries the row index, so the ten rows' children have distinct names.
        GameObject row = UI("AchievementRow" + i, parent);
        LoadAchievementComponent component = row.AddComponent<LoadAchievementComponent>();
        // Only row 8 starts with a title; the other rows start blank.
        Set(component, "achTitle", Label("AchTitle" + i, row, i == 8 ? "SHARE ON FACEBOOK" : ""));
        Set(component, "achDesc", Label("AchDesc" + i, row, ""));
        // The progress slider starts at 0.
        Set(component, "slider", Slide("AchSlider" + i, row, 0f));
        Set(component, "sliderProg", Label("AchProgress" + i, row, ""));
        Set(component, "prize", Label("AchPrize" + i, row, ""));
        // The prize icon starts as Coin; coinIcon and diamondIcon are the two sprites it can show.
        component.theUnitIcon = Picture("AchPrizeIcon" + i, row, "Coin");
        component.coinIcon = Art("Coin");
        component.diamondIcon = Art("Diamond");
        // The claim button uses the ClaimButton sprite and calls ClaimReward; its Image becomes
        // buyButtonImg and its CLAIM text is a hidden child of the button.
        Button claim = Press("Claim" + i, row, "ClaimButton", component.ClaimReward);
        Set(component, "claimText", Label("ClaimText" + i, claim.gameObject, "CLAIM", false).gameObject);
        Set(component, "buyButtonImg", claim.image);
        Set(component, "uiLeader", leader);
        // achNumber ties the row to its index in theAchievementList.
        Set(component, "achNumber", i);
        return component;
    }

    // ---- shop ----

    static void BuildShop(GameObject canvas, UILeader leader, ShopManager shop, GameplayManager gm, GoogleAdmobScript adMob, UnityIAP unityIAP)
    {
        // The previews are world objects, placed by ShopManager at the anchor's viewport point.
        GameObject previewStage = Obj("ShopPreview", null, 0f, 0f, false);
        // The rocket preview is active under a stage that starts inactive, while the base-and-pump
        // preview starts inactive itself, so the rocket view is the one shown first.
        GameObject rocketPreview = Obj("RocketPreview", previewStage);
        GameObject basePumpPreview = Obj("BasePumpPreview", previewStage, 0f, 0f, false);
        foreach ((string name, int price) in BasePumps)
        {
            // Child 0 is the base's armature, child 1 the pump's.
            GameObject entry = Obj(name, basePumpPreview);
            // The base look sits at the entry's origin and the pump look 1.5 to its right, the
            // same horizontal offset as the pump from the base in play.
            Armature(name + "BaseLook", entry);
            Armature(name + "PumpLook", entry, 1.5f, 0f);
        }

        GameObject panel = UI("ShopPanel", canvas, false);
        Label("ShopTitle", panel, "SHOP");
        // Close hides the panel through UILeader and resets the shop through TurnOffAll.
        Press("ShopClose", panel, leader.TurnOffTheShop, shop.TurnOffAll);
        // The rocket tab starts on the active sprite and the base tab on the inactive one,
        // matching the rocket background shown and the base background and list hidden.
        Button rocketTab = Press("RocketTab", panel, "TabActive", shop.RocketShopButton);
        Button baseTab = Press("BaseTab", panel, "TabInactive", shop.BasePumpButton);
        GameObject rocketBG = Picture("RocketBG", panel, "RocketShopBG").gameObject;
        GameObject baseBG = Picture("BaseBG", panel, "BaseShopBG", false).gameObject;

        // A point anchor, half way across and 60% up the panel; ShopManager places the world
        // preview at its viewport point.
        GameObject anchor = UI("ShopAnchor", panel);
        ((RectTransform)anchor.transform).anchorMin = new Vector2(0.5f, 0.6f);
        ((RectTransform)anchor.transform).anchorMax = new Vector2(0.5f, 0.6f);

        // One page is as wide as this area; the two lists share the scrollbar.
        GameObject pageArea = UI("ShopPageArea", panel);
        ((RectTransform)pageArea.transform).sizeDelta = new Vector2(800f, 600f);
        // One scrollbar serves both lists; each list's end-drag calls its own handler.
        Scrollbar scrollbar = UI("ShopScrollbar", panel).AddComponent<Scrollbar>();
        ScrollRect rocketList = ScrollList("RocketList", pageArea, "RocketPages", scrollbar, shop.DropTheMouseRocket);
        ScrollRect baseList = ScrollList("BaseList", pageArea, "BasePumpPages", scrollbar, shop.DropTheMouseBasePump);
        // The base list starts hidden, so the rocket list alone drives the scrollbar at first.
        baseList.gameObject.SetActive(false);

        // These detail widgets and the Buy, Equip and WatchAds buttons are shared: every slot of
        // both page templates gets the same ones.
        Text itemName = Label("ItemName", panel, "");
        GameObject pricePreview = UI("PricePreview", panel);
        Image priceLogo = Picture("PriceLogo", pricePreview, "CoinLogo");
        Text itemPrice = Label("ItemPrice", pricePreview, "");
        GameObject energyPreview = UI("EnergyPreview", panel);
        Text itemEnergy = Label("ItemEnergy", energyPreview, "");
        GameObject buy = Press("Buy", panel, shop.CheckingItemAvailability).gameObject;
        GameObject equip = Press("Equip", panel, shop.EquipedItem).gameObject;
        GameObject watchAds = Press("WatchAds", panel, shop.WatchAdsForItem).gameObject;

        GameObject wallet = UI("Wallet", panel);
        // The wallet starts on coins; ShopManager can switch its icon to adsSprite and its texts
        // through the fields set below.
        Image walletIcon = Picture("WalletIcon", wallet, "CoinIcon");
        Text walletTotal = Label("WalletTotal", wallet, "0");
        Text walletDesc = Label("WalletDesc", wallet, "MY COIN");

        // Two pop-ups: YesNo confirms a purchase through BuyItemFunction, OK only closes.
        GameObject yesNo = UI("YesNoPopUp", panel, false);
        Label("YesNoText", yesNo, "");
        Press("Yes", yesNo, shop.BuyItemFunction);
        Press("No", yesNo, shop.CloseYesNoPopUp);
        GameObject ok = UI("OKPopUp", panel, false);
        Label("OKText", ok, "");
        Press("OK", ok, shop.CloseOKPopUp);

        // A page template of 6 slots; ShopManager clones it once per page and hides it. In a
        // slot, child 0 is the item (Image, ShopPages, Button); the item's child 0 is the equipped
        // frame and child 1 the highlight frame.
        RectTransform Page(string name, ScrollRect list, string itemPrefix, string itemType)
        {
            // The template page is made under the list's content, the same parent its clones go
            // into.
            GameObject page = UI(name, list.content.gameObject);
            // Six slots per page, numbered 1 to 6, matching iconPerPage.
            for (int s = 1; s <= 6; s++)
            {
                GameObject slot = UI(itemPrefix + "Slot" + s, page);
                Image item = Picture(itemPrefix + s, slot, "EmptySlot");
                GameObject equipFrame = Picture("EquippedFrame", item.gameObject, "EquippedFrame", false).gameObject;
                GameObject clickFrame = Picture("HighlightFrame", item.gameObject, "HighlightFrame", false).gameObject;
                // ShopPages is added after both frames exist, so the item's children stay in the
                // order equipped frame, highlight frame.
                ShopPages pages = item.gameObject.AddComponent<ShopPages>();
                // Thirteen fields are set by name; itemType also decides below which preview a
                // click updates.
                Set(pages, "itemName", itemName);
                Set(pages, "itemPrice", itemPrice);
                Set(pages, "itemEnergy", itemEnergy);
                Set(pages, "itemPriceLogo", priceLogo);
                Set(pages, "shopManager", shop);
                Set(pages, "itemType", itemType);
                Set(pages, "rocketViewParent", rocketPreview);
                Set(pages, "basePumpViewParent", basePumpPreview);
                Set(pages, "buyButton", buy);
                Set(pages, "equipButton", equip);
                Set(pages, "watchAdsButton", watchAds);
                Set(pages, "equipFrame", equipFrame);
                Set(pages, "clickFrame", clickFrame);
                Button press = item.gameObject.AddComponent<Button>();
                // Only the exact string "Rocket" selects the rocket preview; any other type,
                // "Base" here, gets the base-and-pump preview.
                if (itemType == "Rocket")
                    press.onClick.AddListener(pages.UpdateRocketPreviewElement);
                else
                    press.onClick.AddListener(pages.UpdateBasePumpPreviewElement);
            }
            // The returned RectTransform is the template ShopManager clones per page.
            return (RectTransform)page.transform;
        }

        shop.theBar = scrollbar;
        shop.theRocketRect = rocketList;
        shop.theBasePumpRect = baseList;
        // The 800 by 600 page area is the width reference for one page.
        shop.AnchorOfUniverse = pageArea;
        shop.theShopAnchor = (RectTransform)anchor.transform;
        // The whole world preview stage goes in as theShopObject.
        shop.theShopObject = previewStage;
        shop.rocketItemParentObj = rocketList.content;
        // Each list gets its template page and the content it clones into; Page puts the template
        // under that same content.
        shop.rocketItemObj = Page("RocketPage", rocketList, "RocketItem", "Rocket");
        shop.baseItemParentObj = baseList.content;
        shop.baseItemObj = Page("BasePage", baseList, "BaseItem", "Base");
        // Snap speed and drag sensitivity for the paged lists; iconPerPage must equal the six
        // slots Page makes, so 12 rockets fill two pages.
        shop.snapSpeed = 10f;
        shop.moveSensitivity = 100f;
        shop.iconPerPage = 6;
        shop.yesNoPopUp = yesNo;
        shop.okPopUp = ok;
        shop.listRocket = rocketList.gameObject;
        shop.listBasePump = baseList.gameObject;
        shop.rocketBG = rocketBG;
        shop.baseBG = baseBG;
        shop.adMob = adMob;
        // ResourceToPrefab is the gameplay object because ResourcesToPrefabManager was added there
        // in Build.
        shop.ResourceToPrefab = gm.gameObject;
        // From here the fields are set by name, so their strings must match ShopManager's fields
        // exactly.
        Set(shop, "rocketItemParent", rocketList.content.gameObject);
        Set(shop, "basePumpItemParent", baseList.content.gameObject);
        Set(shop, "rocketItemParentPreview", rocketPreview);
        Set(shop, "basePumpItemParentPreview", basePumpPreview);
        Set(shop, "unityIAP", unityIAP.gameObject);
        Set(shop, "priceLogo", priceLogo);
        // Three price logos, one for each price type in Rockets: coin, ads and real money (RP).
        Set(shop, "coinLogo", Art("CoinLogo"));
        Set(shop, "adsLogo", Art("AdsLogo"));
        Set(shop, "rpLogo", Art("RpLogo"));
        Set(shop, "pricePreview", pricePreview);
        Set(shop, "energyPreview", energyPreview);
        Set(shop, "totalCoinAdsDisplay", walletTotal);
        Set(shop, "descCoinAdsDisplay", walletDesc);
        Set(shop, "adsCoinImg", walletIcon);
        // Wallet icons for coins and for ads, swapped into adsCoinImg.
        Set(shop, "coinSprite", Art("CoinIcon"));
        Set(shop, "adsSprite", Art("AdsIcon"));
        // The tab images and the two tab sprites let ShopManager mark the chosen tab.
        Set(shop, "rocketBtnImg", rocketTab.image);
        Set(shop, "basePumpBtnImg", baseTab.image);
        Set(shop, "activeBtnImg", Art("TabActive"));
        Set(shop, "nonActiveBtnImg", Art("TabInactive"));
        // Serialized though hidden in the inspector: empty lists and strings, as Unity makes them.
        shop.sortedAchRocket = new List<GameObject>();
        shop.sortedRpRocket = new List<GameObject>();
        shop.sortedCoinRocket = new List<GameObject>();
        shop.sortedDiamondRocket = new List<GameObject>();
        shop.sortedAdsRocket = new List<GameObject>();
        shop.wannaBuyItemName = "";
        shop.wannaBuyItemType = "";
        // UnityIAP gets the shop back, so the two hold references to each other.
        unityIAP.shopManager = shop;

        // The preview stage is listed with the panel so the world previews are toggled along with
        // it.
        leader.theShopStuff = new[] { panel, previewStage };
    }

    /// <summary>
    /// A horizontal list: the scroll rect, its content (the pages' parent) at the rect's origin,
    /// the shared scrollbar, and the end-drag handler.
    /// </summary>
    static ScrollRect ScrollList(string name, GameObject parent, string contentName, Scrollbar bar, UnityEngine.Events.UnityAction endDrag)
    {
        ScrollRect list = UI(name, parent).AddComponent<ScrollRect>();
        // The content is a UI child of the list, and the cast requires it to carry a
        // RectTransform.
        list.content = (RectTransform)UI(contentName, list.gameObject).transform;
        // Every list made here takes whatever bar is passed in; BuildShop passes one bar to both.
        list.horizontalScrollbar = bar;
        list.onEndDrag.AddListener(endDrag);
        return list;
    }

    /// <summary>
    /// Rockets, bases and pumps under Resources/Prefab, and their shop logos (locked and unlocked
    /// logos both carry the item's name, which the shop uses as the item key).
    /// </summary>
    static void RegisterShopItems()
    {
        // Build's guard looks up only the first rocket's prefab path, so this method registers
        // every item in one pass. Each rocket gives three resources, e.g. "Prefab/Rocket/Basic
        // Rocket", with the same art under both logo folders.
        foreach (var rocket in Rockets)
        {
            EngineHost.RegisterResource("Prefab/Rocket/" + rocket.name, Rocket(rocket.name, rocket.diff, rocket.type, rocket.price, rocket.energy, rocket.damage));
            EngineHost.RegisterResource("RocketShopLogo/" + rocket.name, Art(rocket.name));
            EngineHost.RegisterResource("LockedRocketShopLogo/" + rocket.name, Art(rocket.name));
        }
        // Four per base-and-pump name: two prefabs with the same name in different folders, and
        // two logos; Golden gives "Prefab/Base/Golden" and "Prefab/Pump/Golden".
        foreach ((string name, int price) in BasePumps)
        {
            EngineHost.RegisterResource("Prefab/Base/" + name, Base(name, price));
            EngineHost.RegisterResource("Prefab/Pump/" + name, Pump(name));
            EngineHost.RegisterResource("BasePumpLogo/" + name, Art(name));
            EngineHost.RegisterResource("LockedBasePumpLogo/" + name, Art(name));
        }
    }

    /// <summary>
    /// A rocket: the armature first (StandartRocket takes the first one), a magnet field
    /// (inactive until the power-up), and the power-up effects.
    /// </summary>
    static GameObject Rocket(string name, RocketDiff diff, PriceType type, int price, float energy, int damage)
    {
        GameObject root = EngineHost.Prefab(name);
        // The Player tag and a 0.8 by 1.6 box on the root make it the rocket's collider.
        root.tag = "Player";
        Box(root, 0.8f, 1.6f);
        Armature("RocketLook", root);
        // The magnet field is a 5 by 5 box tagged Magnet, created inactive.
        GameObject magnet = Obj("MagnetField", root, 0f, 0f, false);
        magnet.tag = "Magnet";
        Box(magnet, 5f, 5f);
        // The three effect children start inactive and RocketEffectController gets each through
        // its own field.
        GameObject effects = Obj("Effects", root);
        RocketEffectController effect = effects.AddComponent<RocketEffectController>();
        effect.Magnet = Obj("MagnetEffect", effects, 0f, 0f, false);
        effect.doubleCoin = Obj("DoubleCoinEffect", effects, 0f, 0f, false);
        effect.invincibility = Obj("ShieldEffect", effects, 0f, 0f, false);

        StandartRocket rocket = root.AddComponent<StandartRocket>();
        rocket.theMagnet = magnet;
        rocket.theEffect = effect;
        // Three descending fractions, as many as the base bar's three layers.
        rocket.barValuePercentage = new[] { 0.8f, 0.6f, 0.3f };
        rocket.BonusValue = 20f;
        // MaxEnergy is the row's energy, from 600 for Basic Rocket to 1200 for Cosmo Rocket.
        rocket.MaxEnergy = energy;
        Set(rocket, "theLeakingRateWhenPumping", 2f);
        Set(rocket, "damage", damage);
        Set(rocket, "price", price);
        Set(rocket, "thePriceType", type);
        Set(rocket, "theRocketDiff", diff);
        return root;
    }

    /// <summary>
    /// A launch base with its vertical pumping bar (layers from back to front: overfill, full,
    /// minimum; ShapeTheBar scales them by the rocket's thresholds).
    /// </summary>
    static GameObject Base(string name, int price)
    {
        GameObject root = EngineHost.Prefab(name);
        Armature("BaseLook", root);
        // The bar sits 1.6 left of and 1.5 above the base's origin; its bottom and top are 1.5
        // below and above that, so it spans base-local y 0 to 3.
        GameObject barObject = Obj("PumpingBar", root, -1.6f, 1.5f);
        LaunchBar bar = barObject.AddComponent<LaunchBar>();
        bar.Horizontal = false;
        bar.theBot = Obj("BarBottom", barObject, 0f, -1.5f);
        bar.theTop = Obj("BarTop", barObject, 0f, 1.5f);
        // The indicator and all three layers start at the bottom point.
        bar.theIndicator = Obj("BarIndicator", barObject, 0f, -1.5f);
        // The danger icon sits 0.4 right of the bar's middle.
        bar.theDangerIcon = Obj("DangerIcon", barObject, 0.4f, 0f);
        bar.theBarLayer = new[]
        {
            Obj("OverfillLayer", barObject, 0f, -1.5f),
            Obj("FullLayer", barObject, 0f, -1.5f),
            Obj("MinimumLayer", barObject, 0f, -1.5f),
        };
        Set(root.AddComponent<StandartBase>(), "price", price);
        return root;
    }

    /// <summary>
    /// A pump: its collider, tagged "Pump" on the pump layer, is what a tap must hit to start.
    /// </summary>
    static GameObject Pump(string name)
    {
        GameObject root = EngineHost.Prefab(name);
        root.tag = "Pump";
        // Layer 8 is the layer whose bit, 256, forms thePumpLayer's mask.
        root.layer = PumpLayer;
        // At PumpPoint, the 1.2 by 1.6 box covers x 0.9 to 2.1 and y -3.8 to -2.2, centred on the
        // tap point (1.5, -3).
        Box(root, 1.2f, 1.6f);
        Armature("PumpLook", root);
        root.AddComponent<StandartPump>();
        return root;
    }

    // ---- background, stages and the objects in them ----

    static TheBackGround BuildBackground(BarParent pumpingScreen)
    {
        GameObject backgroundObject = Obj("Background");
        TheBackGround background = backgroundObject.AddComponent<TheBackGround>();
        // Stage bounds at y 30 and -10 and parallax bounds at 24 and -12, all children of the
        // background object.
        background.theTop = Obj("StageTop", backgroundObject, 0f, 30f);
        background.theBot = Obj("StageBottom", backgroundObject, 0f, -10f);
        background.theParalaxTop = Obj("ParallaxTop", backgroundObject, 0f, 24f);
        background.theParalaxBot = Obj("ParallaxBottom", backgroundObject, 0f, -12f);
        // The foreground and parallax lists start empty; only the pumping screen is preset, as a
        // boom foreground.
        background.theForeGround = new List<BarParent>();
        background.theBoomForeGround = new List<BarParent> { pumpingScreen };
        background.theParalax = new List<ParallaxController>();

        GameObject parallax = EngineHost.Prefab("Parallax");
        Armature("ParallaxLook", parallax);
        background.theParalaxCatalouge = new List<TheBackGround.TheParalaxAndTheLevel>
        {
            new TheBackGround.TheParalaxAndTheLevel { theMaxLevel = 99, theParalax = parallax.AddComponent<ParallaxController>() },
        };

        // Each catalogue prefab with its category; the prefab's name is what stage slots refer to.
        var catalogue = new List<(theCategory category, GameObject prefab)>
        {
            (theCategory.Obstacle, Bird()),
            (theCategory.Obstacle, Alien()),
            (theCategory.Obstacle, Balloon()),
            (theCategory.Obstacle, Rock()),
            (theCategory.Coin, Coin()),
            (theCategory.Diamond, DiamondPrefab()),
            (theCategory.PowerUp, PowerUpPrefab("Magnet", PowerUp.MAGNET)),
            (theCategory.PowerUp, PowerUpPrefab("Shield", PowerUp.INVINCIBLE)),
            (theCategory.PowerUp, PowerUpPrefab("DoubleCoin", PowerUp.GOLD)),
            (theCategory.PowerUp, PowerUpPrefab("CoinRain", PowerUp.OBSTACLEWITHBENEFIT)),
            (theCategory.PowerUp, AirPrefab()),
            (theCategory.Other, MeteorKey()),
            (theCategory.Other, WarningRemotePrefab()),
            (theCategory.Other, Boss()),
        };
        // Keys are prefab names, so two catalogue prefabs sharing a name would make ToDictionary
        // throw.
        var categoryOf = catalogue.ToDictionary(c => c.prefab.name, c => c.category);
        // GroupBy keeps categories in order of first appearance, giving five groups: Obstacle
        // (Bird, Alien, Balloon, Rock), Coin, Diamond, PowerUp (five, Air among them) and Other
        // (Meteor, WarningRemote, Boss).
        background.gameObjectCatalouge = catalogue
            .GroupBy(c => c.category)
            .Select(g => new InGameObjectCatalouge { theCategory = g.Key, theObjectList = g.Select(c => c.prefab).ToList() })
            .ToList();

        // Turns a stage table into stage prefabs, one per row, in row order.
        List<GameObject> Stages(string[][] table) => table.Select(row => Stage(row, categoryOf)).ToList();
        // Sky starts at height 0 and Space at 400; only Sky has containBoss set, and Sky's
        // speedByTime is 2 against Space's 1.8.
        background.foregroundCatalog = new List<TheBackGround.ForegroundAndLevelBGCatalouge>
        {
            new TheBackGround.ForegroundAndLevelBGCatalouge { theLevel = "Sky", theObject = Stages(SkyStages), theStartingHeight = 0f, speedByTime = 2f, containBoss = true },
            new TheBackGround.ForegroundAndLevelBGCatalouge { theLevel = "Space", theObject = Stages(SpaceStages), theStartingHeight = 400f, speedByTime = 1.8f, containBoss = false },
        };
        // A boss set is built for both Sky and Space, each read by index in BossStages' order.
        background.BossCatalog = new[] { "Sky", "Space" }.Select(level =>
        {
            List<GameObject> boss = Stages(BossStages(level));
            return new TheBackGround.BossForegroundLevelBGCatalouge { theLevel = level, thePreFight = boss[0], theFight = boss[1], thePostFight = boss[2] };
        }).ToList();
        return background;
    }

    /// <summary>
    /// A stage prefab: a BarParent with its background armature and one placeholder per slot,
    /// named after the catalogue prefab spawned under it.
    /// </summary>
    static GameObject Stage(string[] row, Dictionary<string, theCategory> categoryOf)
    {
        // row[0] names the stage prefab; every later entry is a slot.
        GameObject root = EngineHost.Prefab(row[0]);
        BarParent stage = root.AddComponent<BarParent>();
        stage.theBGObject = Armature("StageLook", root);
        stage.theObjectParent = Obj("Objects", root);
        stage.theOnScreenObject = new List<InGameObject>();
        // Each slot splits on single spaces into key, x and y: "Coin 0 -1" becomes a Coin-category
        // placeholder named Coin at (0, -1) under Objects. An unknown key throws
        // KeyNotFoundException, and a slot of fewer than three words throws
        // IndexOutOfRangeException.
        foreach (string slot in row.Skip(1))
        {
            string[] words = slot.Split(' ');
            stage.theOnScreenObject.Add(new InGameObject
            {
                theCategory = categoryOf[words[0]],
                theObject = Obj(words[0], stage.theObjectParent, Number(words[1]), Number(words[2])),
            });
        }
        return root;
    }

    /// <summary>
    /// The invariant culture makes "-1.5" parse the same on a device whose locale writes decimals
    /// with a comma.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An obstacle: its looks first (Obstacle takes the first armature as the visual), then a
    /// smoke armature (played when it is hit), then the coins it turns into.
    /// </summary>
    static T Obstacle<T>(string name, float size, TheSFXSounClipList sound, float[] damage, params string[] looks) where T : Obstacle
    {
        // Children come in a fixed order that subclasses index: the looks from 0, then Smoke, then
        // two coins at x -0.4 and 0.4.
        GameObject root = EngineHost.Prefab(name);
        Box(root, size, size);
        foreach (string look in looks)
            Armature(look, root);
        Armature("Smoke", root, tag: "Smoke");
        CoinObject(Obj("Coin", root, -0.4f, 0f));
        CoinObject(Obj("Coin", root, 0.4f, 0f));
        T obstacle = root.AddComponent<T>();
        // Both sound fields start as the same clip; MeteorMain and Boss change oneSound
        // afterwards.
        obstacle.theDeathSound = sound;
        obstacle.oneSound = sound;
        // One damage value per level, e.g. Bird's 30 and 40.
        obstacle.damageToPlayerPerLevel = damage;
        return obstacle;
    }

    static GameObject Bird()
    {
        Bird bird = Obstacle<Bird>("Bird", 0.8f, TheSFXSounClipList.BIRD, new[] { 30f, 40f }, "BlueBird", "RedBird");
        // Bird has two looks, so children 0 and 1 are BlueBird and RedBird.
        bird.theBirdAnimation = new[] { bird.transform.GetChild(0).gameObject, bird.transform.GetChild(1).gameObject };
        bird.speed = 0.03f;
        return bird.gameObject;
    }

    static GameObject Alien()
    {
        return Obstacle<Alien>("Alien", 0.8f, TheSFXSounClipList.ALIEN, new[] { 40f, 50f }, "AlienLook").gameObject;
    }

    static GameObject Balloon()
    {
        Balloon balloon = Obstacle<Balloon>("Balloon", 0.8f, TheSFXSounClipList.BALLOON, new[] { 20f, 30f }, "RedBalloon", "BlueBalloon", "GreenBalloon");
        // Range(0, 3) takes children 0 to 2, the three balloon looks.
        balloon.theBalloonAnimation = Enumerable.Range(0, 3).Select(i => balloon.transform.GetChild(i).gameObject).ToArray();
        return balloon.gameObject;
    }

    static GameObject Rock()
    {
        // The rock is an UndestroyableObstacle with a box of 1, larger than the 0.8 of the other
        // obstacles.
        return Obstacle<UndestroyableObstacle>("Rock", 1f, TheSFXSounClipList.ROCK, new[] { 15f, 20f }, "RockLook").gameObject;
    }

    /// <summary>
    /// The fly-in obstacle JumpInManager sends up from the bottom; named after its key
    /// ("Meteor") plus "Main".
    /// </summary>
    static GameObject MeteorMain()
    {
        JumpInObstacle meteor = Obstacle<JumpInObstacle>("MeteorMain", 0.8f, TheSFXSounClipList.ROCK, new[] { 50f, 60f }, "MeteorLook");
        // oneSound is cleared to UNDEFINED while the death sound stays ROCK.
        meteor.oneSound = TheSFXSounClipList.UNDEFINED;
        meteor.flyInSound = TheSFXSounClipList.FLYIN;
        return meteor.gameObject;
    }

    static GameObject MeteorKey()
    {
        // The object carries only a JumpInKey; its name, "Meteor", is the stage key and the prefix
        // of MeteorMain's name.
        GameObject root = EngineHost.Prefab("Meteor");
        root.AddComponent<JumpInKey>();
        return root;
    }

    static GameObject WarningRemotePrefab()
    {
        GameObject root = EngineHost.Prefab("WarningRemote");
        // The WarningRemote prefab carries only its component; each boss warning stage places it
        // at the centre.
        root.AddComponent<WarningRemote>();
        return root;
    }

    /// <summary>
    /// The boss: its look, hit smokes and the death smoke (last), and the HP bar shown while its
    /// stage is on screen.
    /// </summary>
    static GameObject Boss()
    {
        GameObject root = EngineHost.Prefab("Boss");
        // A 2 by 2 box, the largest collider built here.
        Box(root, 2f, 2f);
        Armature("BossLook", root);
        // Three hit smokes tagged Smoke, kept as their armature components.
        var hitSmokes = new[]
        {
            Armature("HitSmoke1", root, tag: "Smoke"),
            Armature("HitSmoke2", root, tag: "Smoke"),
            Armature("HitSmoke3", root, tag: "Smoke"),
        }.Select(s => s.GetComponent<DragonBones.UnityArmatureComponent>()).ToArray();
        // The death smoke is added after the hit smokes, making it the last armature on the root.
        Armature("Smoke", root, tag: "Smoke");
        // The HP bar starts inactive, 1.5 above the boss, with the bar itself as its child.
        GameObject hpAllBar = Obj("BossHPBar", root, 0f, 1.5f, false);
        GameObject hpBar = Obj("BossHP", hpAllBar);
        BossObject boss = root.AddComponent<BossObject>();
        Set(boss, "Damage", 20);
        Set(boss, "HP", 10);
        boss.theHitSmoke = hitSmokes;
        boss.maxRadius = 0.5f;
        boss.theHPAllBar = hpAllBar;
        boss.theHPBar = hpBar;
        boss.theDeathSound = TheSFXSounClipList.BOSSHIT;
        boss.oneSound = TheSFXSounClipList.UNDEFINED;
        boss.HitBossSound = TheSFXSounClipList.BOSSHIT;
        // Per-level damage is left empty, unlike the two values each obstacle gets.
        boss.damageToPlayerPerLevel = new float[0];
        return root;
    }

    static void CoinObject(GameObject theObject)
    {
        // Used both for the Coin prefab and for each obstacle's two coins, so they share tag,
        // armature, a 0.5 box, bonus value 1 and the COIN sound.
        theObject.tag = "Coin";
        theObject.AddComponent<DragonBones.UnityArmatureComponent>();
        Box(theObject, 0.5f, 0.5f);
        Coin coin = theObject.AddComponent<Coin>();
        coin.bonusValue = 1f;
        coin.theObtainedSound = TheSFXSounClipList.COIN;
    }

    static GameObject Coin()
    {
        GameObject root = EngineHost.Prefab("Coin");
        CoinObject(root);
        return root;
    }

    /// <summary>
    /// With no values passed, params gives an empty array, as for Diamond.
    /// </summary>
    static T Pickup<T>(string name, TheSFXSounClipList sound, params float[] valueForLevel) where T : Bonus
    {
        GameObject root = EngineHost.Prefab(name);
        root.AddComponent<DragonBones.UnityArmatureComponent>();
        Box(root, 0.7f, 0.7f);
        T bonus = root.AddComponent<T>();
        bonus.theObtainedSound = sound;
        bonus.bonusValue = 1f;
        bonus.theBonusValueForLevel = valueForLevel;
        return bonus;
    }

    static GameObject DiamondPrefab()
    {
        return Pickup<Diamond>("Diamond", TheSFXSounClipList.DIAMOND).gameObject;
    }

    /// <summary>
    /// A power-up; its values per level are the durations in seconds.
    /// </summary>
    static GameObject PowerUpPrefab(string name, PowerUp thePowerUp)
    {
        // Each of the four power-ups lasts 5 seconds at the first level and 4 at the second.
        PowerUpBonus bonus = Pickup<PowerUpBonus>(name, TheSFXSounClipList.POWERUP, 5f, 4f);
        bonus.thePowerUp = thePowerUp;
        return bonus.gameObject;
    }

    /// <summary>
    /// Extra air: a share of the rocket's air (of its bonus air while that lasts).
    /// </summary>
    static GameObject AirPrefab()
    {
        // A single level value, 0.2, a fifth of the air.
        return Pickup<EnergyBonus>("Air", TheSFXSounClipList.POWERUP, 0.2f).gameObject;
    }
}
