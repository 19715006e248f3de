/*
 * Moves the object back and forth between two transforms with iTween. After startDelay it waits
 * target1Delay and moves to target2. On arrival it waits target2Delay and moves back, and
 * oncomplete callbacks keep the cycle going. "Reset Fade Finished" places it at target1 and
 * restarts from startDelay.
 */
using UnityEngine;
using System.Collections;

public class MoveTwoTargets : MonoBehaviour {
	public Transform target1;
	public Transform target2;
	public float moveTime = 1;
	public float startDelay;
	public float target1Delay;
	public float target2Delay;
	public string easeType;

	void Start() {
		// An empty ease type becomes "linear", so iTween always gets a valid name.
		if(easeType == string.Empty) 
			easeType = "linear";
		
		StartCoroutine(StartDelay());
	}

	void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
	}

	void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}

	void Reset() {
		// Stops the running tween and the waiting delays before snapping back.
		iTween.Stop(gameObject);
		StopAllCoroutines();
		// Snapping to target1 matches the cycle's start, which always heads for target2 first.
		transform.position = target1.position;
		StartCoroutine(StartDelay());
	}

	IEnumerator StartDelay() {
		yield return new WaitForSeconds(startDelay);
		StartCoroutine(MoveToSecondTarget());
	}

	IEnumerator MoveToFirstTarget() {
		// This waits target2Delay because the object is resting at target2 when the move back
		// begins.
		yield return new WaitForSeconds(target2Delay);

		iTween.MoveTo(gameObject, iTween.Hash(
			"position", target1, "time", moveTime, "easetype", easeType, "oncomplete", "AtFirstTarget"
			)
		);
	}
	
	IEnumerator MoveToSecondTarget() {
		yield return new WaitForSeconds(target1Delay);
		
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", target2, "time", moveTime, "easetype", easeType, "oncomplete", "AtSecondTarget"
			)
		);
	}

	void AtFirstTarget() {
		StartCoroutine(MoveToSecondTarget());
	}

	void AtSecondTarget() {
		StartCoroutine(MoveToFirstTarget());
	}
}
