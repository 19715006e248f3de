using UnityEngine;

/// <summary>
/// Moves this object by one of three routes: the CharacterController, a plain Transform translate
/// when there is no rigidbody, or the rigidbody's velocity.
/// </summary>
public class ExternalMovement : MonoBehaviour {
	///public
	public bool useCharacterController = true;

	///private
	//the character controller script
	private Platformer2D platformerScript;
	//controls what direction and how fast
	private CharacterController controller;
	//control movement for body
	private Rigidbody body;
	//horiz
	private bool disableHorizontal;
	//vert
	private bool disableVertical;

	// Use this for initialization
	void Start () {
		//if using it as a character
		if(useCharacterController){
			controller = gameObject.GetComponent<CharacterController>();
			// Needs a Platformer2D on the same object, or FixedUpdate throws.
			platformerScript = gameObject.GetComponent<Platformer2D>();
		}
		else {
			body = rigidbody;
		}
	}//end Start
	
	//fixed update for rigibody
	void FixedUpdate () {
		//character controller code
		if(useCharacterController){
			//gives movementspeed and direction
			if(disableHorizontal == true){
				platformerScript.DisableHoriz();
			}
			else{
				platformerScript.EnableHoriz();
			}
			//vert
			if(disableVertical == true){
				platformerScript.DisableVert();
			}
			else{
				platformerScript.EnableVert();
			}
		}
		//player is able to move again wiht character for next frame
		disableHorizontal = false;
		disableVertical = false;
		
		//not a chacter controller system
		if(body != null){
		}
	}//end FixedUpdate
	
	//In a fixed time frame move an object
	public void MoveConstant(Vector3 theMoveSpeed){
		//it's a charcater controller
		if(useCharacterController){
			// theMoveSpeed is per second. For example, (2, 0, 0) with deltaTime 0.02 moves the
			// object 0.04.
			controller.Move(theMoveSpeed * Time.deltaTime);
		}
		//this object has no body, cannot get affected by physics aka simple platforms
		else if(body == null){
			transform.Translate(theMoveSpeed * Time.deltaTime);
		}
		//has body then use object
		else{
			// A rigidbody gets the speed as its velocity directly, without scaling by time.
			body.velocity = theMoveSpeed;
		}
	}//end MoveConstant
	
	//disable horizontal movement for next frame
	public void DisableHorizontal(){
		disableHorizontal = true;
	}//end DisableHorizontal
	
	//same as above but just vert
	public void DisableVertical(){
		disableVertical = true;
	}

}//end class
