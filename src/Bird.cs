/*
 * Bird obstacle that shows one randomly chosen animation variant from theBirdAnimation, picked at
 * start and again each time ChangeAnimation is called, while movement, wall bouncing and hits come
 * from Birds.
 */
using UnityEngine;
using DragonBones;
using System;

public class Bird : Birds, ChangeAnimationWhenCalled
{
	private int theRandom;
	public GameObject [] theBirdAnimation;

	protected override void Start()
	{
		// Runs before base.Start so only the chosen variant is active when the base classes look
		// up the armature and play Idle on it.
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
		// The upper bound is exclusive, so every entry in theBirdAnimation can be picked.
		theRandom = UnityEngine.Random.Range
			(0, theBirdAnimation.Length);
		theBirdAnimation[theRandom].SetActive(true);
		theAnimComp = theBirdAnimation[theRandom].GetComponentInChildren<UnityArmatureComponent>();
	}
}
