using UnityEngine;

/// <summary>
/// Obstacle that counts one alien hit for the achievements each time the player strikes it.
/// </summary>
public class Alien : Obstacle 
{
	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		base.OnTriggerEnter2D(collider);
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			// Counted only while active, so one alien adds at most one hit.
			AchievementData.theIngameAchievementTempProgress.alienHit += 1;
			isActive = false;
		}
	}
}
