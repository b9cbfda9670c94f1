/*
 * Runs one play session as a phase machine that Update drives. A tap on the pump in OFFPLAY arms
 * the launch, and the next tap starts timed pumping. Outside callers then move it through STANDBY,
 * take-off and FLYING, and an optional boss fight detours through PREPAREBOSSFIGHT, THEBOSSFIGHT
 * and DONEBOSSFIGHT before Died or QuitGame ends it. Every stage reads and writes one shared air
 * value, currAirValue: taps raise it, timed coroutines, travel, damage and the boss drain lower
 * it, and whichever LaunchBar is current mirrors it. Other scripts reach the live instance through
 * the static theGpMan to report distance, damage, pickups, power-ups and boss encounters. At the
 * end, the run's coins, diamonds, distance and achievement counters are folded into the cloud save
 * data and written once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameplayManager : MonoBehaviour {


    /// <summary>
    /// Set in Awake; if more than one GameplayManager wakes, the last one to do so is the one other
    /// scripts reach.
    /// </summary>
    public static GameplayManager theGpMan;

    /// <summary>
    /// Current stage. Update dispatches on it, and each drain coroutine loops only while its stage
    /// holds, so changing it is how a stage is left.
    /// </summary>
    [SerializeField]
    private phase thePhase;

    /// <summary>
    /// Started as a coroutine by StartFlying, so it must be assigned before the first pump tap.
    /// </summary>
    public TakeOffProcedure theTakeOffProcedure;

    public Procedures energyIsOutProcedures;

    /// <summary>
    /// Called synchronously by RestartFlying to put the pumping screen and rocket back at the
    /// placements captured in Start.
    /// </summary>
    public RepositionProcedure theRocketRepostionProcedure;

    public GameObject pumpingScreen;
    public GameObject theRocketPrefab;
    public GameObject theBasePrefab;
    public GameObject thePumpPrefab;
    public GameObject theStartingBasePosition;
    public GameObject theStartingRocketPumpingPosition;
    public GameObject theStartingPumpPosition;

    public GameObject finalPumpRocketPosition;

    public GameObject bossFightPosition;
    public GameObject rocketWhenBossFightPosition;
    public GameObject theFallWhenDiePopsiton;

    public TheBackGround theBG;
    public UILeader theUILeader;

    /// <summary>
    /// Full scale of the pumping stage. Air above this times barValue[0] explodes the rocket, and
    /// StableFlying divides by it to get a 0 to 1 fill.
    /// </summary>
    private const float maxValueForPumping = 100f;

    /// <summary>
    /// Air added by each pump tap.
    /// </summary>
    private const float pumpingValue = 5f;

    public ResultSceneController theResultScene;

    /// <summary>
    /// Holds the pumping fill during PUMPING and the flight energy once StableFlying rescales it.
    /// Reaching zero ends the run in FLYING and in the boss fight.
    /// </summary>
    public float currAirValue;

    /// <summary>
    /// Both are set by StableFlying from the rocket. EarnedEnergy scales pickups by bonusValue
    /// while it is above zero and by maxValue otherwise.
    /// </summary>
    public float maxValue;
    public float bonusValue;
    //This code is used for the pumping stage 
    public float pumpingStageAirLossRate;
    //This code is used for when player already launched 
    public float flyingStageAirLossRate;
    /// <summary>
    /// Air removed on every flyingStageAirLossRate tick while FLYING.
    /// </summary>
    public float flyingStageAirLossValue;

    public int theCoinEarned;
    public int theDiamondEarned;
    /// <summary>
    /// Feet summed by updateTravelDistance. It is rounded up when saved and when compared to the
    /// high score.
    /// </summary>
    private float travelledRange;

    public float theCountdown;
    /// <summary>
    /// Inspector value of theCountdown, captured in Start so every pumping stage restarts from the
    /// same countdown.
    /// </summary>
    private float theCountdownConst;

    private LaunchBar theLaunchBar;
    /// <summary>
    /// The LaunchBar under the current base. StableFlying points theLaunchBar at the UI bar, and
    /// RestartFlying switches back to this one.
    /// </summary>
    private LaunchBar baseLaunchBar;
    private StandartRocket theFlightMovement;
    private StandartBase theBase;
    private StandartPump thePump;

    public LayerMask thePumpLayer;
    private Vector3 targetPumpingLoc;
    private Vector3 targetPumpScale;
    private Vector3 startingPumpingLoc;
    private Vector3 startingPumpingScale;

    /// <summary>
    /// Gates the OFFPLAY pump tap. It is cleared by death, quit and HomeScreenStop, and set again
    /// by HomeScreenResume or one frame after a restart.
    /// </summary>
    public bool canStartOnPlay;
    private ResourcesToPrefabManager allThePrefabList;

    private Ray ray;
    private RaycastHit2D hit;

    private GameObject bossObject;
    private BossObject currBoss;

    /// <summary>
    /// This is HP of the Alien while we're in the boss fight
    /// </summary>
    private int bossHealth;
    /// <summary>
    /// bossAttack and bossHealth are filled by StartBossFight from the boss. rocketDamage comes
    /// from the current rocket in SummonTheRocket.
    /// </summary>
    private int bossAttack;

    private int rocketDamage;
    /// <summary>
    /// Air removed on each pumping-stage tick; SummonTheRocket derives it.
    /// </summary>
    private float pumpingStageAirLossValue;

    /// <summary>
    /// Per-rocket fractions of the pumping scale. Index 0 sets the explosion limit in PumpShitUp,
    /// and ChangeTheBarLevel passes the whole array to the bar.
    /// </summary>
    private float[] barValue;

    /// <summary>
    /// Static. It turns true on the pump tap and false on a restart or an over-pump, and the boss
    /// move coroutines give up when it is false.
    /// </summary>
    public static bool isPlaying;

    //PowerUp Effect
    private bool invincibility;
    /// <summary>
    /// Kept in step with Time.timeScale by PauseResumeGame. Update ignores gameplay touches while
    /// it is set.
    /// </summary>
    private bool isPaused;
    /// <summary>
    /// True only while BottleCapBooster runs; CoinEarned doubles coins while it holds.
    /// </summary>
    private bool coinBooster;
    private int currentLevel;

    public GameObject thePauseObject;


    #region PowerUp


    //For Power Up and Obstacle stuff everything
    private string theBaseCode;
    private string thePumpCode;
    private string theRocketCode;

    /// <summary>
    /// Seconds left for each power-up. Its coroutine runs while the value is above zero, so setting
    /// the value refreshes a running effect and zeroing it ends the effect on the next tick.
    /// </summary>
    private float MagnetDuration;
    private float invincibleDuration;
    private float bottleCapBossterDuration;
    private float obstacleWithBenefitDuration;

    /// <summary>
    /// True while the matching coroutine runs, so a repeat pickup only refreshes the duration and
    /// never starts a second coroutine.
    /// </summary>
    private bool magnetIsOn;
    private bool InvincibleIsOn;
    private bool bottleCapBoosterIsOn;
    private bool ObstacleWIthBenefitIsOn;

    #endregion

    #region Achievement

    public LoadAchievementComponent AchievementShit;

    #endregion

    #region EuhekaShit

    /// <summary>
    /// Awake runs before any Start in the scene, so theGpMan is ready when other scripts' Start
    /// methods read it.
    /// </summary>
    public void Awake()
    {
        thePhase = phase.OFFPLAY;
        theGpMan = this;    
    }
    // Use this for initialization
    void Start()
    {
        isPaused = false;
        // ResourcesToPrefabManager must sit on this same GameObject. The Summon methods read
        // prefabs from it, so this lookup has to come first.
        allThePrefabList = GetComponent<ResourcesToPrefabManager>();

        theCoinEarned = 0;
        travelledRange = 0;

        theCountdownConst = theCountdown;

        // Captured once so the take-off procedure can move and scale the screen away and the
        // reposition procedure can bring it back.
        startingPumpingLoc = pumpingScreen.transform.position;
        startingPumpingScale = pumpingScreen.transform.localScale;
        // Target of the take-off move: the world origin at unit scale.
        targetPumpingLoc = Vector3.zero;
        targetPumpScale = new Vector3(1.0f, 1.0f, 1.0f);

        canStartOnPlay = true;



        // Order matters. ChangeTheBarLevel needs barValue from the rocket and theLaunchBar from
        // the base.
        SummonTheRocket();
        SummonTheBase();
        SummonThePump();
        theUILeader.TurnOnHomeScreen();
        theUILeader.SettextColor(1);
        ChangeTheBarLevel();
    }

    #endregion

    //One point of air is = 1ft apart

    #region ChangeBar
    public void ChangeTheBarLevel()
    {
        theLaunchBar.SetBar(maxValueForPumping, barValue);
    }

    #endregion


    #region FixedSetting
    /// <summary>
    /// This part are for the fixed setting before the game started , for example the power up
    /// </summary>
    private void FixedSetting()
    {
    }

    #endregion

    #region MainControl

    private void Pump()
    {

    }


    /// <summary>
    /// Entered from the OFFPLAY pump tap. The bar resets to the pumping scale and a tap prompt
    /// shows until the next touch, which Update turns into StartFlying.
    /// </summary>
    private void StartPrePumping()
    {
        thePhase = phase.PREPUMPING;
        theUILeader.TurnOnPauseButton();
        theLaunchBar.SetBar(maxValueForPumping);
        CountDownManager.countDownMan.SpawnTap();
    }

    /// <summary>
    /// Begins the timed pumping stage, starting from empty air and a fresh countdown.
    /// </summary>
    private void StartFlying()
    {
        // The phase must be PUMPING before the loss coroutine starts, because its loop exits at
        // once under any other phase.
        thePhase = phase.PUMPING;
        theCountdown = theCountdownConst;
        currAirValue = 0.0f;

        AchievementData.achievementDataCont.setZeroTempProgressData();

        StartCoroutine("PumpingStageEnergyLoss");

        // Runs the assigned take-off procedure as a coroutine, handing it the countdown and the
        // start and end placements of the pumping screen and rocket.
        StartCoroutine(theTakeOffProcedure(
            pumpingScreen,
            theCountdown,
            startingPumpingLoc,
            targetPumpingLoc,
            startingPumpingScale,
            targetPumpScale,
            finalPumpRocketPosition,
            theFallWhenDiePopsiton)
            );




    }

    #endregion

    #region ReStartFlying
    /// <summary>
    /// Called by TurnOffExplodeNotif and QuitGame, and public for others. Resets session values,
    /// background and rocket, hides the result screen and returns to OFFPLAY.
    /// </summary>
    public void RestartFlying()
    {
        isPlaying = false;
        theUILeader.TurnOnHomeScreen();
        theUILeader.SettextColor(1);
        //Turn off the boom bar at the end of the prepumping
        CountDownManager.countDownMan.setAllNumberInactive();
        theUILeader.DropLauncherBar();
        theUILeader.deActiveInfoNumber();
        // Swaps back from the UI bar taken in StableFlying, so ChangeBar below redraws the base's
        // own bar.
        theLaunchBar = baseLaunchBar;
        currAirValue = 0.0f;
        travelledRange = 0.0f;
        theCoinEarned = 0;
        theDiamondEarned = 0;
        ChangeBar();
        theBG.AddBoomGround(pumpingScreen.GetComponent<BarParent>());
        theBG.ResetGame();
        theBG.Restart();
        theFlightMovement.Idle();

        theResultScene.gameObject.SetActive(false);

        //We need to transform this bitch to the original position 
        theRocketRepostionProcedure(pumpingScreen,
            startingPumpingLoc,
            startingPumpingScale,
            theStartingRocketPumpingPosition.transform
            );
        thePhase = phase.OFFPLAY;
        // canStartOnPlay is set only at the end of this frame. When Died or QuitGame has cleared
        // it, a touch in the frame of the restart is not read by Update as a new pump tap.
        StartCoroutine("DelayingRestart");
    }

    public void GlowingPump(bool cond)
    {
        if (cond)
        {
            thePump.GlowPump();
        }
        else
        {
            thePump.PumpDown();
        }
    }
    #endregion

    #region SummonTheGameStuff
    /// <summary>
    /// Replaces the current rocket with the selected prefab. It is parented to the pumping screen
    /// so it moves and scales with it, and values the rest of the session needs are cached from it.
    /// </summary>
    public void SummonTheRocket()
    {

        if (theFlightMovement != null)
        {
            // Destroy takes effect only at the end of the frame, so the reference is cleared now
            // to keep later code off the old rocket.
            Destroy(theFlightMovement.gameObject);
            theFlightMovement = null;
        }

        theRocketPrefab = allThePrefabList.TakeCurrentRocketsPrefab();

        var newRocket = Instantiate(theRocketPrefab,
                                    theStartingRocketPumpingPosition.transform.position,
                                    Quaternion.identity,
                                    pumpingScreen.transform);

        theFlightMovement = newRocket.GetComponent<StandartRocket>();

        rocketDamage = theFlightMovement.damagePub;

        //This code is made for count how long i'll pumping. just in case we have bonus air
        pumpingStageAirLossValue = theFlightMovement.leakingRatePub / (1f / pumpingStageAirLossRate);

        barValue = theFlightMovement.barPercentageValuePub;

        theFlightMovement.SetUp();



    }
    public void SummonTheBase()
    {
        if (theBase != null)
        {
            Destroy(theBase.gameObject);
            theBase = null;
        }

        theBasePrefab = allThePrefabList.TakeCurrentBasePrefab();

        var newBase = Instantiate(theBasePrefab,
                theStartingBasePosition.transform.position,
                Quaternion.identity,
                pumpingScreen.transform);

        // Both references start on the base's bar; baseLaunchBar keeps it so RestartFlying can
        // return to it.
        theLaunchBar = baseLaunchBar = newBase.GetComponentInChildren<LaunchBar>();

        theBase = newBase.GetComponent<StandartBase>();
    }

    public void SummonThePump()
    {
        if (thePump != null)
        {
            Destroy(thePump.gameObject);
            thePump = null;
        }

        thePumpPrefab = allThePrefabList.TakeCurrentPumpPrefab();

        var newPump = Instantiate(thePumpPrefab,
                theStartingPumpPosition.transform.position,
                Quaternion.identity,
                pumpingScreen.transform);


        thePump = newPump.GetComponent<StandartPump>();
    }


    #endregion

    #region Standard Update
    /// <summary>
    /// Only the first touch is read. STANDBY, PREPAREBOSSFIGHT, DONEBOSSFIGHT and ENDING take no
    /// input here.
    /// </summary>
    void Update()
    {
        switch (thePhase)
        {
            case phase.OFFPLAY:
                if (canStartOnPlay)
                {
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            // Casts a 2D ray along the camera ray, 50 units long and limited to
                            // thePumpLayer. The collider must then also carry the Pump tag.
                            ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                            hit = Physics2D.Raycast(ray.origin, ray.direction, 50f, thePumpLayer);

                            if (hit.collider != null)
                            {
                                if (hit.collider.CompareTag("Pump"))
                                {
                                    theUILeader.TurnOffHomeScreen();
                                    StartPrePumping();
                                    isPlaying = true;
                                }
                            }
                        }
                    }
                }
                break;
            case phase.PREPUMPING:
                if (Input.touchCount > 0)
                {
                    // IsPointerOverGameObject keeps taps on UI elements from also counting as
                    // gameplay taps.
                    if (Input.GetTouch(0).phase == TouchPhase.Began
                    && EventSystem.current.IsPointerOverGameObject() == false && isPaused == false)
                    {
                        StartFlying();
                    }
                }
                break;

            case phase.PUMPING:
                if (Input.touchCount > 0)
                {
                    // isPlaying turns false after an over-pump while the phase stays PUMPING, so
                    // taps are ignored while the explosion pop-up is up.
                    if (Input.GetTouch(0).phase == TouchPhase.Began
                    && EventSystem.current.IsPointerOverGameObject() == false && isPlaying == true && isPaused == false)
                    {
                        PumpShitUp();
                    }
                }

                // Redraws every frame, so the timed leak shows even without taps.
                ChangeBar();
                break;
            case phase.FLYING:

                // Unlike the other phases, this steers on every frame a touch is held, not only
                // when it begins.
                if (Input.touchCount > 0
                        && EventSystem.current.IsPointerOverGameObject() == false && isPaused == false)
                {
                    theFlightMovement.GoToHere(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }

                // The flying drain does not clamp at zero, so this check ends the run once air
                // reaches or passes zero. The ENDING phase that Died sets keeps it from firing
                // again.
                if (currAirValue <= 0f)
                {
                    Died();
                }


                ChangeBar();
                break;

            case phase.THEBOSSFIGHT:

                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began
                    && EventSystem.current.IsPointerOverGameObject() == false && isPaused == false)
                    {
                        AttackBoss();
                    }
                }

                break;
        }
    }
    #endregion


    #region GameOver
    IEnumerator DelayingRestart()
    {
        yield return new WaitForEndOfFrame();
        canStartOnPlay = true;
    }

    /// <summary>
    /// Ends the run. ENDING stops Update's input and the flying drain loop, zeroed durations end
    /// the power-ups, and the result screen follows. The boss drain also reaches this through
    /// PlayerDiesWhenFightingTheBoss.
    /// </summary>
    public void Died()
    {
        ChangeGamePhase(phase.ENDING);
        TurnOffAlleffect();
        theFlightMovement.Die();
        theBG.StopGame();
        theFlightMovement.StopGame();
        canStartOnPlay = false;
        StartCoroutine("ShowResultsScene");
    }
    private void PauseGame()
    {
        // WaitForSeconds runs on scaled time, so a zero time scale also freezes every drain and
        // power-up coroutine in this class.
        Time.timeScale = 0f;
        thePauseObject.SetActive(true);
    }

    private void ResumeGame()
    {
        Time.timeScale = 1f;
        thePauseObject.SetActive(false);
    }

    public void PauseResumeGame()
    {
        if (isPaused == true)
        {
            ResumeGame();
            isPaused = false;
        }
        else
        {
            PauseGame();
            isPaused = true;
        }
    }

    public void HomeScreenStop()
    {
        canStartOnPlay = false;
    }

    public void HomeScreenResume()
    {
        canStartOnPlay = true;
    }

    private void checkBonus()
    {

    }

    /// <summary>
    /// Waits 0.3 s of scaled time and shows the results. It then adds this run's totals and
    /// achievement counters to the save data and writes it with one SaveData call after all the
    /// changes.
    /// </summary>
    IEnumerator ShowResultsScene()
    {
        theUILeader.TurnOffPauseButton();
        yield return new WaitForSeconds(0.3f);
        theResultScene.gameObject.SetActive(true);

        // Distance rounds up here, so 123.2 ft adds 124.
        CloudSaveLoadController.theCSLCont.theData.totalFlyFt += Mathf.CeilToInt(travelledRange);

        CloudSaveLoadController.theCSLCont.theData.coin += theCoinEarned;
        CloudSaveLoadController.theCSLCont.theData.diamond += theDiamondEarned;

        if (AchievementData.theIngameAchievementTempProgress.Launched == true)
        {
            CloudSaveLoadController.theCSLCont.theData.successLaunch++;
        }
        CloudSaveLoadController.theCSLCont.theData.hitBird += AchievementData.theIngameAchievementTempProgress.birdHit;
        CloudSaveLoadController.theCSLCont.theData.hitAlien += AchievementData.theIngameAchievementTempProgress.alienHit;
        CloudSaveLoadController.theCSLCont.theData.killTheBoss += AchievementData.theIngameAchievementTempProgress.bossKilled;
        CloudSaveLoadController.theCSLCont.theData.PickPowerUp += AchievementData.theIngameAchievementTempProgress.PowerUpCollected;
        theResultScene.DisplayData(travelledRange, theCoinEarned);
        CheckingNewHighScore(Mathf.CeilToInt(travelledRange));
        CloudSaveLoadController.theCSLCont.SaveData();
        AchievementData.achievementDataCont.CheckInGameAch();
    }

    /// <summary>
    /// The check is strictly greater, so equalling the high score neither stores nor reports it.
    /// </summary>
    private void CheckingNewHighScore(int currentScore)
    {
        if (currentScore > CloudSaveLoadController.theCSLCont.theData.highScore)
        {
            CloudSaveLoadController.theCSLCont.theData.highScore = currentScore;
            CloudSaveLoadController.theCSLCont.ReportScoreToLeaderboard(currentScore);
        }
    }
    #endregion


    #region StateChanger

    private void ChangeBar()
    {
        // Updates whichever bar theLaunchBar currently points to.
        theLaunchBar.UpdateBar(currAirValue);
    }
    public void ChangeGamePhase(phase thePhase)
    {
        this.thePhase = thePhase;
    }

    /// <summary>
    /// Each tap adds 5 air, and the rocket explodes once air passes 100 × barValue[0]. With 0.8 the
    /// limit is 80: from empty, and ignoring the leak, the 16th tap reaches exactly 80 and is safe,
    /// while the 17th gives 85 and explodes.
    /// </summary>
    public void PumpShitUp()
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.PUMP);
        currAirValue += pumpingValue;

        //Give the shake
        theFlightMovement.PumpTheRocket();
        //Give the tornado
        theBase.PumpTheRocket();
        //Pump move
        thePump.PumpTheRocket();

        if (currAirValue > maxValueForPumping * barValue[0])
        {
            // Stops every coroutine on this object, including the pumping drain, the take-off
            // procedure and any running power-up.
            StopAllCoroutines();
            isPlaying = false;
            // TurnOffExplodeNotif is the pop-up's callback, and it restarts the session.
            theUILeader.ActiveUnactivePopUp(true, TurnOffExplodeNotif);
            theUILeader.UpdatePopUpContent("Image", " ");
            //Achievement on fail to launch
            CloudSaveLoadController.theCSLCont.theData.failToLaunch++;
            AchievementData.achievementDataCont.CheckAchFailToLaunch();
            // Saves at once, so the failed launch is kept even if no result screen follows.
            CloudSaveLoadController.theCSLCont.SaveData();
        }
        else
        {
            if (currAirValue < 0)
                currAirValue = 0f;
        }
    }
    void TurnOffExplodeNotif()
    {
        theUILeader.TurnOffPauseButton();
        RestartFlying();
    }
    /// <summary>
    /// Clamps at zero, so the leak never drives the pumping fill negative.
    /// </summary>
    IEnumerator PumpingStageEnergyLoss()
    {
        while (thePhase == phase.PUMPING)
        {
            currAirValue -= pumpingStageAirLossValue;
            if (currAirValue < 0)
            {
                currAirValue = 0f;
            }
            yield return new WaitForSeconds(pumpingStageAirLossRate);
        }
        yield break;
    }

    /// <summary>
    /// STANDBY takes no input in Update and ends the pumping drain loop. The pumped air is held
    /// until StableFlying converts it.
    /// </summary>
    public void TimeUpforPumping()
    {
        thePhase = phase.STANDBY;
    }

    public void TakeOff()
    {
        SoundManager.theSoundManager.PlaySfx(TheSFXSounClipList.LAUNCHROCKET);
        theBG.BoomFly();
        theFlightMovement.Fly();

    }

    /// <summary>
    /// Converts pumped air into flight energy. countEnergy gets the pumped fraction (60 air gives
    /// 0.6), returns the starting energy and outputs bonusValue, and the UI bar is set up with
    /// maxValue and bonusValue.
    /// </summary>
    public void StableFlying()
    {
        AchievementData.theIngameAchievementTempProgress.Launched = true;
        theLaunchBar = theUILeader.TakeLauncherBar();
        theUILeader.activeInfoNumber();
        theUILeader.setScore("0");
        maxValue = theFlightMovement.takeMaxValue();
        currAirValue = theFlightMovement.countEnergy(currAirValue / maxValueForPumping, out bonusValue);
        theLaunchBar.SetBar(maxValue, bonusValue);
        theBG.GoFly();
        // FLYING must be set before the drain starts, or its loop would exit at once.
        thePhase = phase.FLYING;
        StartCoroutine("StageAirLossWhenFligth");
    }

    IEnumerator StageAirLossWhenFligth()
    {
        while (thePhase == phase.FLYING)
        {
            currAirValue -= flyingStageAirLossValue;
            yield return new WaitForSeconds(flyingStageAirLossRate);
        }
        yield break;
    }

    /// <summary>
    /// Every foot travelled also costs one air, and the score shows the rounded-up total: 12.3
    /// becomes "13Ft.".
    /// </summary>
    public float updateTravelDistance(float updateDistance)
    {
        travelledRange += updateDistance;
        currAirValue -= updateDistance;
        theUILeader.setScore(Mathf.Ceil(travelledRange).ToString("F0") + "Ft.");
        return travelledRange;
    }

    /// <summary>
    /// damage is a fraction of maxValue, so 0.1 with maxValue 200 removes 20 air. It is ignored
    /// while invincible.
    /// </summary>
    public void doDamagePercentage(float damage)
    {

        if (!invincibility)
        {
            currAirValue -= damage * maxValue;
            //Get Damaged
            theFlightMovement.Damaged();
        }
    }
    /// <summary>
    /// A flat amount of air, likewise ignored while invincible.
    /// </summary>
    public void doDamage(float damage)
    {

        if (!invincibility)
        {
            currAirValue -= damage;
            //Get Damaged
            theFlightMovement.Damaged();
        }

    }

    public void BonusEnergyRunOut()
    {
        bonusValue = 0f;
    }

    /// <summary>
    /// energy is a fraction. With bonusValue 50, 0.2 adds 10; after BonusEnergyRunOut zeroes
    /// bonusValue, the same pickup with maxValue 200 adds 40.
    /// </summary>
    public void EarnedEnergy(float energy)
    {
        if (bonusValue > 0f)
        {
            currAirValue += energy * bonusValue;
        }
        else
        {
            currAirValue += energy * maxValue;
        }
    }

    public void CoinEarned(int coinValue)
    {
        // While the booster runs, 3 coins count as 6.
        if (coinBooster) { theCoinEarned += coinValue * 2; }
        else { theCoinEarned += coinValue; }
    }

    public void DiamondEarned(int diamondValue)
    {
        theDiamondEarned += diamondValue;
    }
    #endregion

    #region PowerUp

    /// <summary>
    /// Only zeroes the durations. Each running coroutine sees this on its next tick, up to about
    /// 0.067 s later, and then clears its own flag and effect.
    /// </summary>
    private void TurnOffAlleffect()
    {
        MagnetDuration = 0f;
        invincibleDuration = 0f;
        bottleCapBossterDuration = 0f;
        obstacleWithBenefitDuration = 0f;
    }

    void ActiveThisPowerUp(PowerUp thePowerUp)
    {
        if (thePowerUp == PowerUp.GOLD)
        {

        }
        else if (thePowerUp == PowerUp.INVINCIBLE)
        {

        }
        else if (thePowerUp == PowerUp.MAGNET)
        {

        }
        else if (thePowerUp == PowerUp.OBSTACLEWITHBENEFIT)
        {

        }
    }

    /// <summary>
    /// Sets rather than adds. A new 5 s pickup with 2 s left leaves 5 s, not 7, and no second
    /// coroutine starts while magnetIsOn.
    /// </summary>
    public void MagnetCond(float duration)
    {
        MagnetDuration = duration;
        if (!magnetIsOn)
        {

            StartCoroutine("Magnet");
        }

    }

    /// <summary>
    /// Same refresh rule as MagnetCond. doDamage and doDamagePercentage skip damage while the flag
    /// it raises holds.
    /// </summary>
    public void InvicibleCond(float duration)
    {
        invincibleDuration = duration;
        if (!InvincibleIsOn)
        {

            StartCoroutine("invincible");
        }

    }

    public void BottleCapBoosterCond(float duration)
    {
        bottleCapBossterDuration = duration;
        if (!bottleCapBoosterIsOn)
        {
            StartCoroutine("BottleCapBooster");
        }
    }

    public void ObstacleWithBenefitCond(float duration)
    {
        obstacleWithBenefitDuration = duration;

        if (!ObstacleWIthBenefitIsOn)
        {
            StartCoroutine("ObstacleWithBenefit");
        }
    }

    /// <summary>
    /// Counts down in steps of about 1/15 s and checks only after each wait, so an effect can
    /// outlast its duration by up to one step.
    /// </summary>
    IEnumerator Magnet()
    {
        magnetIsOn = true;

        theFlightMovement.Magnet(true);
        theFlightMovement.PlayEffect(PowerUp.MAGNET);

        while (MagnetDuration > 0)
        {
            yield return new WaitForSeconds(0.066666667f);
            MagnetDuration -= 0.066666667f;
        }

        theFlightMovement.Magnet(false);
        magnetIsOn = false;
        //Stop the effect
        theFlightMovement.StopEffect(PowerUp.MAGNET);
        yield break;
    }
    IEnumerator BottleCapBooster()
    {

        bottleCapBoosterIsOn = true;
        coinBooster = true;
        theFlightMovement.PlayEffect(PowerUp.GOLD);

        while (bottleCapBossterDuration > 0)
        {
            yield return new WaitForSeconds(0.066666667f);
            bottleCapBossterDuration -= 0.066666667f;
        }

        coinBooster = false;
        bottleCapBoosterIsOn = false;

        //Stop the effect
        theFlightMovement.StopEffect(PowerUp.GOLD);
        yield break;
    }

    /// <summary>
    /// Same countdown as the others, but the background is toggled instead of the rocket.
    /// </summary>
    IEnumerator ObstacleWithBenefit()
    {

        ObstacleWIthBenefitIsOn = true;

        theBG.PowerUpObstacleWithBenefit(true);

        while (obstacleWithBenefitDuration > 0)
        {
            yield return new WaitForSeconds(0.066666667f);
            obstacleWithBenefitDuration -= 0.066666667f;
        }

        theBG.PowerUpObstacleWithBenefit(false);

        ObstacleWIthBenefitIsOn = false;

        yield break;
    }
    IEnumerator invincible()
    {
        InvincibleIsOn = true;
        invincibility = true;
        theFlightMovement.PlayEffect(PowerUp.INVINCIBLE);

        while (invincibleDuration > 0)
        {
            yield return new WaitForSeconds(0.066666667f);
            invincibleDuration -= 0.066666667f;
        }

        invincibility = false;
        InvincibleIsOn = false;

        //Stop the effect
        theFlightMovement.StopEffect(PowerUp.INVINCIBLE);
        yield break;

    }
    #endregion

    #region Boss
    public void SetLevel(int level)
    {
        currentLevel = level;
    }

    public int Getlevel()
    {
        return currentLevel;
    }

    /// <summary>
    /// Freezes the background, takes the boss's attack and health, and starts moving both into
    /// place. PREPAREBOSSFIGHT has no Update case, so taps do nothing during the move.
    /// </summary>
    public void StartBossFight(BossObject theBossObject)
    {
        theBG.BossStopGame();
        currBoss = theBossObject;
        bossObject = theBossObject.gameObject;
        theBossObject.TakeBossData(out bossAttack, out bossHealth);

        StartCoroutine("MoveToPosition");
        thePhase = phase.PREPAREBOSSFIGHT;
    }

    /// <summary>
    /// About 60 steps of 1/60 s, so roughly one second. Vector3.Lerp clamps t, so a last step past
    /// 1 still lands exactly on the target.
    /// </summary>
    IEnumerator MoveToPosition()
    {
        theFlightMovement.StopGame();
        Vector3 currFlightPosition = theFlightMovement.transform.position;
        Vector3 currBossLocation = bossObject.transform.position;
        float theTime = 0f;
        while (theTime < 1f && isPlaying == true)
        {
            theTime += 0.016666668f;
            theFlightMovement.transform.position = Vector3.Lerp(currFlightPosition, rocketWhenBossFightPosition.transform.position, theTime);
            bossObject.transform.position = Vector3.Lerp(currBossLocation, bossFightPosition.transform.position, theTime);
            yield return new WaitForSeconds(0.016666668f);
        }

        // Skipped when the session was restarted during the move, because RestartFlying clears
        // isPlaying.
        if (isPlaying == true)
        {
            thePhase = phase.THEBOSSFIGHT;
            StartCoroutine("EnergyDrainWhenFightWithBoss");
        }
        yield break;
    }

    /// <summary>
    /// Moves only the rocket back. It then restarts the flying drain, which ended when the phase
    /// left FLYING.
    /// </summary>
    IEnumerator WinBackToPositon()
    {
        Vector3 currFlightPosition = theFlightMovement.transform.position;
        theBG.BossStartGame();
        float theTime = 0f;
        while (theTime < 1f && isPlaying == true)
        {
            theTime += 0.016666668f;
            theFlightMovement.transform.position = Vector3.Lerp(currFlightPosition, finalPumpRocketPosition.transform.position, theTime);
            yield return new WaitForSeconds(0.016666668f);
        }

        if (isPlaying == true)
        {
            theFlightMovement.StartGame();
            thePhase = phase.FLYING;
            StartCoroutine("StageAirLossWhenFligth");
        }

        yield break;
    }

    /// <summary>
    /// Removes bossAttack/30 every 1/30 s, about bossAttack air per second; bossAttack 15 costs 0.5
    /// per tick. The loop ends when the boss dies, air runs out or the session restarts.
    /// </summary>
    IEnumerator EnergyDrainWhenFightWithBoss()
    {
        while (bossHealth > 0 && currAirValue > 0f && isPlaying)
        {
            currAirValue -= bossAttack / 30f;
            theLaunchBar.UpdateBar(currAirValue);
            if (currAirValue <= 0f)
            {
                PlayerDiesWhenFightingTheBoss();
                StopCoroutine("EnergyDrainWhenFightWithBoss");
            }

            yield return new WaitForSeconds(0.033333335f);
        }
    }


    /// <summary>
    /// This will count as they died
    /// </summary>
    void PlayerDiesWhenFightingTheBoss()
    {
        thePhase = phase.DONEBOSSFIGHT;
        Died();
    }

    /// <summary>
    /// Each tap removes rocketDamage, so a 100 HP boss and damage 10 take 10 taps. DONEBOSSFIGHT
    /// stops further taps, and the bossHealth check ends the drain loop.
    /// </summary>
    void AttackBoss()
    {
        bossHealth -= rocketDamage;
        currBoss.UpdateHP(bossHealth);
        if (bossHealth <= 0)
        {
            currBoss.Defeated();
            thePhase = phase.DONEBOSSFIGHT;
            StartCoroutine("WinBackToPositon");
        }
    }
    #endregion

    /// <summary>
    /// Abandons the session without the result screen or saving. PauseResumeGame flips the pause
    /// state, which from paused restores time scale 1; the pumping or the tap prompt is then
    /// stopped and RestartFlying returns to the home screen.
    /// </summary>
    public void QuitGame()
    {
        PauseResumeGame();
        TurnOffAlleffect();

        if (thePhase == phase.PUMPING || thePhase == phase.STANDBY)
        {
            theFlightMovement.StopPumping();
        }
        else if (thePhase == phase.PREPUMPING)
        {
            CountDownManager.countDownMan.DespawnTap();
        }

        theFlightMovement.Die();
        theBG.StopGame();

        ChangeGamePhase(phase.ENDING);

        theFlightMovement.StopGame();
        canStartOnPlay = false;

        theUILeader.TurnOffPauseButton();

        RestartFlying();
    }


    /// <summary>
    /// Supplied from outside: the rocket sets it to its countdown.
    /// </summary>
    public delegate IEnumerator TakeOffProcedure(GameObject pumpingScreen,
    float theCountDown, Vector3 startingPumpingLoc,
    Vector3 targetPumpingLoc,
    Vector3 startingPumpingScale,
    Vector3 targetPumpScale,
    GameObject finalPumpRocketPosition,
    GameObject theFallPositionWhenDiePosition);


    public delegate void Procedures(TheBackGround theBG);


    public static void DoNothing()
    {
        //Ignore
    }
    public delegate void RepositionProcedure(GameObject pumpingScreen,
    Vector3 startingPumpingLoc,
    Vector3 startingPumpingScale,
    Transform theRocketPosition);

}
