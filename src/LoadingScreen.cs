/*
 * Starts loading scene index 1 asynchronously while blinking loading balls in an endless loop.
 * ball2 and ball3 hide together, then ball2 and ball3 reappear at half-second steps, so the cycle
 * repeats every 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour
{
	public GameObject ball1;
	public GameObject ball2;
	public GameObject ball3;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(LoadGame());
		StartCoroutine(CycleBalls());
	}
	
	IEnumerator LoadGame()
	{	
		Application.LoadLevelAsync(1);
		yield break;
	}
	
	IEnumerator CycleBalls()
	{
		while(true)
		{
			// Both balls hide only when both are assigned.
			if(ball2 != null && ball3 != null)
			{
				ball2.active = false;
				ball3.active = false;
			}
			yield return new WaitForSeconds(0.5f);
			if(ball2 != null)
			{
				ball2.active = true;
			}
			yield return new WaitForSeconds(0.5f);
			if(ball3 != null)
			{
				ball3.active = true;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
