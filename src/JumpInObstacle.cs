/*
 * Obstacle launched through FlyIn: Fly places it at from, shows a bottom warning at that x for one
 * second, plays the fly-in sound, then moves it toward to and reports JobDone on arrival. Done
 * ends the flight early, clearing the warning if one was recorded, and also reports JobDone.
 */
using UnityEngine;
using System.Collections;

public class JumpInObstacle : Obstacle
{
	private Vector3 from;
	private Vector3 to;
	private float speed;
	public TheSFXSounClipList flyInSound;
	private int warningCode;
	protected override void Start ()
	{
		speed = 0.1f;
		base.Start ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

	/// <summary>
	/// Unlike the base, a hit applies damage and disables the colliders but plays no smoke, keeps
	/// moving and stays active.
	/// </summary>
	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			TakeValue();
			GameplayManager.theGpMan.doDamage(damageToPlayer);
			SoundManager.theSoundManager.PlaySfx(theDeathSound);
			foreach (Collider theCol in theCollider)
			{
				theCol.enabled = false;
			}
		}
	}

	public void Done ()
	{
		if (warningCode != -1) WarningManager.theWarningController.DeactiveWarning (warningCode);
		StopCoroutine ("Fly");
		isActive = false;
		JumpInManager.jumpInMan.JobDone (this.gameObject);
	}

	public void FlyIn(Vector3 from, Vector3 to)
	{
		// -1 means no warning shown yet, so Done skips deactivation when called before Fly reaches
		// its warning.
		warningCode = -1;
		this.from = from;
		this.to = to;
		canMove = true;
		StartCoroutine ("Fly");
	}

	private IEnumerator Fly()
	{
		transform.position = from;
		warningCode = WarningManager.theWarningController.ActiveBotWarning (this.transform.position.x);
		yield return new WaitForSeconds (1.0f);
		SoundManager.theSoundManager.PlaySfx (flyInSound);
		WarningManager.theWarningController.DeactiveWarning (warningCode);
		while (transform.position != to) 
		{
			if (canMove) 
			{
				// MoveTowards never overshoots, so the loop ends exactly at to, moving 0.1 units
				// per step at about 60 steps a second.
				transform.position = Vector3.MoveTowards(transform.position, to, speed);
			}
			yield return new WaitForSeconds (1.0f / 60);
		}

		JumpInManager.jumpInMan.JobDone (this.gameObject);
	}
}
