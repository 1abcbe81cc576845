using UnityEngine;

/// <summary>
/// The HUD state that Score reads and sets.
/// </summary>
public class HUD : MonoBehaviour {
	public bool gameOver;
}
