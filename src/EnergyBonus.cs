using UnityEngine;

/// <summary>
/// Extra air pick-up: adds bonusValue, a share of the rocket's air taken from the level table, and
/// reuses Bonus for sound, count and removal.
/// </summary>
public class EnergyBonus : Bonus 
{
	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		//	if the object is a player
		if(collider.gameObject.CompareTag("Player"))
		{
			TakeValue();
			GameplayManager.theGpMan.EarnedEnergy(bonusValue);
		}

		//	this will playing sound and destroy the item
		base.OnTriggerEnter2D(collider);
	}
}
