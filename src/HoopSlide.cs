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
		float z = (startTime - Time.time)*speed;
		z = z + initialOffest*360*Mathf.Deg2Rad;
		z = Mathf.Sin(z)*2.5f;
		Vector3 newPos = transform.position;
		if(switchDireciton)
			z*=-1;
		// Overwrites world x each frame and keeps y and z.
		newPos.x = z;
		transform.position = newPos;
	}
}
