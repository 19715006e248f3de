using UnityEngine;

public class PlatformTrigger : MonoBehaviour {

	public GameObject platform;
	
	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	void OnTriggerEnter(Collider other) {
	
		// Only colliders tagged "player trigger" set off the crumble.
		if (other.gameObject.CompareTag("player trigger"))
		{
			platform.SendMessage("Crumble");
		}
	}
}
