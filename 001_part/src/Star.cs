/*
 * Spins a collectible star. On its first Update it registers with DynamicObjectManager through
 * "Add Star". When the player trigger enters, it broadcasts "Gem Grabbed" and "Add Destroyed
 * Item", deactivates its whole hierarchy and sets leftoverStar on the object named "Game
 * Director".
 */
using UnityEngine;

public class Star : MonoBehaviour {
	public float rotateSpeed = 100;
	
	private GameDirector gameDirector;
	private bool firstFrame = true;
	
	void Start () {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
	}
	
	void Update () {
		// Registration waits for the first Update, after every object's Start has run.
		if(firstFrame) {
			Messenger<GameObject>.Broadcast("Add Star", gameObject);
			
			firstFrame = false;
		}
		
		transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime, 0));
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("player trigger")) {
			Messenger.Broadcast("Gem Grabbed");
			Messenger<string>.Broadcast("Add Destroyed Item", gameObject.name);
			gameObject.SetActiveRecursively(false);
			
			gameDirector.leftoverStar = true;
		}
	}
}
