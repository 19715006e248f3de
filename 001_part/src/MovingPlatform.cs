/*
 * Moves the platform straight up and down along y while useMovement is set, keeping z at zero.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
	public bool useMovement;
	
	public Transform target1;
	public Transform target2;
	
	public float moveTime = 2.0f;
	
	float movement = 5.0f;
	float movementDelay = 1.0f;
	

	void Start () {
	
	}
	
	void Update () {
		PlatformUpdate();
	}
	
	void PlatformUpdate()
	{
		if (useMovement)
		{
			Move();
		}
	}
	
	void Move()
	{
		// movementDelay counts down from 1 second, and once it drops below zero the direction
		// flips. At 5 units per second, the platform travels about 5 units each way before it
		// turns.
		if (movementDelay < 0)
		{
			movement = -movement;
			movementDelay = 1.0f;
		}
		
		Vector3 movePosition = transform.position;
		
		movePosition.y += movement * Time.deltaTime;
		movePosition.z = 0.0f;
		
		transform.position = movePosition;
		
		movementDelay -= Time.deltaTime;
	}
	
	void MoveToFirstTarget(){}
	void MoveToSecondTarget() {}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Debug.Log("platform hit");
	}
	
	void OnCollisionEnter()
	{
		Debug.Log("platform hit");
	}
}
