using UnityEngine;

public class GoalTrigger : MonoBehaviour
{
	public AudioClip ballScoreAudio;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(Collider c)
	{
		
		Rigidbody rb = c.attachedRigidbody;
		// Scores once per collider entering whose attached rigidbody is tagged "Ball".
		if(rb && rb.CompareTag("Ball"))
		{
			c.name = "COLLIDER";
			rb.name = "BALLRIGID";
			//SCORE
			NGUITools.PlaySound(ballScoreAudio, 0.25f);
			ScoreBoard.AddPoint(1);
			
		}
	}
}
