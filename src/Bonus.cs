/*
 * A pickup that triggers on an object tagged Player: it plays its sound, counts one collected
 * power-up and deactivates itself.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public TheSFXSounClipList theObtainedSound;
	public float bonusValue;
	public float[] theBonusValueForLevel;
	protected int theLevel;

	// Use this for initialization
	protected virtual void Start () {
		
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		
	}

	protected virtual void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.CompareTag ("Player")) {
			SoundManager.theSoundManager.PlaySfx (theObtainedSound);
			AchievementData.theIngameAchievementTempProgress.PowerUpCollected++;
			gameObject.SetActive (false);
		}
	}

	protected virtual void TakeValue(){
		theLevel = GameplayManager.theGpMan.Getlevel ();
		// Picks the value for the current level and clamps to the last entry; with three entries,
		// level 5 uses index 2. An empty table gives 1.
		if (theBonusValueForLevel.Length != 0) {
			if (theLevel <= theBonusValueForLevel.Length - 1) {
				bonusValue = theBonusValueForLevel [theLevel];
			} else {
				bonusValue = theBonusValueForLevel [theBonusValueForLevel.Length - 1];
			}
		} else {
			bonusValue = 1f;
		}
	}
}
