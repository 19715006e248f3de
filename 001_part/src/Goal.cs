/*
 * When a Player-tagged collider enters, broadcasts Goal Reached and tells the Goal Empty and Goal
 * BG Empty objects, found by name at Start, to play Flash.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
	private GameObject emptyGoalObject;
	private GameObject emptyGoalBGObject;
	
	void Start()
	{
		emptyGoalObject = GameObject.Find("Goal Empty");
		emptyGoalBGObject = GameObject.Find("Goal BG Empty");

	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			Messenger.Broadcast("Goal Reached");
			
			emptyGoalObject.BroadcastMessage("Play", "Flash");
			emptyGoalBGObject.BroadcastMessage("Play", "Flash");
		}
	}
}
