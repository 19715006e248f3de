using UnityEngine;

public class IdleSpeed : MonoBehaviour {
	public float speed = 1;

	// Use this for initialization
	void Start () {
		// Requires an animation clip named "idle" on this object.
		animation["idle"].speed = speed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
