/*
 * Builds and drives the contents of one reusable screen segment. SetUp clones a prefab from the
 * given catalogue into each placeholder in theOnScreenObject. It then sorts the clones into three
 * lists: obstacles, ISpecialScreenObstacle children and ChangeAnimationWhenCalled children. Every
 * later method only loops over those lists, so SetUp must run first. Refresh puts the clones back
 * in place for reuse, and the screen callbacks latch a flag so that repeated calls add nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class BarParent : MonoBehaviour {

	/// <summary>
	/// Pairs a spawned clone with the placeholder it was put under, so Refresh can snap the clone
	/// back to that placeholder.
	/// </summary>
	public struct TheObjectAndThePosition{
		public GameObject thePosition;
		public GameObject theObject;
	}

	public List<InGameObject> theOnScreenObject;

	public GameObject theObjectParent;
	Dictionary<theCategory, Dictionary<string, GameObject>> gameObjectCatalouge;
	List<TheObjectAndThePosition> allChildlist = new List<TheObjectAndThePosition>();
	List<Obstacle> obstacleList = new List<Obstacle> ();
	List<ISpecialScreenObstacle> allSpecialChild = new List<ISpecialScreenObstacle>();
	List<ChangeAnimationWhenCalled> allAnimationChild = new List<ChangeAnimationWhenCalled>();
	public GameObject theBGObject;
	/// <summary>
	/// Latch for OnCenterOfScreen; Refresh clears it.
	/// </summary>
	bool onMiddle;
	/// <summary>
	/// Latch for OnTopOfScreen; no method here clears it.
	/// </summary>
	bool onTop;
	bool specialBG, animationBG;
	UnityArmatureComponent theAnimCont;
	int theRandom;

	void Awake(){
		onMiddle = onTop = false;
		if (theObjectParent != null) {
			theAnimCont = theBGObject.GetComponent<UnityArmatureComponent>();
		}
	}

	// Use this for initialization
	protected virtual void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	public void SetUp(Dictionary<theCategory, Dictionary<string, GameObject>> gameObjectCatalouge){
		this.gameObjectCatalouge = gameObjectCatalouge;

			GameObject temp;
			Obstacle tempSpecial;
			TheObjectAndThePosition tempOP;
		for (int i = 0; i < theOnScreenObject.Count; i++) {

				// The placeholder's transform name is the inner key and must match a catalogue
				// entry exactly, or the lookup throws KeyNotFoundException. The clone is parented
				// to the placeholder and centred on it.
				temp = Instantiate (
					gameObjectCatalouge
					[theOnScreenObject[i].theCategory]
					[theOnScreenObject[i].theObject.transform.name]
					, theOnScreenObject[i].theObject.transform);
				temp.transform.localPosition = Vector3.zero;
				tempSpecial = temp.GetComponent<Obstacle> ();
				tempOP.theObject = temp;
				tempOP.thePosition= theOnScreenObject[i].theObject;
				allChildlist.Add (tempOP);
				if (theOnScreenObject [i].theCategory == theCategory.Obstacle) {
					// GetComponentInChildren also searches the clone just parented under the
					// placeholder. The list receives the Obstacle on the clone's root.
					if ((theOnScreenObject [i].theObject.GetComponentInChildren<Obstacle> () != null)) {
						obstacleList.Add (tempSpecial);
					}
				}
			}
		// Each flag ends up true only if at least one clone has the matching component.
		specialBG = false;
		animationBG = false;
		for (int i = 0; i < allChildlist.Count; i++) {
			ISpecialScreenObstacle tempInterface = allChildlist [i].theObject.GetComponent<ISpecialScreenObstacle> ();
			if(tempInterface!= null){
				specialBG = true;
				allSpecialChild.Add(tempInterface);
			}
		}
		for (int i = 0; i < allChildlist.Count; i++) {
			ChangeAnimationWhenCalled tempAnimation = allChildlist [i].theObject.GetComponent<ChangeAnimationWhenCalled> ();
			if(tempAnimation!= null){
				animationBG = true;
				allAnimationChild.Add (tempAnimation);
			}
		}

	}


	public void Refresh(){
		onMiddle = false;
		for (int i = 0; i < allChildlist.Count; i++) {
			allChildlist [i].theObject.SetActive (true);
			ObstacleWithBenefitActivation (false);
			// Moving to the placeholder's world position undoes any movement made during play, and
			// reactivation brings back clones that were switched off.
			allChildlist[i].theObject.transform.position = allChildlist [i].thePosition.transform.position;
		}
	}

	public void ObstacleStartWithBenefit(){
		for(int i = 0; i < obstacleList.Count; i++){
			obstacleList [i].StartAsCoin ();
		}
	}
	public void ObstacleWithBenefitActivation(bool cond){
		for(int i = 0; i < obstacleList.Count; i++){
			obstacleList [i].TransformToCoin (cond);
		}
	}

	public void ObstacleRefresh(){
		for(int i = 0; i < obstacleList.Count; i++){
			obstacleList [i].Refresh ();
		}
	}

	public void RandomTheBG(){
		// The int overload excludes the upper bound, so the result is 0 to 9 and picks one of ten
		// animations; for example, 3 plays "D". theAnimCont is only set in Awake when
		// theObjectParent is assigned.
		theRandom = Random.Range (0, 10);
		switch(theRandom){
		case 0:
			theAnimCont.animation.Play ("A", -1);
			break;
		case 1:
			theAnimCont.animation.Play ("B", -1);
			break;
		case 2:
			theAnimCont.animation.Play ("C", -1);
			break;
		case 3:
			theAnimCont.animation.Play ("D", -1);
			break;
		case 4:
			theAnimCont.animation.Play ("E", -1);
			break;
		case 5:
			theAnimCont.animation.Play ("F", -1);
			break;
		case 6:
			theAnimCont.animation.Play ("G", -1);
			break;
		case 7:
			theAnimCont.animation.Play ("H", -1);
			break;
		case 8:
			theAnimCont.animation.Play ("I", -1);
			break;
		case 9:
			theAnimCont.animation.Play ("J", -1);
			break;
		default:
			theAnimCont.animation.Play ("J", -1);
			break;			
		}
	}

	public void ChangeObstacleAnimation(){
		if (animationBG) {
			for (int i = 0; i < allAnimationChild.Count; i++) {
				allAnimationChild [i].ChangeAnimation ();
			}
		}
	}

	public void OnTopOfScreen(){
		// Only the first call plays sounds, and only obstacles active in the hierarchy make one.
		if (!onTop) {
			onTop = true;
			for (int i = 0; i < obstacleList.Count; i++) {
				if (obstacleList [i].gameObject.activeInHierarchy) {
					obstacleList [i].MakeSound ();
				}
			}
		}
	}

	public void OnCenterOfScreen(){
		// Bars with no ISpecialScreenObstacle clone skip this. Otherwise each special clone gets
		// ShineBro once until Refresh clears onMiddle.
		if (specialBG) {
			if (!onMiddle) {
				
				onMiddle = true;
				for (int i = 0; i < allSpecialChild.Count; i++) {
					allSpecialChild [i].ShineBro ();
				}
			}
		}
	}

	public void StartingInTheRealWorld(){
		// Not latched: each call reaches every special child again.
		for (int i = 0; i < allSpecialChild.Count; i++) {
			allSpecialChild [i].StartedBro ();
		}
	}
}
