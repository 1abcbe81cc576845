using UnityEngine;

public class ToggleOverlay : MonoBehaviour {

	private MeshRenderer mRenderer;

	// Use this for initialization
	void Start () {
		mRenderer = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		// The overlay renders only while MainController reports at least one tracker; without an
		// instance it stays unchanged.
		if (mRenderer.enabled)
		{
			if (MainController.instance && MainController.instance.allTrackers.Count == 0)
			{
				mRenderer.enabled = false;
			}
		}
		else
		{
			if (MainController.instance && MainController.instance.allTrackers.Count > 0)
			{
				mRenderer.enabled = true;
			}			
		}
	}
}
