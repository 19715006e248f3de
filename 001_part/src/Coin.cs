/*
 * Spins a collectible coin about its y axis. When the player trigger enters, it reports itself
 * through "Add Coin", "Coin Grabbed" and "Add Destroyed Item" and then deactivates its whole
 * hierarchy. A Reset message turns it back on, and "Sync Initial Rotations" snaps it to its
 * starting angle so that all coins turn in step.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	public float rotateSpeed = 100;
	
	private Vector3 initialRotation;
	private bool firstFrame = true;

	void Start ()
	{
		// The angle is recorded once, so the coin always syncs back to its pose when it started.
		initialRotation = transform.eulerAngles;
	}

	void OnEnable() {
		Messenger.AddListener("Sync Initial Rotations", SyncInitialRotation);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("Sync Initial Rotations", SyncInitialRotation);
	}
	
	void SyncInitialRotation() {
		transform.eulerAngles = initialRotation;
	}

	void Update ()
	{
		if(firstFrame) {

			firstFrame = false;
		}

		transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime, 0));
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.CompareTag("player trigger")) {
			Messenger<GameObject>.Broadcast("Add Coin", gameObject);
			Messenger.Broadcast("Coin Grabbed");
			Messenger<string>.Broadcast("Add Destroyed Item", gameObject.name);
			// Deactivating runs OnDisable, so the coin stops hearing the sync message until it is
			// enabled again.
			gameObject.SetActiveRecursively(false);
		}
	}

	void Reset() 
	{
		gameObject.SetActiveRecursively(true);
	}
}
