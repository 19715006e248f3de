using UnityEngine;

public class DummyPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Listeners for "Set Player Object" must already be registered when this Start runs.
		Messenger<GameObject>.Broadcast("Set Player Object", this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0, 20 * Time.deltaTime, 0));
	}
}
