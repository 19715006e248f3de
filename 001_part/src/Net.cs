/*
 * A goal trigger: a Ball entering it gets a Score message, and "Goal Scored" is broadcast for
 * BallManager and EnemyManager.
 */
using UnityEngine;

public class Net : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Ball")) {
			other.SendMessage("Score");
			Messenger.Broadcast("Goal Scored");
		}
	}
}
