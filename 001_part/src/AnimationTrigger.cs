/*
 * When an object tagged "player trigger" enters, sends "Play" to the target object, only the first
 * time unless playOnce is cleared.
 */
using UnityEngine;

public class AnimationTrigger : MonoBehaviour {
	
	public GameObject target;
	private bool hasPlayed;
	public bool playOnce = true;
	
	private void Start() {
	}
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("player trigger")) {
			if(playOnce) {
				if(!hasPlayed) {
					target.SendMessage("Play");
					hasPlayed = true;
				}
			} else {
				target.SendMessage("Play");
			}
		}
	}
}
