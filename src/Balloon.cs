using UnityEngine;
using DragonBones;

//	Obstacles
public class Balloon : Obstacle, ChangeAnimationWhenCalled
{
	/// <summary>
	/// Index of the chosen balloon variant, picked in Start and again on ChangeAnimation.
	/// </summary>
	private int theRandom;
	public GameObject [] theBalloonAnimation;
	
	protected override void Start()
	{
		base.Start();
		RandomBalloon();
		
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	//	when triggered
	protected override void OnTriggerEnter2D(Collider2D collider)
	{
		//	if the collided collider is an object with player tag and this this balloon is active
		base.OnTriggerEnter2D(collider);
		if(collider.gameObject.CompareTag("Player") && isActive)
		{
			isActive = false;
		}
	}
	
	private void RandomBalloon()
	{	
		foreach (GameObject theObj in theBalloonAnimation)
		{
			theObj.SetActive(false);
		}
		
		// Upper bound is exclusive, so only the first three entries of theBalloonAnimation are
		// ever chosen; the array needs at least three.
		theRandom = Random.Range(0, 3);
		theBalloonAnimation[theRandom].SetActive(true);
		// The obstacle base animates and hides whatever theAnimComp points at, so it must follow
		// the active variant.
		theAnimComp = theBalloonAnimation[theRandom].GetComponent<UnityArmatureComponent>();
	}

	public void ChangeAnimation ()
	{
		RandomBalloon();
	}
}
