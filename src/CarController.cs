/*
 * Drives a car between four nodes by playing animation clips named after the start and end node,
 * with an idle wait between drives. Update polls the state each frame. While idle, it measures the
 * time since the last drive ended and starts a new drive once that time passes
 * timeBetweenChangePosition. When the clip stops, it marks the car idle, toggles the net object
 * off and on, and restarts the idle clock. Clearing canDrive stops any playing animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarController : MonoBehaviour
{
	public ClothRenderer net;
	public float timeBetweenChangePosition = 5.0f;
	public bool isDriving = false;
	public bool canDrive = false;
	float startTimeIdling = 0;
	public float timeIdled = 0;
	
	public enum PositionNodes{
		TC = 0,
		LC = 1,
		RC = 2,
		BC = 3
	}
	public PositionNodes currentNode = PositionNodes.BC;
	public PositionNodes nextNode;

	void Start ()
	{
		if(canDrive)
			NextDrive();
	}
	
	void Update ()
	{
		CheckDrive();
	}
	
	void CheckDrive()
	{
		if(!canDrive)
		{
			if(animation.isPlaying)
				animation.Stop();
			return;
		}
		
		if(!isDriving)
		{
			// The idle clock starts at zero, so the first drive from Update comes only after
			// timeBetweenChangePosition seconds since the level loaded.
			timeIdled = Time.timeSinceLevelLoad - startTimeIdling;
			if(timeIdled > timeBetweenChangePosition)
			{
				NextDrive();
				isDriving = true;
			}
		}
		
		if(isDriving && !animation.isPlaying)
		{
			isDriving = false;
			if(net)
			{
				net.gameObject.active = false;
				net.gameObject.active = true;
			}
			startTimeIdling = Time.timeSinceLevelLoad;
		}
	}
	
	//NODES
	//0 = TC (Top Center)//
	//1 = LC (Left Center)//
	//2 = RC (Right Center)//
	//3 = BC (Bottom Center)//
	
	void NextDrive()
	{
		List<PositionNodes> validNodes = new List<PositionNodes>();
		// Allowed moves are: TC to BC or LC; LC to TC, RC or BC; RC to TC or BC; BC to LC, TC or
		// RC.
		switch(currentNode)
		{
		case PositionNodes.TC:
			validNodes.Add(PositionNodes.BC);
			validNodes.Add(PositionNodes.LC);
			break;
		case PositionNodes.LC:
			validNodes.Add(PositionNodes.TC);
			validNodes.Add(PositionNodes.RC);
			validNodes.Add(PositionNodes.BC);
			break;
		case PositionNodes.RC:
			validNodes.Add(PositionNodes.TC);
			validNodes.Add(PositionNodes.BC);
			break;
		case PositionNodes.BC:
			validNodes.Add(PositionNodes.LC);
			validNodes.Add(PositionNodes.TC);
			validNodes.Add(PositionNodes.RC);
			break;
		}
		// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
		// picked.
		nextNode = validNodes[Random.Range(0,validNodes.Count)];
		
		// For example, a move from BC to LC plays the clip "Car-BC-LC", which must exist in the
		// Animation component.
		string clipName = "Car-" + currentNode.ToString() + "-" + nextNode.ToString();
		animation.clip = animation[clipName].clip;
		animation.Play(clipName);
		currentNode = nextNode;
	}
}
