/*
 * Obstacle that damages the player on every contact while active but, unlike the base, never
 * stops, plays smoke or deactivates; both special-screen callbacks do nothing.
 */
using UnityEngine;

public class UndestroyableObstacle : Obstacle, ISpecialScreenObstacle
{
	private bool isAlive;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
	}

	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		// isActive is never cleared here, so each new contact deals damage again.
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			TakeValue();
			SoundManager.theSoundManager.PlaySfx(theDeathSound);
			GameplayManager.theGpMan.doDamage(damageToPlayer);
		}
	}

	#region ISpecialScreenObstacle implementation

	public void ShineBro ()
	{
		return;
	}

	public void StartedBro ()
	{
		return;
	}

	#endregion        
}
