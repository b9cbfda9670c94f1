using UnityEngine;
using DragonBones;
using System;

public class Bird : Birds, ChangeAnimationWhenCalled
{
	private int theRandom;
	public GameObject [] theBirdAnimation;

	protected override void Start()
	{
		// Runs before base.Start so theAnimComp is set when Birds.Start plays "Idle".
		RandomBird();
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		base.OnTriggerEnter2D(collider);
	}

	public void ChangeAnimation ()
	{
		RandomBird();
	}

	private void RandomBird()
	{
		foreach (GameObject theObj in theBirdAnimation)
		{
			theObj.SetActive(false);
		}
		// Exclusive upper bound with Length - 1 means the last entry in theBirdAnimation is never
		// picked.
		theRandom = UnityEngine.Random.Range
			(0, theBirdAnimation.Length - 1);
		theBirdAnimation[theRandom].SetActive(true);
		theAnimComp = theBirdAnimation[theRandom].GetComponentInChildren<UnityArmatureComponent>();
	}
}
