/*
 * Handles OnClicky by opening URLToGo in a titled platform web view or the system browser, then
 * playing audioOnClicky.
 */
using UnityEngine;

public class URLOnClick : MonoBehaviour {
	
	public string URLToGo;
	public string URLTitle = string.Empty;
	public AudioClip audioOnClicky;
	public bool showInWebViewOnDevice = true;
	
	void OnClicky()
	{
		if (showInWebViewOnDevice)
		{
			Platforms.ShowWebView(URLTitle, URLToGo);
		} else {
			Application.OpenURL(URLToGo);	
		}
		
		NGUITools.PlaySound(audioOnClicky);
	}
}
