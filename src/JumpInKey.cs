/*
 * Special-screen object that, once StartedBro is called, checks every 0.1 s until it falls below y
 * = 4, then hands its prefab name and x position to JumpInManager and hides itself.
 */
using UnityEngine;
using System.Collections;

public class JumpInKey : MonoBehaviour, ISpecialScreenObstacle
{
	string theCode;

	private IEnumerator FlyIn()
	{
		while (transform.position.y >= 4.0f) 
		{
			yield return new WaitForSeconds (0.1f);
		}

		// Instantiated copies carry a (Clone) suffix; stripping it gives the prefab name sent as
		// the code.
		theCode = transform.name.Replace ("(Clone)", string.Empty);
		JumpInManager.jumpInMan.SendObjectIn (theCode, transform.position.x);
		gameObject.SetActive (false);
	}

	#region ISpecialScreenObstacle implementation
	public void ShineBro ()
	{
	}

	public void StartedBro ()
	{
		StartCoroutine ("FlyIn");
	}
	#endregion
	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
