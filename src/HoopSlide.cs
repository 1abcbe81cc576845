using UnityEngine;

public class HoopSlide : MonoBehaviour
{
		public float speed = 1.0f;
		public float initialOffest = 0.0f;
		public bool switchDireciton = false;
		// Use this for initialization
		float startTime;
		void Start ()
		{
				startTime = Time.time;
		}
	
		// Update is called once per frame
		void Update ()
		{
				NewPosition();
		}
	
	void NewPosition()
	{
		// x = 2.5 * sin((startTime - now) * speed + initialOffest * 360 degrees), so x stays between
		// -2.5 and 2.5.
		float x = (startTime - Time.time)*speed;
		x = x + initialOffest*360*Mathf.Deg2Rad;
		x = Mathf.Sin(x)*2.5f;
		Vector3 newPos = transform.position;
		if(switchDireciton)
			x*=-1;
		// Overwrites world x each frame and keeps y and z.
		newPos.x = x;
		transform.position = newPos;
	}
}
