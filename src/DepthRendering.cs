using UnityEngine;

public class DepthRendering : MonoBehaviour
{
	public int depthRender = 4000;
	// Use this for initialization
	void Start ()
	{
		// Accessing renderer.material gives this object its own material instance.
		renderer.material.renderQueue = depthRender;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
