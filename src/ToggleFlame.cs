using UnityEngine;

/// <summary>
/// Shows or hides fireObject and all its children; fireObject must be assigned.
/// </summary>
public class ToggleFlame : MonoBehaviour {

	public GameObject fireObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowFire()
	{
		fireObject.SetActiveRecursively(true);
	}
	
	public void HideFire()
	{
		fireObject.SetActiveRecursively(false);
	}
}
