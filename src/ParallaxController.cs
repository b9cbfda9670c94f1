/*
 * Randomizes a parallax decoration's armature: half the time it is hidden, otherwise one of the
 * clips A to J plays.
 */
using UnityEngine;
using DragonBones;

public class ParallaxController : MonoBehaviour 
{

	private int theRandom;
	
	private UnityArmatureComponent theAnimCont;

	void Awake()
	{
		theAnimCont = GetComponentInChildren<UnityArmatureComponent>();
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void RandomTheParalax()
	{
		// Reactivated first so a hide from an earlier roll doesn't leave it off when a clip is
		// picked.
		theAnimCont.gameObject.SetActive(true);
		theRandom = Random.Range(0, 2);
		if (theRandom == 0)
		{
			theAnimCont.gameObject.SetActive(false);
		}
		else
		{
			// Range(0, 11) yields 0 to 10; both 9 and the default play J, so J comes up 2 times in
			// 11 and each other clip 1 in 11.
			theRandom = Random.Range(0, 11);
			switch (theRandom)
			{
				case 0:
					theAnimCont.animation.Play("A");
					break;
				case 1:
					theAnimCont.animation.Play("B");
					break;
				case 2:
					theAnimCont.animation.Play("C");
					break;
				case 3:
					theAnimCont.animation.Play("D");
					break;
				case 4:
					theAnimCont.animation.Play("E");
					break;
				case 5:
					theAnimCont.animation.Play("F");
					break;
				case 6:
					theAnimCont.animation.Play("G");
					break;
				case 7:
					theAnimCont.animation.Play("H");
					break;
				case 8:
					theAnimCont.animation.Play("I");
					break;
				case 9:
					theAnimCont.animation.Play("J");
					break;
				default:
					theAnimCont.animation.Play("J");
					break;
			}
		}
		
	}
}
