/*
 * Pump animation driver: PumpDown and GlowPump play fixed clips, while PumpTheRocket plays Pump
 * and stops the armature once about 0.3 s pass without another call.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

public class StandartPump : MonoBehaviour 
{
	
	private UnityArmatureComponent theAnimationCon;
	private float thePumpingTime;
	private bool isPumping;
	void Awake()
	{
		
	}
	// Use this for initialization
	void Start () 
	{
		theAnimationCon = GetComponentInChildren<UnityArmatureComponent>();
		isPumping = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void PumpDown()
	{
		theAnimationCon.animation.Play("Pump_down");
	}

	public void GlowPump()
	{
		if (theAnimationCon == null)
		{
			// GlowPump may run before Start has cached the armature, so it looks it up itself.
			theAnimationCon = GetComponentInChildren<UnityArmatureComponent>();
		}
		theAnimationCon.animation.Play("Pump_down_glow");
	}
	
	public void PumpTheRocket()
	{
		
		thePumpingTime = 0.3f;
		// Later calls just refill the countdown, keeping one coroutine and one Pump clip running
		// while pumping continues.
		if (!isPumping)
		{
			isPumping = true;
			StartCoroutine("PumpingAnimation");
		}
	}
	
	private IEnumerator PumpingAnimation ()
	{
		theAnimationCon.animation.Play("Pump");
		while (thePumpingTime > 0.0f)
		{
			thePumpingTime -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		isPumping = false;
		theAnimationCon.animation.Stop(null);
	}
}
