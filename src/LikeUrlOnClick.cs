/*
 * On OnClicky, likes the configured URL through GameCommunity when it is non-empty, and plays the
 * click sound either way.
 */
using UnityEngine;

public class LikeUrlOnClick : MonoBehaviour
{
	public string urlToLike = string.Empty;
	public AudioClip audioOnClicky;
	
	///
	/// CLICKY CLICKY CLICK
	///
	void OnClicky()
	{
		if(!string.IsNullOrEmpty(urlToLike))
			GameCommunity.LikeUrl(urlToLike);
			
		NGUITools.PlaySound(audioOnClicky);
	}
}
