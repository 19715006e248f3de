/*
 * Spins the object at rotateSpeed degrees per second about each enabled local axis, with only z
 * enabled by default. Enabled axes are applied one after another each frame.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	public bool x;
	public bool y;
	public bool z = true;
	public float rotateSpeed = 180;

	void Start() {
	}

	void Update () {
		if(x) {
			transform.Rotate(new Vector3(rotateSpeed * Time.deltaTime, 0, 0));
		}
		
		if(y) {
			transform.Rotate(new Vector3(0, rotateSpeed * Time.deltaTime, 0));
		}
		
		if(z) {
			transform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
		}
	}
}
