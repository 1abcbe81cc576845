using UnityEngine;

public class BlinkRiseText : MonoBehaviour {
	public float liftAmount;
	public float lifeTime;
	private float startLife;
	private Vector3 startPosition;
	
	// Use this for initialization
	void Start () {
		startLife = Time.timeSinceLevelLoad;
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// check if it should be dead
		if(Time.timeSinceLevelLoad - startLife > lifeTime){
			Destroy(gameObject);
		}
		// Rises linearly and reaches liftAmount at lifeTime; with lift 2 and life 1, it is 1 unit
		// up after 0.5 seconds.
		transform.position = startPosition+(Vector3.up*liftAmount*(Time.timeSinceLevelLoad - startLife)/lifeTime);
	}
}
