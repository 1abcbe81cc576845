using UnityEngine;

public class BallRelation : MonoBehaviour {

	// Distance it has to be from origin before this is disabled
	public float followingDistance = 0.5f;
	
	private Vector3 originalPosition; // position it goes back to
	private Vector3 difference; // amount of movement
	private Vector3 lastPosition; // position in last frame
	private Transform followingObject; // object it follows
	
	// Use this for initialization
	void Start () {
		//because we are now hold tracking on the object, there is no need for throws between it and parent, unparent it.
		followingObject =  transform.parent;
		// Unparented so that only the holder deltas applied in Update move the ball.
		transform.parent = null;
		originalPosition = lastPosition = followingObject.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Only the holder's movement since last frame is added, so the ball keeps its own offset.
		difference = followingObject.position - lastPosition;
		lastPosition = followingObject.position;
			
		transform.position += difference;
		// check if it should stop
		if(Vector3.Distance(originalPosition, lastPosition) > followingDistance){
			// Measures the holder's travel, not the ball's; with 0.5, the holder moving over half
			// a unit releases the ball.
			enabled = false;
		}
	}
	
	void UpdateTracking (){
	}
	
	void OnCollisionEnter (){
		enabled = false;
	}
}
