/*
 * Lets an object live for delay seconds after Start, then shrinks it linearly to nothing over
 * shrinkTime seconds and destroys it.
 */
using UnityEngine;

public class ShrinkAndDie : MonoBehaviour {

	public float delay = 5;
	public float shrinkTime = 3;

	Vector3 originalScale;
    bool started = false;
    float startTime;
	float decayAmount;

	// Use this for initialization
	void Start () {
        startTime = Time.timeSinceLevelLoad;
        originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
        if (!started)
        {
            if (Time.timeSinceLevelLoad > startTime + delay)
            {
                started = true;
            }
        }
        else
        {
            // Example: with delay 5 and shrinkTime 3, the scale is halved 6.5 seconds after Start,
            // and at 8 seconds the object is destroyed. Disabling the component halts the shrink
            // at its current scale.
            decayAmount = (Time.timeSinceLevelLoad - (startTime + delay)) / shrinkTime;

            if (decayAmount >= 1) // totally shrunken
            {
                Destroy(gameObject);
            }
            else
            {
                transform.localScale = (originalScale * (1 - decayAmount));
            }
        }

	}
}
