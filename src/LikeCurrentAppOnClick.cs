/*
 * On an OnClicky message, asks GameCommunity to like the current app and plays the click sound.
 */
using UnityEngine;

public class LikeCurrentAppOnClick : MonoBehaviour
{
	public AudioClip audioOnClicky;
	
	///
	/// CLICKY CLICKY CLICK
	///
	void OnClicky()
	{
		GameCommunity.LikeCurrentApp();
		NGUITools.PlaySound(audioOnClicky);
	}
}
