/*
 * Drives a rocket through a round and turns the pumping bar into flight energy. It registers its
 * countdown, energy-out and repositioning routines with GameplayManager, and plays DragonBones
 * animations for idle, pumping, flying, hits and falling. SetUp must run before a round, because
 * GameplayManager calls back into the rocket through the delegates it installs. The coroutines
 * share the isPumping, isDamaged, isFalling and IsFlying flags. Nearly every step checks
 * GameplayManager.isPlaying, so a round that ends midway halts the rocket's sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StandartRocket : FligthMovement, EnergyCounting
{
    public GameObject theMagnet;
    public RocketEffectController theEffect;

    /// <summary>
    /// Thresholds on the 0-to-1 bar read by countEnergy: index 1 is the upper mark and index 2 the
    /// lower one. Index 0 is not read in this class.
    /// </summary>
    [Range(0, 1)]
    public float[] barValuePercentage;
    /// <summary>
    /// Bonus as a percentage of MaxEnergy, paid when the bar ends above the upper mark.
    /// </summary>
    public float BonusValue;
    public float[] barPercentageValuePub { get => barValuePercentage; }

    [SerializeField]
    private float theLeakingRateWhenPumping;
    [SerializeField]
    private int damage;

    public float MaxEnergy;

    [SerializeField]
    private int price;
    [SerializeField]
    private PriceType thePriceType;

    [SerializeField]
    private RocketDiff theRocketDiff;

    public int damagePub { get => damage; }

    // Used for take off process pass via parameter
    private delegate void TakeOffProcedure();
    /// <summary>
    /// Set in Awake to StandartTakeOff and invoked by SetUp.
    /// </summary>
    private TakeOffProcedure takeOffProcedure;

    private bool isPumping;
    private float thePumpingTime;

    private bool isFalling;
    private float damagedAnimationTime;

    private DragonBones.UnityArmatureComponent theAnimationCon;

    //Used to check if the player still alive, even if it is flying
    protected bool StillAlive;

    #region About Flying State
    protected bool IsFlying;
    private bool isDamaged;
    #endregion

    private GameObject theFallPositionWhenDieTarget;

    protected override void Awake()
    {
        takeOffProcedure = StandartTakeOff;
        theAnimationCon = GetComponentInChildren<DragonBones.UnityArmatureComponent>();
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        isPumping = false;
        IsFlying = false;
        theAnimationCon.animation.Play("Stay");
    }

    protected override void Update()
    {
        base.Update();
    }

    public void SetUp()
    {
        takeOffProcedure();
    }

    private void StandartTakeOff()
    {
        // These are handed over as delegates, so GameplayManager calls them later with its own
        // arguments.
        GameplayManager.theGpMan.theTakeOffProcedure = StartCountdown;
        GameplayManager.theGpMan.energyIsOutProcedures = EnergyIsOut;
        GameplayManager.theGpMan.theRocketRepostionProcedure = GetBackAll;
    }

    private void ResetGame()
    {
        isDamaged = false;

        StillAlive = true;
    }

    /// <summary>
    /// Runs in three timed stages. First a countdown shows 3, 2 and 1. Next the pumping screen
    /// moves for half a second. Then, if air remains, the rocket glides to its final spot before
    /// stable flight; with no air the player dies instead.
    /// </summary>
    private IEnumerator StartCountdown(GameObject pumpingScreen, float theCountDown, Vector3 startingPumpingLoc, Vector3 targetPumpingLoc, Vector3 startingPumpingScale, Vector3 targetPumpScale, GameObject finalPumpRocketPosition, GameObject theFallingRocketWhenDeadPositon)
    {
        float theCountDownConst = theCountDown;

        theFallPositionWhenDieTarget = theFallingRocketWhenDeadPositon; 

        ResetGame();

        while (theCountDown > 0 && GameplayManager.isPlaying)
        {
            if(theCountDown>2)
                CountDownManager.countDownMan.SpawnNumber(3);
            else if (theCountDown > 1)
                CountDownManager.countDownMan.SpawnNumber(2);
            else if (theCountDown > 0)
                CountDownManager.countDownMan.SpawnNumber(1);
            // Ticks about 30 times a second. While theCountDown is above 2 it shows 3, above 1 it
            // shows 2, and above 0 it shows 1, so a 3-second countdown shows each number for
            // roughly 30 ticks.
            yield return new WaitForSeconds(0.033333335f);
            theCountDown -= 0.033333335f;
        }

        if (GameplayManager.isPlaying) 
        {
            GameplayManager.theGpMan.TimeUpforPumping();
            CountDownManager.countDownMan.SpawnNumber(0);

            theCountDown = 0.5f;
            theCountDownConst = theCountDown;

            while (theCountDown > 0 && GameplayManager.isPlaying)
            {
                // As theCountDown falls from 0.5 to 0, the lerp moves from the starting values
                // toward the target ones, so the screen reaches its target place and scale over
                // half a second.
                pumpingScreen.transform.position = Vector3.Lerp(targetPumpingLoc, startingPumpingLoc, theCountDown / theCountDownConst);
                pumpingScreen.transform.localScale = Vector3.Lerp(targetPumpScale, startingPumpingScale, theCountDown / theCountDownConst);
                yield return new WaitForSeconds(0.016666668f);
                theCountDown -= 0.016666668f;
            }
        }

        if (GameplayManager.isPlaying) 
        {
            // Lerp with 0 gives the target value, so the screen lands exactly there whatever the
            // last tick left.
            pumpingScreen.transform.position = Vector3.Lerp(targetPumpingLoc, startingPumpingLoc, 0);
            pumpingScreen.transform.localScale = Vector3.Lerp(targetPumpScale, startingPumpingScale, 0);

            if (GameplayManager.theGpMan.currAirValue > 0 && GameplayManager.isPlaying)
            {
                // Unparenting means later moves of the pumping screen no longer carry the rocket.
                transform.SetParent(null);

                Vector3 lastPosRocket = transform.position;
                GameplayManager.theGpMan.TakeOff();

                theCountDown = 1f;

                while (theCountDown > 0 && GameplayManager.isPlaying)
                {
                    // theCountDown drops by 0.0333 every 0.0167-second wait, so the rocket glides
                    // from where it was to the final position in about 30 steps, roughly half a
                    // second.
                    transform.position = Vector3.Lerp(finalPumpRocketPosition.transform.position, lastPosRocket, theCountDown);
                    yield return new WaitForSeconds(0.016666668f);
                    theCountDown -= 0.033333335f;
                }
                if(GameplayManager.isPlaying)
                {
                    takeYourPermanentPosition();
                    GameplayManager.theGpMan.StableFlying();
                    IsFlying = true;
                }
            }
            else
            {
                if (GameplayManager.isPlaying)
                {
                    // With no air left at launch, the round ends through Died instead of a
                    // take-off.
                    GameplayManager.theGpMan.Died();
                }
            }
        }
    }

    /// <summary>
    /// StopCoroutine by name only halts coroutines started by name, which is how Die starts
    /// FallingProcess.
    /// </summary>
    private void GetBackAll(GameObject pumpingScreen, Vector3 startingPumpingLoc, Vector3 startingPumpingScale, Transform theRocketPosition)
    {
        if (isFalling)
        {
            isFalling = false;
            StopCoroutine("FallingProcess");
        }

        pumpingScreen.transform.position = startingPumpingLoc;
        pumpingScreen.transform.localScale = startingPumpingScale;

        // Reparenting puts the rocket back on the pumping screen at the launch spot, at unit
        // scale.
        transform.SetParent(pumpingScreen.transform);
        transform.position = theRocketPosition.position;
        transform.localScale = new Vector3(1, 1, 1);
    }

    private void EnergyIsOut(TheBackGround theBG)
    {
        GameplayManager.theGpMan.ChangeGamePhase(phase.ENDING);

        theBG.StopGame();
        StopGame();
        theAnimationCon.animation.Play("Stay");
        IsFlying = false;
        theBG.Restart();
        GameplayManager.theGpMan.RestartFlying();
    }

    public void PumpTheRocket()
    {
        // Each pump resets the timer, so fast pumping keeps one animation going and only the first
        // call starts the coroutine. The rocket returns to Stay about 0.3 to 0.4 seconds after the
        // last pump.
        thePumpingTime = 0.3f;
        if (!isPumping)
        {
            isPumping = true;
            StartCoroutine("PumpingAnimation");
        }
    }

    private IEnumerator PumpingAnimation()
    {
        theAnimationCon.animation.Play("Pump");
        while (thePumpingTime > 0)
        {
            thePumpingTime -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        isPumping = false;
        theAnimationCon.animation.Play("Stay");
    }

    public void Damaged()
    {
        // damagedAnimationTime is read when DamagedAnimation starts its wait, so a hit during the
        // animation does not lengthen it.
        damagedAnimationTime = 1f;
        if (!isDamaged)
        {
            StartCoroutine("DamagedAnimation");
        }
    }

    private IEnumerator DamagedAnimation()
    {
        theAnimationCon.animation.Play("FlyHit");
        isDamaged = true;
        yield return new WaitForSeconds(damagedAnimationTime);
        // If the rocket died or stopped flying meanwhile, isDamaged stays true, and further hits
        // start no animation until ResetGame clears it.
        if (StillAlive && IsFlying)
        {
            isDamaged = false;
            theAnimationCon.animation.Play("Fly");
        }
    }

    public void Fly()
    {
        theAnimationCon.animation.Play("Fly");
    }

    //Used to stop all animation when pumping is finished
    public void StopPumping()
    {
        // Stops every coroutine on this component, including the countdown, a fall and a hit
        // animation, not only the pumping one.
        StopAllCoroutines();
        isPumping = false;
        CountDownManager.countDownMan.setAllNumberInactive();
    }

    public void Idle()
    {
        theAnimationCon.animation.Play("Stay");
    }

    public void Die()
    {
        if(GameplayManager.isPlaying)
        {
            theAnimationCon.animation.Play("Fall");
            StartCoroutine("FallingProcess");
            IsFlying = false;
        }
    }

    public void PrepareToRelocateToLaunchPad()
    {
    }

    private IEnumerator FallingProcess()
    {
        // Only the height changes, so the rocket drops straight down to the y of the fall target.
        Vector3 theTargetPos = new Vector3(transform.position.x, theFallPositionWhenDieTarget.transform.position.y, transform.position.z);
        isFalling = true;
        float fallSpeedStep=0;
        for (int i=0;i<100;i++)
        {
            if (GameplayManager.isPlaying)
            {
                // Speed ramps up over the first 40 steps of about 1/60 second each. Example: step
                // 20 moves 0.2 + 20/40 × 0.4 = 0.4 units, and from step 40 on each step moves 0.6.
                if (i < 40)
                {
                    fallSpeedStep = i;
                }
                else
                {
                    fallSpeedStep = 40f;
                }
                yield return new WaitForSeconds(0.0166666675f);
                transform.position = Vector3.MoveTowards(transform.position, theTargetPos, 0.2f + fallSpeedStep/40 * 0.4f);
            }
            else
            {
                // Setting i to 100 ends the loop once the round stops.
                i = 100;
            }
        }
        isFalling = false;
    }

    /// <summary>
    /// Maps the bar level to energy in three bands when there are at least three thresholds.
    /// Example with marks 0.8 at index 1 and 0.4 at index 2, MaxEnergy 100 and BonusValue 10: bar
    /// 0.9 gives a bonus of 10 and returns 110; bar 0.6 gives 20 + 0.5 × 80 = 60; bar 0.2 gives 0.5
    /// × 20 = 10. With fewer thresholds the bar scales MaxEnergy linearly and the bonus is 0.
    /// </summary>
    public float countEnergy(float theBarsEnergy, out float BonusEnergy)
    {
        BonusEnergy = 0;
        if (barPercentageValuePub.Length > 2)
        {
            if (theBarsEnergy > barValuePercentage[1])
            {
                BonusEnergy = BonusValue/100*MaxEnergy;
                return (MaxEnergy + BonusEnergy);
            }
            else if (theBarsEnergy > barValuePercentage[2])
            {
                return 0.2f * MaxEnergy + ((theBarsEnergy - barValuePercentage[2]) / (barValuePercentage[1] - barValuePercentage[2]) * (0.8f * MaxEnergy));
            }
            else
            {
                return (theBarsEnergy / barValuePercentage[2] * (0.2f*MaxEnergy));
            }
        }

        return (theBarsEnergy * MaxEnergy);

    }

    /// <summary>
    /// Linear form with no bands and no bonus: a bar at 0.5 gives half of MaxEnergy.
    /// </summary>
    public float countEnergy(float theBarsEnergy)
    {
        return (theBarsEnergy * MaxEnergy);
    }

    public float takeMaxValue()
    {
        return MaxEnergy;
    }

    public void Magnet(bool cond)
    {
        theMagnet.SetActive(cond);
    }

    public void PlayEffect(PowerUp theEffect)
    {
        this.theEffect.ActiveEffect(theEffect);
    }

    public void StopEffect(PowerUp theEffect)
    {
        this.theEffect.DeactiveEffect(theEffect);
    }

    public PriceType getType { get => thePriceType; }

    public int getPrice { get => price; }
    public RocketDiff getRocketDiff { get => theRocketDiff; }

    public float leakingRatePub { get => theLeakingRateWhenPumping; }
    public float getMaxEnergy { get => MaxEnergy; }
}
