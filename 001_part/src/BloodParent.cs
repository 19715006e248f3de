using UnityEngine;

public class BloodParent : MonoBehaviour {

	float killTime = 0.2f;

	// Use this for initialization
	void Start () {
		// Destroys this object and its children after killTime; Blood's 0.2 second tweens end at
		// the same moment.
		Destroy(gameObject, killTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
