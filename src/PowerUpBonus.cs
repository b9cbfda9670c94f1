using UnityEngine;

/// <summary>
/// Power-up pick-up: starts thePowerUp for bonusValue seconds, taken from the level table, and
/// reuses Bonus for sound, count and removal.
/// </summary>
public class PowerUpBonus : Bonus 
{
	public PowerUp thePowerUp;

	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		//	if the object is a player
		if(collider.gameObject.CompareTag("Player"))
		{
			TakeValue();
			switch (thePowerUp)
			{
				case PowerUp.MAGNET:
					GameplayManager.theGpMan.MagnetCond(bonusValue);
					break;
				case PowerUp.INVINCIBLE:
					GameplayManager.theGpMan.InvicibleCond(bonusValue);
					break;
				case PowerUp.GOLD:
					GameplayManager.theGpMan.BottleCapBoosterCond(bonusValue);
					break;
				case PowerUp.OBSTACLEWITHBENEFIT:
					GameplayManager.theGpMan.ObstacleWithBenefitCond(bonusValue);
					break;
			}
		}

		//	this will playing sound and destroy the item
		base.OnTriggerEnter2D(collider);
	}
}
