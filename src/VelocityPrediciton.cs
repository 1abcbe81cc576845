/*
 * Records last frame's movement to extrapolate how far the object will move.
 */
using UnityEngine;

public class VelocityPrediciton : MonoBehaviour
{
    private Vector3 lastPosition;
    private Vector3 deltaPosition;
    private float deltaPositionTime;

	// Use this for initialization
	void Start () {
		lastPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        deltaPositionTime = Time.deltaTime;

        deltaPosition = transform.position - lastPosition;

        lastPosition = transform.position;
	}

    public Vector3 PredictPosition(float time)
    {
        // Returns an offset, not a position: moving 0.1 in 0.02 s predicts 2.5 for time 0.5.
        return (deltaPosition * time) / deltaPositionTime;
    }
}
