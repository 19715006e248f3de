/*
 * Moves a wall to the right at speed units per second once the Level Has Started event arrives,
 * and never lets it fall more than maxDistance behind the player. While the wall is enabled,
 * Messenger events can swap the player it tracks and change its speed and distance at runtime.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	public GameObject player;
	
	public float speed = 2.5f;
	public float maxDistance = 15.0f;
	
	private bool levelHasStarted;
	
	
	void Start()
	{
	}
	
	void OnEnable()
	{
		Messenger<GameObject>.AddListener("Change Camera Target", ChangeCameraTarget);
		Messenger.AddListener("Level Has Started", LevelHasStarted);
		Messenger<float>.AddListener("Change Wall Speed", ChangeWallSpeed);
		Messenger<float>.AddListener("Change Wall Distance", ChangeWallDistance);
	}
	void OnDisable()
	{
		Messenger<GameObject>.RemoveListener("Change Camera Target", ChangeCameraTarget);
		Messenger.RemoveListener("Level Has Started", LevelHasStarted);
		Messenger<float>.RemoveListener("Change Wall Speed", ChangeWallSpeed);
		Messenger<float>.RemoveListener("Change Wall Distance", ChangeWallDistance);
	}
	
	void ChangeCameraTarget(GameObject thePlayer)
	{
		player = thePlayer;
	}
	
	void ChangeWallSpeed(float theWallSpeed)
	{
		speed = theWallSpeed;
	}
	
	void ChangeWallDistance(float theWallDistance)
	{
		maxDistance = theWallDistance;
	}
	
	void LevelHasStarted()
	{
		levelHasStarted = true;
	}
		
	void Update()
	{
		if (levelHasStarted)
		{
			Vector3 movePosition = transform.position;
			
			movePosition.x += speed*Time.deltaTime;
			
			if (player != null)
			{
				// For example, with the player at x 30 and maxDistance 15, a wall at x 10 jumps to
				// x 15 this frame instead of creeping up.
				if ((player.transform.position.x - transform.position.x) > maxDistance)
				{
					movePosition.x = player.transform.position.x - maxDistance;
				}
			}
		
			transform.position = movePosition;
		}
	}
}
