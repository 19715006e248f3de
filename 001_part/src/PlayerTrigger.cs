/*
 * Lets this trigger collider kill its parent player on contact with enemies or hazards unless
 * invincible, and on the instant-death layer even when invincible.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour {
	
	//====================
    // Custom Variables
	
	private bool isInvincible = false;
	
	//====================
    // Monobehaviour Functions
	
	void Start () {
	
	}

	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == k.LAYER_ENEMIES) {
			if(isInvincible == false) {
				// Kill is sent to the parent object, which owns the player scripts.
				transform.parent.gameObject.SendMessage("Kill");
			}
		}
		
		else if(other.gameObject.layer == k.LAYER_HAZARDS) {
			if(isInvincible == false) {
				transform.parent.gameObject.SendMessage("Kill");
			}
		}
		
		else if(other.gameObject.layer == k.LAYER_INSTADEATH) {
			transform.parent.gameObject.SendMessage("Kill");
		}
	}
}
