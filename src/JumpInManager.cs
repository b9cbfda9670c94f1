/*
 * Sends pooled obstacles flying from the bot marker's height to the top marker's height at a given
 * x. Start builds a private ObjectPooling holder with five clones per catalogue prefab, keyed by
 * prefab name. Flying obstacles are tracked in two parallel lists until JobDone removes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpInManager : MonoBehaviour
{
	public static JumpInManager jumpInMan;
	public GameObject[] TheJumpInObjectCatalouge;
	public GameObject top, bot;
	private Vector3 tempFrom, tempTo;
	private ObjectPooling theOP;
	private List<GameObject> activeGameObject = new List<GameObject> ();
	private List<JumpInObstacle> activeScript = new List<JumpInObstacle> ();

	void Awake(){
		// Static handle to the instance; the last one to wake wins.
		jumpInMan = this;
	}

	// Use this for initialization
	void Start () {
		GameObject theHouse = new GameObject ();
		theHouse.transform.name = "TheWareHouse_JumpIn";
		theHouse.transform.position = new Vector3 (-20f, -20f, 0f);
		theHouse.transform.SetParent (transform);
		theHouse.transform.localScale = new Vector3 (1f, 1f, 1f);
		theHouse.AddComponent<ObjectPooling> ();
		theOP = theHouse.GetComponent<ObjectPooling> ();
		theOP.SetUp ();
		foreach (GameObject thePrefab in TheJumpInObjectCatalouge) {
			theOP.MakeJumpInPool (thePrefab.transform.name, thePrefab, 5);
			}
		}
		

	// Update is called once per frame
	void Update () {
		
	}

	public void SendObjectIn(string theKey, float TheXLocation){
		tempFrom = new Vector3 (TheXLocation, bot.transform.position.y);
		tempTo = new Vector3 (TheXLocation, top.transform.position.y);
		// The pool key is theKey with Main appended, so catalogue prefabs need that suffix; an
		// unknown key throws KeyNotFoundException.
		JumpInObstacle temp = theOP.takeJumpInObject (theKey+"Main");
		temp.gameObject.SetActive (true);
		temp.FlyIn (tempFrom, tempTo);
		activeScript.Add (temp);
		activeGameObject.Add (temp.gameObject);
	}

	public void CancelFlight(){
		// Done removes the obstacle from the lists, so the head is cancelled until none is left.
		for (int i = 0; i < activeGameObject.Count; i = 0) {
			activeScript [i].Done ();
		} 
	}

	public void JobDone(GameObject theObject){
		// Deactivating is what lets the pool hand this object out again.
		theObject.SetActive (false);
		activeGameObject.Remove (theObject);
		activeScript.Remove (theObject.GetComponent<JumpInObstacle>());
	}
}
