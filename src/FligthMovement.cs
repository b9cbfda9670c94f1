/*
 * Slides the object toward a target at 8 units per second while letsMove is set.
 * takeYourPermanentPosition anchors the target at the current spot.
 */
using UnityEngine;

public class FligthMovement : MonoBehaviour {
	float speed;
	public bool letsMove;
	Vector2 targetPosition;

	protected virtual void Awake(){
	}
	// Use this for initialization
	protected virtual void Start () {
		speed = 8f;
		letsMove = false;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		
		if (letsMove) {
			transform.position = Vector2.MoveTowards (transform.position, targetPosition, Time.deltaTime * speed);
		}
	}

	public void takeYourPermanentPosition(){
		targetPosition = transform.position;
		letsMove = true;
	}

	public void GoToHere(Vector3 theTarget){
		// Only x changes, so the height stays at the anchored position.
		targetPosition.x = theTarget.x;
	}

	public void StopGame(){
		letsMove = false;
	}

	public void StartGame(){
		letsMove = true;
	}

}
