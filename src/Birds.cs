/*
 * Horizontally moving obstacle: Start picks a random direction and mirrors the sprite to match,
 * FixedUpdate moves it by speed each physics step while canMove is set, and touching the side wall
 * ahead reverses it. A player hit while active also counts a bird hit toward in-game achievement
 * progress.
 */
using UnityEngine;
using DragonBones;

public class Birds : Obstacle 
{
	public float speed;
	public bool goLeft;

	protected override void Start ()
	{
		//	direction random
		base.Start();
		// Range(0, 2) returns 0 or 1, so each roll is even, but a goLeft already set true in the
		// Inspector stays true on a 1.
		int dir = Random.Range(0, 2);
		if (dir == 0)
		{
			goLeft = true;
		}

		if (goLeft)
		{
			transform.localScale = new Vector3(1, 1, 1);
		}
		else 
		{
			transform.localScale = new Vector3(-1, 1, 1);
		}

		// Zero is treated as unset and falls back to 0.03 units per physics step.
		if (speed == 0)
		{
			speed = 0.03f;
		}

		if (theAnimComp != null)
		{
			theAnimComp.animation.Play("Idle");
		}
	}

	protected override void Update()
	{
		base.Update();
	}
	
	protected override void FixedUpdate () 
	{
		if (canMove)
		{
			if(goLeft)
			{
				this.MoveToLeft();
			}
			else
			{
				this.MoveToRight();
			}
		}
		base.FixedUpdate ();
	}
	
	private void MoveToRight()
	{
		transform.Translate(Vector3.left * speed * -1);
	}
	
	private void MoveToLeft()
	{
		transform.Translate(Vector3.left * speed);
	}

	//	when triggered
	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		//	If the triggered object is a side wall, change direction
		if (collider.gameObject.CompareTag("SideWall"))
		{
			// Matching the wall name to the current direction means only the wall ahead flips it,
			// so a wall behind can't reverse it again.
			if (goLeft && collider.transform.name == "Left")
			{
				goLeft = !goLeft;
				transform.localScale = new Vector3(-1, 1, 1);
			}
			else if(!goLeft && collider.transform.name == "Right")
			{
				goLeft = !goLeft;
				transform.localScale = new Vector3(1, 1, 1);
			}
		}
		//	if the collided collider is an object with player tag and this bird is active
		base.OnTriggerEnter2D(collider);
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			AchievementData.theIngameAchievementTempProgress.birdHit += 1;
			isActive = false;
		}
	}
}
