/*
 * Collectible coin that credits bonusValue, cast to int, when the player touches it and hides its
 * owning obstacle if it has one; touching a Magnet starts a coroutine that pulls it toward the
 * magnet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coin : MonoBehaviour 
{
	public TheSFXSounClipList theObtainedSound;
	public float bonusValue;

	private float speed;
	private Transform magnetTarget;
	private bool isObstacle;
	private  Obstacle daObstacle;

	protected void Start () 
	{
		speed = 0.2f;
	}

	protected void Update () 
	{
	
	}

	/// <summary>
	/// Called from Obstacle.Start for coins placed under an obstacle, so picking this coin up
	/// deactivates that obstacle.
	/// </summary>
	public void IsObstacle(Obstacle theObstacle)
	{
		isObstacle = true;
		daObstacle = theObstacle;
	}

	protected void OnTriggerEnter2D(Collider2D collider)
	{
		//	if the object is a player
		if(collider.gameObject.CompareTag("Player"))
		{
			//	Coin Obtained
			GameplayManager.theGpMan.CoinEarned((int)bonusValue);

			//	Sound Effect
			if (isObstacle) daObstacle.DestroyedAsCoin();
			SoundManager.theSoundManager.PlaySfx(theObtainedSound);

			//	deactivate the coin
			gameObject.SetActive(false);
		}
		//	if the facing object is a magnet
		else if (collider.gameObject.CompareTag("Magnet"))
		{
			magnetTarget = collider.transform;
			StartCoroutine("Magnet");
		}
	}

	/// <summary>
	/// Each step closes 20% of the remaining gap, about 60 times a second: 10 units away becomes 8,
	/// then 6.4; Unity's Vector3 inequality is approximate, so the loop ends once within a tiny
	/// distance.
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
