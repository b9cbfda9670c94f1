/*
 * Keeps named pools of disabled clones under a warehouse object in four kinds: plain GameObjects,
 * BarParent, JumpInObstacle and armature effects. Each Make call stores the prefab in a shared
 * catalogue, creates a folder named after the key and fills it with disabled clones. Each take
 * call returns the first member not active in the hierarchy, or grows the pool by one from the
 * catalogue. SetUp must run before any Make call. Keys are shared across all four kinds, so one
 * name can back only one pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class ObjectPooling : MonoBehaviour
{
	/// <summary>
	/// Parent of every pool folder; null until SetUp assigns this object.
	/// </summary>
	private GameObject theWareHouse;
	private Dictionary<string, List<GameObject>> theObjectPool = new Dictionary<string, List<GameObject>> ();
	private Dictionary<string, List<BarParent>> theBarParentObjectPool = new Dictionary<string, List<BarParent>> ();
	private Dictionary<string, List<JumpInObstacle>> theJumpInObjectPool = new Dictionary<string, List<JumpInObstacle>> ();
	private Dictionary<string, List<UnityArmatureComponent>> theEffectPool = new Dictionary<string, List<UnityArmatureComponent>> ();
	private Dictionary<string, GameObject> theObjectFolder = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Prefab per key, used to grow a pool when every member is in use.
	/// </summary>
	private Dictionary<string, GameObject> thePoolCatalouge = new Dictionary<string, GameObject> ();

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}

	public void SetUp(){
		theWareHouse = gameObject;
	}

	public void MakeEffectPool(string theKey, GameObject theObject, int size){
		// Dictionary.Add throws ArgumentException for a key already used by any pool kind, before
		// a folder is made.
		thePoolCatalouge.Add (theKey, theObject);
		GameObject theFolder = new GameObject ();
		theFolder.transform.name = theKey;
		theFolder.transform.SetParent (theWareHouse.transform);
		GameObject Clone;
		List<UnityArmatureComponent> theList = new List<UnityArmatureComponent> ();
		for (int i = 0; i < size; i++) {
			// Clones start parked at y -20 and disabled, so they count as free.
			Clone = Instantiate (theObject, new Vector3 (0, -20f, 0), Quaternion.identity);
			Clone.transform.SetParent (theFolder.transform);
			Clone.SetActive (false);
			theList.Add(Clone.GetComponent<UnityArmatureComponent>());
		}
		theEffectPool.Add (theKey, theList);
		theObjectFolder.Add (theKey, theFolder);
	}

	/// <summary>
	/// Returns the stored list itself, so the caller also sees clones that takeBarParentObject adds
	/// later.
	/// </summary>
	public List<BarParent> MakeBarParentPool(string theKey, GameObject theObject, int size){
		thePoolCatalouge.Add (theKey, theObject);
		GameObject theFolder = new GameObject ();
		theFolder.transform.name = theKey;
		theFolder.transform.SetParent (theWareHouse.transform);
		GameObject Clone;
		List<BarParent> theList = new List<BarParent> ();
		for (int i = 0; i < size; i++) {
			Clone = Instantiate (theObject, new Vector3 (0, -20f, 0), Quaternion.identity);
			Clone.transform.SetParent (theFolder.transform);
			Clone.SetActive (false);
			theList.Add(Clone.GetComponent<BarParent>());
		}
		theBarParentObjectPool.Add (theKey, theList);
		theObjectFolder.Add (theKey, theFolder);
		return theList;
	}

	public List<JumpInObstacle> MakeJumpInPool(string theKey, GameObject theObject, int size){
		thePoolCatalouge.Add (theKey, theObject);
		GameObject theFolder = new GameObject ();
		theFolder.transform.name = theKey;
		theFolder.transform.SetParent (theWareHouse.transform);
		// The folder is set to unit scale at the warehouse origin before clones are created under
		// it.
		theFolder.transform.localScale = new Vector3 (1f, 1f, 1f);
		theFolder.transform.localPosition = Vector3.zero;
		GameObject Clone;
		List<JumpInObstacle> theList = new List<JumpInObstacle> ();
		for (int i = 0; i < size; i++) {
			Clone = Instantiate (theObject, new Vector3 (0, -20f, 0), Quaternion.identity,theFolder.transform);
			Clone.SetActive (false);
			theList.Add(Clone.GetComponent<JumpInObstacle>());
		}
		theJumpInObjectPool.Add (theKey, theList);
		theObjectFolder.Add (theKey, theFolder);
		return theList;
	}

	public void MakeObjectPool(string theKey, GameObject theObject, int size){
		thePoolCatalouge.Add (theKey, theObject);
		GameObject theFolder = new GameObject ();
		theFolder.transform.name = theKey;
		theFolder.transform.SetParent (theWareHouse.transform);
		GameObject Clone;
		List<GameObject> theList = new List<GameObject> ();
		for (int i = 0; i < size; i++) {
			Clone = Instantiate (theObject, new Vector3 (0, -20f, 0), Quaternion.identity);
			Clone.transform.SetParent (theFolder.transform);
			Clone.SetActive (false);
			theList.Add (Clone);
		}
		theObjectPool.Add (theKey, theList);
		theObjectFolder.Add (theKey, theFolder);
	}

	/// <summary>
	/// newOne is false when an existing member is reused and true when the pool had to grow.
	/// </summary>
	public BarParent takeBarParentObject(string theKey, out bool newOne){
		for(int i = 0; i < theBarParentObjectPool[theKey].Count; i++){
			// Free means inactive. A returned item stays free until the caller activates it, so
			// two takes without activation return the same object.
			if(!theBarParentObjectPool[theKey][i].gameObject.activeInHierarchy){
				newOne = false;
				return theBarParentObjectPool[theKey][i];
			}	
		}
		newOne = true;
		// When the pool is used up, it grows by one disabled clone filed in the key's folder. An
		// unknown key throws KeyNotFoundException.
		GameObject temp = Instantiate (thePoolCatalouge[theKey], new Vector3 (0, -20f, 0), Quaternion.identity);
		temp.SetActive (false);
		BarParent tempBarParent = temp.GetComponent<BarParent> ();
		theBarParentObjectPool [theKey].Add (tempBarParent);
		tempBarParent.transform.SetParent (theObjectFolder [theKey].transform);
		return tempBarParent;
	}

	public UnityArmatureComponent takeEffectObject(string theKey){
		for(int i = 0; i < theEffectPool[theKey].Count; i++){
			if(!theEffectPool[theKey][i].gameObject.activeInHierarchy){
				return theEffectPool[theKey][i];
			}	
		}
		GameObject temp = Instantiate (thePoolCatalouge[theKey], new Vector3 (0, -20f, 0), Quaternion.identity);
		temp.SetActive (false);
		UnityArmatureComponent theAnimation = temp.GetComponent<UnityArmatureComponent> ();
		theEffectPool[theKey].Add (theAnimation);
		temp.transform.SetParent (theObjectFolder [theKey].transform);
		return theAnimation;
	}

	public JumpInObstacle takeJumpInObject(string theKey){
		for(int i = 0; i < theJumpInObjectPool[theKey].Count; i++){
			if(!theJumpInObjectPool[theKey][i].gameObject.activeInHierarchy){
				return theJumpInObjectPool[theKey][i];
			}	
		}
		GameObject temp = Instantiate (thePoolCatalouge[theKey], new Vector3 (0, -20f, 0), Quaternion.identity);
		temp.SetActive (false);
		JumpInObstacle theScript = temp.GetComponent<JumpInObstacle> ();
		theJumpInObjectPool[theKey].Add (theScript);
		temp.transform.SetParent (theObjectFolder [theKey].transform);
		temp.transform.localScale = new Vector2 (1f, 1f);
		return theScript;
	}

	/// <summary>
	/// Same search and growth as the other take methods, returning the GameObject itself.
	/// </summary>
	public GameObject takeObject(string theKey){
		for(int i = 0; i < theObjectPool[theKey].Count; i++){
			if(!theObjectPool[theKey][i].activeInHierarchy){
				return theObjectPool[theKey][i];
			}	
		}
		GameObject temp = Instantiate (thePoolCatalouge[theKey], new Vector3 (0, -20f, 0), Quaternion.identity);
		temp.SetActive (false);
		theObjectPool [theKey].Add (temp);
		temp.transform.SetParent (theObjectFolder [theKey].transform);
		return temp;
	}
}
