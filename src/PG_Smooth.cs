/*
 * Smooths this object's movement: each LateUpdate places it a fixed fraction of the way from its
 * last smoothed pose toward the pose set this frame.
 */
using UnityEngine;

public class PG_Smooth : MonoBehaviour
{
	public Vector3 lastPos;
	public Quaternion lastRot;
	public float sensitivityScale = 0.2f;
	
	void Start(){
		lastPos = transform.position;
		lastRot = transform.rotation;
	}
	
	void LateUpdate () 
	{
		Vector3 newPos = Vector3.Lerp(lastPos, transform.position, sensitivityScale);
		transform.position = newPos;
		lastPos = newPos;
		
		Quaternion newRot = Quaternion.Slerp(lastRot, transform.rotation, sensitivityScale);
		transform.rotation = newRot;
		lastRot = newRot;
	}
}
