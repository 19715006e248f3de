/*
 * Steers a flying enemy by broadcasting horizontal and vertical move values of -1, 0 or 1 to its
 * own components every frame. A child trigger calls FollowPlayer every frame the player is in
 * range. Update uses that request once and then clears it, so the chase stops one frame after the
 * calls stop. Messenger events clear the target when the player dies and destroy the enemy when a
 * reset fade finishes.
 */
using UnityEngine;

public class FlyingEnemyLogic : MonoBehaviour
{
	public GameObject vector;
	public GameObject deathAnimation;
	
	private float horizontalOutput;
	private float verticalOutput;
	
	private GameObject player;
	
	private bool shouldFollowPlayer;
	
	void Start()
	{
		horizontalOutput = 0.0f;
		verticalOutput = 0.0f;
	}
	
	void OnEnable()
	{
		Messenger.AddListener("Player Killed", PlayerKilled);
		Messenger.AddListener("Reset Fade Finished", Reset);
	}
	void OnDisable()
	{
		Messenger.RemoveListener("Player Killed", PlayerKilled);
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}
	void Reset()
	{
		vector.SendMessage("ClearLine");
		Destroy(gameObject);
	}
	
	void Update()
	{
		horizontalOutput = 0.0f;
		verticalOutput = 0.0f;
		
		if (shouldFollowPlayer)
		{
			MoveTowardsPlayer();
		}
		
		// Cleared every frame, so the chase goes on only while FollowPlayer keeps arriving.
		shouldFollowPlayer = false;
		
		SendOutput();
	}
	
	void MoveTowardsPlayer()
	{
		if (player == null)
		{
			return;
		}
		
		if (player.transform.position.x > transform.position.x)
		{
			horizontalOutput = 1.0f;
		}
		else
		{
			horizontalOutput = -1.0f;
		}
		
		// The 0.2 bias aims a little above the player: when both are at the same height, the enemy
		// rises (output 1).
		if (player.transform.position.y+0.2f > transform.position.y)
		{
			verticalOutput = 1.0f;
		}
		else
		{
			verticalOutput = -1.0f;
		}
	}
	
	void HitByBullet(BulletHit theBulletHit)
	{
		// A bullet disables the enemy only while it is inside the viewport widened by 0.2 on each
		// side.
		if (Camera.mainCamera.IsOnScreenExpanded(transform.position, 0.2f))
		{
			gameObject.active = false;
		}
	}
	
	void OnCollisionEnter(Collision hit)
	{		
	}

	void OnTriggerEnter(Collider other)
	{		
		// Sent at once, since Update clears the outputs before it sends them.
		if (other.CompareTag("left boundry"))
		{
			horizontalOutput = 1.0f;
			SendOutput();
		}
		else if (other.CompareTag("right boundry"))
		{
			horizontalOutput = -1.0f;
			SendOutput();
		}
	}
	
	void SendOutput()
	{
		gameObject.BroadcastMessage("NPCMoveHorizontal", horizontalOutput, SendMessageOptions.DontRequireReceiver);
		gameObject.BroadcastMessage("NPCMoveVertical", verticalOutput, SendMessageOptions.DontRequireReceiver);
	}
	
	void FollowPlayer(GameObject thePlayer)
	{
		player = thePlayer;
		shouldFollowPlayer = true;
	}
	void PlayerKilled()
	{
		player = null;
		shouldFollowPlayer = false;
	}
	
	void Kill()
	{
		vector.SendMessage("ClearLine");
		Messenger.Broadcast("Flying Enemy Killed");
		
		Instantiate(deathAnimation, vector.transform.position, vector.transform.rotation);
		
		Destroy(gameObject);
	}
}
