using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Launch energy bar; values up to MaxValue fill the main bar, the excess fills the bonus bar.
/// </summary>
public class LaunchBar : MonoBehaviour 
{
	//Set Bar Uses Value because the value is increase during the tutorial
	//MaxValue is the max launch point that you can get without bonus energy;
	private float MaxValue;
	private float theCurrValue;
	private float MaxbonusValue;	//	MaxBonusValue is the max launch point that you get from bonus energy
	private float theCurrTargetPos;
	private float thecurrBonusTargetPos;
	public GameObject theIndicator;
	public GameObject theBonusIndicator;
	public GameObject theTop, theBot;
	public GameObject theDangerIcon;
	public float speed;
	public float topBotRange;
	public bool Horizontal;

	private Image theBar;
	private Image theBonusBar;

	private float[] theBarValue;
	
	[Tooltip ("From Back to Front")]
	public GameObject[] theBarLayer;
	// Use this for initialization
	void Awake () 
	{
		if (!Horizontal)
		{
			// Vertical height in world units between the end markers, used to place the danger
			// icon.
			topBotRange = theTop.transform.position.y - theBot.transform.position.y;
		}
	}

	void Start ()
	{
		theCurrTargetPos = 0.0f;
		if (Horizontal)
		{
			theBar = theIndicator.GetComponent<Image>();
			theBonusBar = theBonusIndicator.GetComponent<Image>();
			theBonusBar.fillAmount = 0;
		}
	}

	void Update ()
	{
		if (!Horizontal)
		{
			// Vertical mode scales the indicator along y by the fill fraction from 0 to 1.
			theIndicator.transform.localScale = 
				new Vector2(1.0f, Mathf.Lerp(0, 1.0f, theCurrTargetPos));
		}
		else
		{
			// While bonus energy remains only the bonus bar moves; the main bar stays full.
			if (thecurrBonusTargetPos > 0) theBonusBar.fillAmount = thecurrBonusTargetPos;
			else theBar.fillAmount = theCurrTargetPos;
		}
	}

	//Update the bar
	public void UpdateBar (float theValue)
	{
		if (theValue > MaxValue)
		{
			// Example: MaxValue 100, bonus 50, value 125 gives 25 / 50 = 0.5 on the bonus bar.
			theCurrValue = theValue - MaxValue;
			thecurrBonusTargetPos = theCurrValue / MaxbonusValue;
		}
		else
		{
			theCurrValue = theValue;
			theCurrTargetPos = theCurrValue / MaxValue;
			thecurrBonusTargetPos = 0.0f;
			// Runs once when energy falls back to the main range; -1 keeps it from firing again.
			if (MaxbonusValue > 0)
			{
				// theBonusBar is only set in Start in horizontal mode.
				theBonusBar.fillAmount = 0;
				MaxbonusValue = -1;
				// Notifies the manager that bonus energy is used up.
				GameplayManager.theGpMan.BonusEnergyRunOut();
			}
		}
	}
	
	//	Set the bar object
	public void SetBar (float theMaxValue, float[] theValue)
	{
		theBarValue = theValue;
		MaxValue = theMaxValue;
		ShapeTheBar();
	}
	
	//	Set Tutorial Bar
	public void SetBar (float theMaxValue)
	{
		MaxValue = theMaxValue;
	}

	//	Set Bar with bonus Value
	public void SetBar (float theMaxValue, float bonusValue)
	{
		MaxValue = theMaxValue;
		MaxbonusValue = bonusValue;
		if (bonusValue > 0)
		{
			if (theBar == null)
			{
				theBar = theIndicator.GetComponent<Image>();
			}
			// With bonus energy the main bar begins full, since bonus is spent before main energy.
			theBar.fillAmount = 1.0f;
		}
	}
	
	//	Shape the bar with set value, then Danger position
	void ShapeTheBar ()
	{
		for (int j = 0; j < theBarLayer.Length; j++)
		{
			// Each layer needs a matching entry in theBarValue, which must be at least as long.
			theBarLayer[j].transform.localScale = new Vector3(1.0f, theBarValue[j], 1.0f);
		}
		// Danger icon sits at the first layer's fraction of the bar height above theBot.
		theDangerIcon.transform.position = 
			new Vector2(theDangerIcon.transform.position.x, theBot.transform.position.y + (theBarValue[0]) * topBotRange);
	}

}
