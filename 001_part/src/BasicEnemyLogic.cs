/*
 * Drives a walking enemy by broadcasting a horizontal direction of -1, 0 or 1 as NPCMoveHorizontal
 * every frame, which Platformer2D accepts when it is not user controlled. The direction stays 0
 * until the first environment contact, then flips at boundary triggers. Nets, hazards and balls
 * kill it.
 */
using UnityEngine;

public class BasicEnemyLogic : MonoBehaviour {
	
	public GameObject vector;
	public GameObject deathAnimation;
	
	float horizontalOutput;
	
	bool hasHitGround = false;
	/// <summary>
	/// Set by the TurnLeft message and read only at the first environment contact, where it picks
	/// -1 instead of 1.
	/// </summary>
	bool startLeft = false;
	
	
	// Use this for initialization
	void Start () {
		horizontalOutput = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		rigidbody.WakeUp();
		
		SendOutput();
	}
	
	void OnEnable () {
		Messenger.AddListener("Reset Fade Finished", Reset);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}
	
	/// <summary>
	/// Runs on the reset event and removes the enemy without the death animation; OnDisable
	/// unsubscribes so destroyed instances are not called.
	/// </summary>
	void Reset(){
		vector.SendMessage("ClearLine");
		
		Destroy(gameObject);
		
	}
	

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("left boundry")){
			horizontalOutput = 1;	
		}
		else if(other.CompareTag("right boundry")){
			horizontalOutput = -1;	
		}
		else if(other.CompareTag("Net")){
			Kill();
		}
		else if(other.gameObject.layer == k.LAYER_HAZARDS){
			Kill();
		}
		
	}	
	
	
	void OnControllerColliderHit(ControllerColliderHit hit) {	
		if(hit.gameObject.CompareTag("Ball")){
			Kill();
		}
		else if(hit.gameObject.layer == k.LAYER_ENVIRONMENT){
			if(hasHitGround == false){
				if(startLeft){
					horizontalOutput = -1;			
				}
				else{
					horizontalOutput = 1;
				}
				
				hasHitGround = true;
			}
		}
		
	}
	
	
	
	
	
	
	void Kill(){
		vector.SendMessage("ClearLine");
		
		Instantiate(deathAnimation, vector.transform.position, vector.transform.rotation);
		Destroy(gameObject);
	}


	void SendOutput(){	
		gameObject.BroadcastMessage("NPCMoveHorizontal", horizontalOutput, SendMessageOptions.DontRequireReceiver);
	}
	
	
	void TurnLeft(){
		startLeft = true;
	}
	
}
