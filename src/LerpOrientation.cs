/*
 * Moves and turns this object from its pose at enable time to FinalDestination over tweenTime
 * seconds. It then snaps onto the target, parents itself to it and disables itself.
 */
using UnityEngine;

public class LerpOrientation : MonoBehaviour
{
		public Transform FinalDestination;

		public float timeElapsed = 0;
		public float tweenTime = 1.00f;
		public float startTime = 0;
		public Vector3 startPosition;
		public Quaternion startRotation;
		bool init = false;
		float ratio = 0;

		void OnEnable ()
		{
				startTime = Time.timeSinceLevelLoad;		
				timeElapsed = 0;
				startPosition = transform.position;
				startRotation = transform.rotation;
				init = true;
		}

		void Update ()
		{
				UpdatePosition();
		}

	 		void UpdatePosition()
	{
		if(!init)
			return;
		timeElapsed = Time.timeSinceLevelLoad - startTime;
		ratio = timeElapsed / tweenTime;
		// Vector3.Slerp treats both positions as vectors from the world origin, so the path can
		// curve rather than run straight.
		transform.position = Vector3.Slerp(startPosition, FinalDestination.position, ratio);
		transform.rotation = Quaternion.Slerp(startRotation, FinalDestination.rotation, ratio);
		// With tweenTime 1, the object is halfway at 0.5 s; on the first frame after 1 s it lands
		// exactly on the target.
		if(timeElapsed > tweenTime)
		{
			transform.position = FinalDestination.position;
			transform.rotation = FinalDestination.rotation;
			init = false;
			transform.parent = FinalDestination;			
			enabled = false;
		}
	}
}
