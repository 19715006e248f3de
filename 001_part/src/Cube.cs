using UnityEngine;

public class Cube : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        float horizontal = Input.GetAxis("Horizontal");

        // Moves by the axis value each frame, not per second.
        gameObject.transform.Translate(new Vector3(horizontal, 0, 0));
	}
}
