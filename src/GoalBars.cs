using UnityEngine;

public class GoalBars : MonoBehaviour
{
	public AudioClip PingSound;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnCollisionEnter(Collision c)
	{
		// Only hard hits ping, meaning a summed impact force above 20.
		if(c.impactForceSum.magnitude > 20)
			NGUITools.PlaySound(PingSound);
	}
}
