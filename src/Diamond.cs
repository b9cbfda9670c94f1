/*
 * Bonus pickup that credits bonusValue as diamonds on player contact and is pulled toward a Magnet
 * like Coin; the Bonus handler runs afterward for every collider, not only the player.
 */
using UnityEngine;
using System.Collections;

public class Diamond : Bonus 
{
	private float speed;
	private Transform magnetTarget;
	protected override void Start ()
	{
		base.Start();
		speed = 0.1f;
	}

	protected override void Update ()
	{
		base.Update();
	}

	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		//	if the object is a player
		if(collider.gameObject.CompareTag("Player"))
		{
			//	Diamond Obtained
			GameplayManager.theGpMan.DiamondEarned((int)bonusValue);
		}
		else if (collider.gameObject.CompareTag("Magnet"))
		{
			magnetTarget = collider.transform;
			StartCoroutine("Magnet");
		}

		//	this will playing sound and destroy the item
		base.OnTriggerEnter2D(collider);
	}

	/// <summary>
	/// Closes 10% of the remaining gap per step, half Coin's rate: 10 units away becomes 9, then
	/// 8.1.
	/// </summary>
	IEnumerator Magnet()
	{
		while (transform.position != magnetTarget.transform.position)
		{
			transform.position = Vector3.Lerp(transform.position, magnetTarget.position, speed);
			yield return new WaitForSeconds(1.0f / 60);
		}
		
	}
}
