/*
 * A detection zone that sends FollowPlayer, with the player, to its parent every frame while a
 * Player-tagged collider is inside it.
 */
using UnityEngine;

public class FlyingEnemyTrigger : MonoBehaviour
{
	private bool followPlayer;
	private GameObject player;
	
	void Update()
	{
		if (followPlayer)
		{
			transform.parent.gameObject.SendMessage("FollowPlayer", player, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Forgets the player, so no old target is sent again after the zone is re-enabled.
	/// </summary>
	void OnDisable()
	{
		followPlayer = false;
		player = null;
	}
		
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			followPlayer = true;
			player = other.gameObject;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			followPlayer = false;
		}
	}
}
