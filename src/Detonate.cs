/*
 * Launches every listed child object once at start. For each child it ensures there is a rigidbody
 * and disables all colliders beneath it. It then gives the child a random spin and velocity, with
 * gravity off.
 */
using UnityEngine;

public class Detonate : MonoBehaviour
{
	public GameObject[] Children;
	// Use this for initialization
	void Start ()
	{
		Explodes();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Explodes()
	{
		foreach(GameObject child in Children)
		{
			if(child == null)
				continue;
			
			if(child.rigidbody == null)
				child.AddComponent<Rigidbody>();

			
			Collider[] colliders = child.GetComponentsInChildren<Collider>();
			foreach(Collider collider in colliders)
			{
				collider.enabled = false;
			}
			
			child.rigidbody.isKinematic = false;
			child.rigidbody.useGravity = false;
			// One random value is scaled by Vector3.one, so all three axes spin at the same rate.
			child.rigidbody.angularVelocity = Vector3.one * Random.Range(-7f, 7f);
			// The velocity is 8 units per second along negative z, plus up to ±5 on both y and x.
			child.rigidbody.velocity = -Vector3.forward * 8 + Vector3.up * Random.Range(-5f, 5f) + Vector3.right * Random.Range(-5f, 5f);
		}
	}
}
