/*
 * Limits a physics ball's speed on each axis and removes the ball in three ways: on a "Player
 * Killed" message, on leaving the "Bounds" trigger, or on a Score message, which also leaves a
 * goal animation where the ball was. Leaving the bounds broadcasts "New Ball" first, so
 * BallManager spawns a replacement.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public GameObject goalAnimationPrefab;
	protected Rigidbody body;
	protected float maxVelocity = 20;

	void Start () {
		body = rigidbody;
	}

	/// <summary>
	/// Each axis is clamped on its own, so the overall speed can exceed maxVelocity: a velocity of
	/// (25, 25, 0) becomes (20, 20, 0), about 28.3 in magnitude.
	/// </summary>
	void FixedUpdate() {
		Vector3 clampedVelocity = body.velocity;
		clampedVelocity.x = Mathf.Clamp(clampedVelocity.x, -maxVelocity, maxVelocity);
		clampedVelocity.y = Mathf.Clamp(clampedVelocity.y, -maxVelocity, maxVelocity);
		clampedVelocity.z = Mathf.Clamp(clampedVelocity.z, -maxVelocity, maxVelocity);
		body.velocity = clampedVelocity;
	}

	void OnEnable() {
		Messenger.AddListener("Player Killed", Reset);
	}

	void OnDisable() {
		Messenger.RemoveListener("Player Killed", Reset);
	}

	protected virtual void Reset() {
		Destroy(gameObject);
	}

	protected virtual void Score() {
		Instantiate(goalAnimationPrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	void OnTriggerExit(Collider other) {
		// The broadcast comes before Destroy, so the replacement is requested while this ball
		// still exists.
		if(other.gameObject.CompareTag("Bounds")) {
			Messenger.Broadcast("New Ball");
			Destroy(gameObject);
		}
	}
}
