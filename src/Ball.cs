using UnityEngine;

public class Ball : MonoBehaviour {
	public bool isGood;
	public AudioClip bounce1;
	public AudioClip bounce2;
	public int multiplier;
	
	// Use this for initialization
	void Start () {
		// Overrides any inspector value, so every ball starts as a bad ball.
		isGood = false;
	}
	
	// Update is called once per frame
	void Update (){
		// destroy ball if it goes below -5 on the Y axis, for cleanup
		if (transform.position.y < -5){
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter (Collision other){
		// only bounce if the impact force is greater than 10, we don't want a sound from barely touching something
		if (other.impactForceSum.magnitude >= 10) {
			// The integer overload excludes the maximum, so this yields only 0 or 1 and picks each
			// clip about half the time.
			switch(Random.Range(0,2)){
				case 0:
					NGUITools.PlaySound(bounce1);	
					break;
				case 1:
					NGUITools.PlaySound(bounce2);	
					break;
			}
		}
		if(other.gameObject.name == "Floor"){
			if(!isGood) ScoreBoard.MissedShot(); //turnover if bad ball
			enabled = false; //nothing more to do
		}
	}
	
	void OnDestroy (){
		if(!isGood && enabled) ScoreBoard.MissedShot(); //turnover if bad ball not already counted on the floor
	}
}
