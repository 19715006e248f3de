using UnityEngine;

public class FootCollider : MonoBehaviour {
	public GameObject character;
	public Vector3 velocity = Vector3.zero;
	
	///private
	private bool moveWithPlatform;
	private GameObject activePlatform;
	private Vector3 lastPosition;
	//if standing on a moving platform
	private bool isOnPlatform;
	// Use this for initialization
	void Start () {
		// Needs a parent that has a collider.
		Physics.IgnoreCollision(collider, gameObject.transform.parent.collider);
	}
	
	// Update is called once per frame
	void Update () {
		// This is displacement per frame, not per second. lastPosition starts at zero, so the
		// first value is the whole position.
		velocity = transform.position - lastPosition;
		
		lastPosition = transform.position;
	}

	//enter moving collider
	public void EnterMovingPlatform(GameObject platformParent, GameObject platformTrigger){
		// Attaches only once and only when not moving up. It snaps the character's y to the
		// trigger and parents it to the platform.
		if(isOnPlatform == false){
			Debug.Log(" foot ");
			if(velocity.y <= 0){
			moveWithPlatform = true;
				activePlatform = platformTrigger;
			//move up
			var newposition = character.transform.position;
			newposition.y = platformTrigger.transform.position.y;
			character.transform.position = newposition;
			//move parent the platform object
			character.transform.parent = platformParent.transform;
			character.SendMessage("EnableHoriz");
			isOnPlatform = true;
			}
		}
	}//end EnterPlatform
	
	public void ExitMovingPlatform(){
		//unparent
		character.transform.parent = null;
		isOnPlatform = false;
		Debug.Log(" exit foot ");
	}//end ExitMovingPlatform


}
