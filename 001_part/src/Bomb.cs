/*
 * Turns a ball into a timed bomb. A line drawn on the vector object is hidden on the first frame
 * and shown at four seconds with a hiss sound. At five seconds the bomb explodes, and hitting the
 * hazard layer explodes it at once. Exploding requests a new ball, clears the line, spawns the
 * explosion object and destroys the bomb. Score and Reset also clear the line before the bomb is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class Bomb : Ball {
	public GameObject explosionObject;
	public GameObject vector;
	public AudioClip hissAudio;

	private Vector3 originPosition;
	private Vector3 originAngles;
	private bool firstFrame = true;

	void Start () {
		originPosition = transform.position;
		originAngles = transform.localEulerAngles;
		
		// Both coroutines start together, so the warning always comes one second before the timed
		// explosion.
		StartCoroutine(ExplosionWarning());
		StartCoroutine(ExplosionDelay());
	}

	/// <summary>
	/// The line is cleared here and not in Start, so it stays hidden until ExplosionWarning
	/// rebuilds it.
	/// </summary>
	void Update () {
		if(firstFrame) {
			vector.SendMessage("ClearLine");
			firstFrame = false;
		}
	}

	void OnEnable() {
		Messenger.AddListener("Player Killed", Reset);
	}

	void OnDisable() {
		Messenger.RemoveListener("Player Killed", Reset);
	}

	void FixedUpdate() {
		// Waking the body on every physics step keeps it from going to sleep while it rests.
		rigidbody.WakeUp();
	}

	protected override void Score() {
		vector.SendMessage("ClearLine");
		Instantiate(goalAnimationPrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	protected override void Reset() {
		vector.SendMessage("ClearLine");

		Destroy(gameObject);

		transform.position = originPosition;
		transform.localEulerAngles = originAngles;
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	void OnCollisionEnter(Collision collision) {
		// Only collisions with objects on the layer named by k.LAYER_HAZARDS cause an early
		// explosion.
		if(collision.gameObject.layer == k.LAYER_HAZARDS)
			Explode();
	}

	IEnumerator ExplosionWarning() {
		yield return new WaitForSeconds(4);
		audio.PlayOneShot(hissAudio);
		vector.SendMessage("RebuildLine");
	}

	IEnumerator ExplosionDelay() {
		yield return new WaitForSeconds(5);
		Explode();
	}

	void Explode() {
		// The replacement ball is requested before this object is destroyed, the same as Ball does
		// when leaving the bounds.
		Messenger.Broadcast("New Ball");
		vector.SendMessage("ClearLine");
		Instantiate(explosionObject, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
