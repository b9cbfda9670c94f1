/*
 * Launch base whose armature is stopped at start; PumpTheRocket plays Air2, and the coroutine
 * fades into Stay once about 0.3 s pass without another pump.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
public class StandartBase : MonoBehaviour 
{
	private UnityArmatureComponent theAnimationCon;
	private float thePumpingTime;
	private bool isPumping;
	[SerializeField]int price;
	public int getPrice{
		get{return price;}
	}

	void Start()
	{
		isPumping = false;
		theAnimationCon = GetComponentInChildren<UnityArmatureComponent>();
		theAnimationCon.animation.Stop(null);
	}

	public void PumpTheRocket()
	{
		// Repeated calls only reset the countdown rather than start a second coroutine, so rapid
		// pumping keeps Air2 running.
		thePumpingTime = 0.3f;
		if (!isPumping)
		{
			isPumping = true;
			StartCoroutine("PumpingAnimation");
		}
	}

	private IEnumerator PumpingAnimation ()
	{
		theAnimationCon.animation.Play("Air2");
		while (thePumpingTime > 0.0f)
		{
			thePumpingTime -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		isPumping = false;
		theAnimationCon.animation.FadeIn("Stay",0.02f,-1,0,null,AnimationFadeOutMode.SameLayerAndGroup);
	}
}
