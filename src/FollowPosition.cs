/*
 * On enable, parents this object to the target; then, each frame, copies the target's world
 * position and rotation onto it.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour
{
		public Transform target;

		void Start ()
		{

		}

		void OnEnable ()
		{
				transform.parent = target;	
		}

		void Update ()
		{
				if(target != null)
				{
					transform.position = target.position;
					transform.rotation = target.rotation;
				}
		}
}
