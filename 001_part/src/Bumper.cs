/*
 * Pushes any object tagged "Ball" away from a point offset from the bumper. It pushes on first
 * contact, when it also spawns a bump animation, and again on every physics step while contact
 * lasts.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {
	public GameObject bumpAnimation;

	private float radius;
	private Vector3 explosionPosition;
	private float bumpPower = 50;

	void Start () {
		// The push origin is fixed once in Start at (+0.5, +0.5) from the bumper, so it does not
		// follow the bumper if it moves later.
		explosionPosition = transform.position;
		explosionPosition.x += 0.5f;
		explosionPosition.y += 0.5f;
	}

	void Update () {
	
	}

	void OnCollisionEnter(Collision hit) {
		if(hit.gameObject.CompareTag("Ball")) {
			// With a radius of 0, the force does not fade with the ball's distance from the
			// origin.
			hit.gameObject.rigidbody.AddExplosionForce(bumpPower, explosionPosition, 0);
			
			Vector3 position = transform.position;
			position.x += .34f;
			position.y += .34f;
			
			Instantiate(bumpAnimation, position, transform.rotation);
		}
		
	}

	/// <summary>
	/// Contact that lasts keeps pushing on each physics step, but only the first contact spawns an
	/// animation.
	/// </summary>
	void OnCollisionStay(Collision hit) {
		if(hit.gameObject.CompareTag("Ball")) {
			hit.gameObject.rigidbody.AddExplosionForce(bumpPower, explosionPosition, 0);
		}
	}
}
