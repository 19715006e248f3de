/*
 * Moves an enemy in one fixed direction, chosen once in Start from moveLeft, by broadcasting
 * NPCMoveHorizontal every frame.
 */
using UnityEngine;

public class DumbEnemyLogic : MonoBehaviour {
	
	public bool moveLeft = true;
	
	float horizontalOutput;
	
	
	// Use this for initialization
	void Start () {
		if(moveLeft){
			horizontalOutput = -1.0f;
		}
		else{
			horizontalOutput = 1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		SendOutput();
		
	}
	
	
	
	void HitByBullet(BulletHit theBulletHit){
		// A bullet hit deactivates the object only when IsOnScreenExpanded accepts its position.
		if(Camera.mainCamera.IsOnScreenExpanded(transform.position, 0.2f)){
			gameObject.active = false;	
		}	
	}
	
	
	
	void SendOutput(){	
		gameObject.BroadcastMessage("NPCMoveHorizontal", horizontalOutput, SendMessageOptions.DontRequireReceiver);
	}

	
}
