using UnityEngine;

/// <summary>
/// Put on the marker. The tracker calls OnTrackingFound and OnTrackingLost as the marker is seen and
/// lost; each hands this handler to MainController.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour {

	public void OnTrackingFound()
	{
		MainController.instance.FoundTracker(this);
	}

	public void OnTrackingLost()
	{
		MainController.instance.LostTracker(this);
	}
}
