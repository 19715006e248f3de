/*
 * Moves a pooled projectile until it hits something or its five-second lifetime ends, then hands
 * it back through the shooter's RecycleBullet. SetShooter must run before WasShot, because WasShot
 * places the bullet at the shooter's position.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	
	public float speed = 10.0f;

	float killTimer;
	Vector3 moveDirection = new Vector3 (0f, 1f, 0f);
	bool isMoving;
	VectorObject vectorObject;
	GameObject shooter;

	void Start ()
	{
		vectorObject = gameObject.GetComponent <VectorObject>();
	}

	void OnEnable ()
	{
		killTimer = 5;
	}

	void OnDisable ()
	{
		// Stops movement so a reused bullet stays put until its next WasShot.
		isMoving = false;
	}

	// Update is called once per frame
	void Update () {
		killTimer -= Time.deltaTime;
		if (killTimer < 0) {
			vectorObject.UpdateAnywhere ();
			vectorObject.ClearLine ();
			shooter.SendMessage ("RecycleBullet", gameObject);
		}
		if (isMoving) {
			transform.Translate (moveDirection * speed * Time.deltaTime);
		}
	}

	void WasShot (Vector3 theMoveDirection)
	{
		transform.position = shooter.transform.position;
		// The line is rebuilt on each shot because a hit or a timeout has cleared it.
		gameObject.SendMessage ("RebuildLine");
		moveDirection = theMoveDirection;
		isMoving = true;
	}

	void SetShooter (GameObject theShooter)
	{
		shooter = theShooter;
	}

	/// <summary>
	/// Subclasses can override this to react to the hit object; this version ignores it and only
	/// clears the line and recycles.
	/// </summary>
	protected virtual void Hit (GameObject hitObject)
	{
		vectorObject.ClearLine ();
		shooter.SendMessage ("RecycleBullet", gameObject);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer == k.LAYER_ENVIRONMENT) {
			Hit (other.gameObject);
		}
		if (other.gameObject.layer == k.LAYER_ENEMIES) {
			Hit (other.gameObject);
		} 
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Bounds") {
			Destroy (gameObject);
		}
	}

	void OnCollisionEnter (Collision hit)
	{
		if (hit.gameObject.layer == k.LAYER_ENVIRONMENT) {
			Debug.Log("hit environment");
			shooter.SendMessage ("RecycleBullet", gameObject);
		}
		

	}
	

}
