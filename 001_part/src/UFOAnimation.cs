/*
 * When it receives Play, flies the object through five transforms in order with iTween, each
 * move's completion starting the next one. The last three legs are linear and short, and the chain
 * ends at target5.
 */
using UnityEngine;

public class UFOAnimation : MonoBehaviour {
	
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform target5;
	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	
	private void Play() {
		// Each target's position is read when its leg starts, so moving a target mid-flight
		// affects only legs not yet begun.
		iTween.MoveTo(gameObject, iTween.Hash("position", target1.position, "time", 1, "oncomplete", "MoveToSecondTarget"));
	}
	
	private void MoveToSecondTarget() {
		iTween.MoveTo(gameObject, iTween.Hash("position", target2.position, "time", 1.5f, "oncomplete", "MoveToThirdTarget"));	
	}
	
	private void MoveToThirdTarget() {
		iTween.MoveTo(gameObject, iTween.Hash("position", target3.position, "time", 0.25f, "oncomplete", "MoveToFourthTarget", "easetype", "linear"));	
	}
	
	private void MoveToFourthTarget() {
		iTween.MoveTo(gameObject, iTween.Hash("position", target4.position, "time", 0.25f, "oncomplete", "MoveToFifthTarget", "easetype", "linear"));	
	}
	
	private void MoveToFifthTarget() {
		iTween.MoveTo(gameObject, iTween.Hash("position", target5.position, "time", 0.5f, "easetype", "linear"));
	}
}
