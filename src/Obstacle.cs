/*
 * Base for obstacles that harm the player: Start caches child coins and colliders, separates Smoke
 * armatures from the main animation, and hides the coins after recording their local positions. A
 * player hit while isActive looks up level-based damage, applies it, plays the death sound and
 * runs Destroyed, which hides the main animation, plays the smoke and deactivates the object once
 * the last smoke finishes. TransformToCoin swaps the obstacle for its coins and back, and Refresh
 * puts the coins back where Start found them.
 */
using UnityEngine;
using System.Collections.Generic;
using DragonBones;
using System.Collections;

public class Obstacle : MonoBehaviour 
{						
	public TheSFXSounClipList theDeathSound;
	public TheSFXSounClipList oneSound;
	public delegate void OnTheCenterOfTheFrame();

	protected Coin [] coinList;
	Dictionary<GameObject, Vector3> coinPosition = new Dictionary<GameObject, Vector3>();
	protected Collider [] theCollider;

	protected bool isActive;
	protected bool canMove;
	protected bool isDead;
	public float[] damageToPlayerPerLevel;
	protected float damageToPlayer;
	private int theLevel;
	

	protected UnityArmatureComponent theAnimComp;
	List<UnityArmatureComponent> smokeCollection = new List<UnityArmatureComponent>();
	
	protected virtual void Start ()
	{
		//	Basic I need for obstacle initialization 
		isActive = true;
		canMove = true;
		isDead = false;

		coinList = GetComponentsInChildren<Coin>();
		theCollider = GetComponents<Collider>();

		//	divide between coin bonus gameobjects and real obstacles
		foreach (UnityArmatureComponent theAR in GetComponentsInChildren<UnityArmatureComponent>())
		{
			if (theAR.gameObject.CompareTag("Smoke"))
			{
				smokeCollection.Add(theAR);
			}
			else if (!theAR.gameObject.CompareTag("Coin"))
			{
				// Takes the first active armature GetComponentInChildren finds, not necessarily
				// theAR; if no armature qualifies, whatever a subclass set before base.Start is
				// kept.
				theAnimComp = GetComponentInChildren<UnityArmatureComponent>();
			}
		}
		foreach (Coin theCoin in coinList)
		{
			// Start runs once per component, so each coin is recorded once; Refresh reads these
			// positions back.
			coinPosition.Add(theCoin.gameObject, theCoin.transform.localPosition);
			theCoin.IsObstacle(this);
			// Coins stay hidden until TransformToCoin(true) or Refresh shows them.
			theCoin.gameObject.SetActive(false);
		}
	}
	
	protected virtual void Update () 
	{
	}
	
	protected virtual void FixedUpdate()
	{
		
	}

	protected virtual void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			TakeValue();
			GameplayManager.theGpMan.doDamage(damageToPlayer);
			SoundManager.theSoundManager.PlaySfx(theDeathSound);
			canMove = false;
			StartCoroutine("Destroyed");
		}
	}

	protected IEnumerator Destroyed()
	{
		foreach (Collider theCol in theCollider)
		{
			theCol.enabled = false;
		}
		//	Hide Real Object
		theAnimComp.gameObject.SetActive(false);

		//	Show Smoke
		for (int i = 0; i < smokeCollection.Count; i++)
		{
			smokeCollection[i].animation.Play("smoke", 1);
		}
		// Needs at least one Smoke armature: the wait polls only the last one, 15 times a second.
		while (!smokeCollection[smokeCollection.Count - 1].animation.isCompleted)
			yield return new WaitForSeconds(1.0f / 15);
		// Colliders and the main animation are restored before deactivation so the object comes
		// back intact if reactivated.
		foreach (Collider theCol in theCollider)
		{
			theCol.enabled = true;
		}
		//	Destroy This Gameobject
		this.gameObject.SetActive(false);
		theAnimComp.gameObject.SetActive(true);
	}
	
	public void StartAsCoin()
	{
		StartCoroutine("CoinStarter");
	}

	IEnumerator CoinStarter()
	{
		// If Start hasn't set theAnimComp yet, wait until the end of the frame so TransformToCoin
		// has it.
		if (theAnimComp == null)
		{
			yield return new WaitForEndOfFrame();
		}
		TransformToCoin(true);
	}

	public void MakeSound()
	{
		SoundManager.theSoundManager.PlaySfx(oneSound);
	}

	/// <summary>
	/// true disarms the obstacle, hides its animation and colliders and shows the coins; false
	/// undoes each of those steps.
	/// </summary>
	public void TransformToCoin(bool cond)
	{
		if (cond)
		{
			isActive = false;
			canMove = false;
			theAnimComp.gameObject.SetActive(false);
			foreach (Collider theCol in theCollider)
			{
				theCol.enabled = false;
			}
			foreach (Coin theCoin in coinList)
			{
				theCoin.gameObject.SetActive(true);
			}
		}
		else
		{
			isActive = true;
			canMove = true;
			theAnimComp.gameObject.SetActive(true);
			foreach (Collider theCol in theCollider)
			{
				theCol.enabled = true;
			}
			foreach (Coin theCoin in coinList)
			{
				theCoin.gameObject.SetActive(false);
			}
		}
	}

	public void Refresh()
	{
		foreach (Coin theCoin in coinList)
		{
			theCoin.gameObject.SetActive(true);
			// Returns each coin to the local position recorded in Start, undoing any magnet pull.
			theCoin.transform.localPosition = coinPosition[theCoin.gameObject];
		}
	}
	
	/// <summary>
	/// Called by a child Coin when the player picks it up.
	/// </summary>
	public void DestroyedAsCoin()
	{
		this.gameObject.SetActive(false);
	}

	protected virtual void TakeValue()
	{
		//Take Damage Value Based on Level
		theLevel = GameplayManager.theGpMan.Getlevel();
		// The level indexes the array and is clamped to its last entry: with {5, 10, 15}, level 1
		// gives 10 and level 7 gives 15; an empty array gives 5.
		if (damageToPlayerPerLevel.Length != 0)
		{
			if (theLevel <= damageToPlayerPerLevel.Length - 1)
			{
				damageToPlayer = damageToPlayerPerLevel[theLevel];
			}
			else
			{
				damageToPlayer = damageToPlayerPerLevel[damageToPlayerPerLevel.Length - 1];
			}
		}
		else
		{
			damageToPlayer = 5;
		}
	}
}
