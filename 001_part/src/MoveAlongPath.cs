/*
 * Moves the object in a loop through the target positions at a constant speed with iTween. Each
 * arrival calls MoveToNextTarget again through oncomplete.
 */
using UnityEngine;

public class MoveAlongPath : MonoBehaviour {
	public GameObject[] targets;
	public float speed = 10;

	private int currentTarget = 0;

	void Start() {
		MoveToNextTarget();
	}

	void MoveToNextTarget() {
		// The index increases before use, so the first move goes to targets[1]. With three targets
		// the order is 1, 2, 0, 1 and so on.
		currentTarget++;

		if(currentTarget >= targets.Length) {
			currentTarget = 0;
		}

		Vector3 target = targets[currentTarget].transform.position;

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", target, "speed", speed, "easetype", "linear", "oncomplete", "MoveToNextTarget"
		)
	);

	}

	void Update () {
	
	}
}
