using UnityEngine;

// Require these components when using this script
[RequireComponent (typeof (CharacterController))]
[AddComponentMenu("2D Platformer/Controller2D")]
public class Controller2D : MonoBehaviour {
	public Transform spawnPoint;
	public PlatformerControllerMovement movement;
	public PlatformerControllerJumping jump;
	private CharacterController controller;
	
	public Transform activePlatform;
	public Vector3 activeLocalPlatformPoint;
	public Vector3 activeGlobalPlatformPoint;
	public Vector3 lastPlatformVelocity;
	private bool areEmittersOn;
	public bool canControl = true;
	
	/// <summary>
	/// Fields marked NonSerialized are runtime state and are not saved with the component.
	/// </summary>
	[System.Serializable]
	public class PlatformerControllerMovement 
	{
		public float walkSpeed = 3.0f;
		public float runSpeed = 10.0f;
		public float inAirControlAcceleration = 1.0f;
		public float gravity = 60.0f;
		public float maxFallSpeed = 20.0f;
		public float speedSmoothing = 20.0f;
		public float rotationSmoothing = 10.0f;
		[System.NonSerialized]
		public Vector3 direction = Vector3.zero;
		[System.NonSerialized]
		public float verticalSpeed = 0.0f;
		[System.NonSerialized]
		public float speed = 0.0f;
		[System.NonSerialized]
		public bool isMoving =false;
		[System.NonSerialized]
		public Vector3 inAirVelocity = Vector3.zero;
		[System.NonSerialized]
		public CollisionFlags collisionFlags;
		[System.NonSerialized]
		public Vector3 velocity;		
		[System.NonSerialized]
		public float hangTime;

	}//end PlatformerControllerMovement
	
	[System.Serializable]
	public class PlatformerControllerJumping 
	{
		public bool enabled = true;	
		public float height = 1.0f;
		public float extraHeight = 4.1f;
		public float doubleJumpHeight = 2.1f;
		[System.NonSerialized]
		public float repeatTime = 0.05f;
		[System.NonSerialized]
		public float timeout = 0.15f;
		/// <summary>
		/// Starting at -10 means no press counts as recent. DidJump resets it to -10, so one press
		/// gives one jump.
		/// </summary>
		[System.NonSerialized]
		public float lastButtonTime = -10.0f;
		[System.NonSerialized]
		public float lastTime = -1.0f;
		[System.NonSerialized]
		public float lastStartHeight = 0.0f;
		[System.NonSerialized]
		public bool jumping = false;
		[System.NonSerialized]
		public bool doubleJumping = false;
		[System.NonSerialized]
		public bool canDoubleJump = false;
		[System.NonSerialized]
		public bool reachedApex = false;
	}//end PlatformerControllerJumping
	
	void Awake () {
		// Fresh defaults only where the Inspector set none, so tuned values are kept.
		if(movement == null){
			movement = new PlatformerControllerMovement();
		}
		if(jump == null){
			jump = new PlatformerControllerJumping();
		}
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = GetComponent <CharacterController>();
		Spawn();
	}
	
	void Spawn () {
		movement.verticalSpeed = 0.0f;
		movement.speed = 0.0f;
	}//end Spawn
	
	void OnDeath () {
		Spawn();		
	}//end OnDeath
	
	void UpdateSmoothedMovementDirection (){
		float h = Input.GetAxisRaw("Horizontal");

		if(canControl == false){
			h = 0;
		}

		// Direction changes only while |h| > 0.1, so an idle character keeps facing its last way.
		movement.isMoving = Mathf.Abs(h) > 0.1f;
			if(movement.isMoving){
				movement.direction = new Vector3(h, 0f, 0f);
			}
		//Smooth Movement
		float smoothing = movement.speedSmoothing * Time.deltaTime;
		float targetSpeed = Mathf.Min(Mathf.Abs(h), 1.0f);
			targetSpeed *= movement.runSpeed;
	
			// Speed eases toward |h| * runSpeed. For example, with h = 1, runSpeed 10 and
			// deltaTime 0.016, smoothing is 0.32, so speed goes from 0 to 3.2 in one frame.
			movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smoothing);

				movement.hangTime = 0.0f;
	}//end UpdateSmoothedMovementDirection

	//constrain z to make the 2d character work in 3d
	void FixedUpdate(){
		//constrain z
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}//end FixedUpdate

	void ApplyJumping (){
		// Prevent jumping too fast after each other
		if (jump.lastTime + jump.repeatTime > Time.time)
			return;		

		if (controller.isGrounded) {
			// Jump
			// - Only when pressing the button down
			// - With a timeout so you can press the button slightly before landing		
			if (jump.enabled && Time.time < jump.lastButtonTime + jump.timeout) {
				movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);
				// The jump carries the velocity of the platform it leaves.
				movement.inAirVelocity = lastPlatformVelocity;
				// This message also reaches this component's DidJump, which sets jumping and
				// clears the buffered press.
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}//end ApplyJumping
	
	void ApplyGravity (){

		//  *** Apply gravity ***
		bool jumpButton = Input.GetButton("Jump");

		if(canControl == false){
			jumpButton = false;
		}
		
		// When we reach the apex of the jump we send out a message
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0) {
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}

		//can double jump
		if((jump.jumping && 
		    Input.GetButtonUp("Jump") && 
		    jump.doubleJumping == false) || 
		   (controller.isGrounded == false && 
		    jump.jumping == false && 
		    jump.doubleJumping == false && 
		    movement.verticalSpeed < -12.0)){
				jump.canDoubleJump = true;
		}

		//double jump
		if(jump.canDoubleJump && Input.GetButtonDown("Jump") && IsTouchingCeiling() == false){
				jump.doubleJumping = true;
				movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.doubleJumpHeight);
				jump.canDoubleJump = false;
		}//end canDoubleJump
		
		//no gravity while the jump button holds the jump up to its extra height
		bool isExtraJumping = jump.jumping &&
		    jump.doubleJumping == false &&
		    movement.verticalSpeed > 0.0
		    //jumpButton is to avoid wall sticking
		    && jumpButton
		    //jump extra height test
		    && transform.position.y < jump.lastStartHeight + jump.extraHeight
		    && IsTouchingCeiling () == false;
		
		if (isExtraJumping) {
			return;
		}
			
		// Apply spped if your grounded
		if (controller.isGrounded) {
			// When grounded, the vertical speed is reset to a small downward value each frame
			// instead of accumulating. Any armed double jump is dropped.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			jump.canDoubleJump = false;
		}
		// Apply gravity if you are not grounded
		else {
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;			
		}
		
		// Falling speed is capped. For example, with maxFallSpeed 20, speed never goes below -20.
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}//end ApplyGravity
	
	float CalculateJumpVerticalSpeed (float targetJumpHeight){
		// Uses v = sqrt(2gh). For example, height 1 with gravity 60 gives sqrt(120) ≈ 10.95, and
		// doubleJumpHeight 2.1 gives sqrt(252) ≈ 15.87.
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}//end CalculateJumpVerticalSpeed
	
	void DidJump (){
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}//end DidJump
	
	void UpdateEffects () {
		bool emittersWereOn = areEmittersOn;
		
		// Particles
		areEmittersOn = (jump.jumping && movement.verticalSpeed> 0);
			
		// The emitters are touched only when the on/off state changes, not every frame.
		if (emittersWereOn != areEmittersOn)
		{
			ParticleEmitter [] emitters = GetComponentsInChildren<ParticleEmitter>();
			
			foreach (ParticleEmitter e in emitters)
			{
				e.emit = areEmittersOn;
			}
		}
	}//end UpdateEffects

	void Update () {
		if (Input.GetButtonDown ("Jump") && canControl == true) {
			jump.lastButtonTime = Time.time;
		}	
		
		//sets movement.direction to either 0,0,0 or -1,0,0 or 1,0,0
		//Which can be looked at by other scripts.
		UpdateSmoothedMovementDirection();
		
		// Apply gravity
		ApplyGravity ();
		
		// Apply jumping
		ApplyJumping ();
		
		// Moving platform support
		if (activePlatform != null) {
			
			// Re-projects last frame's contact point through the platform's current transform. The
			// difference is how far the platform carried the character.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			
			transform.position = transform.position + moveDistance;
			
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} else {
			lastPlatformVelocity = Vector3.zero;
		}
		
		// This is cleared before Move. OnControllerColliderHit sets it again during Move if the
		// character still stands on a platform.
		activePlatform = null;
		
		// Save lastPosition for velocity calculation.
		Vector3 lastPosition = transform.position;
		
		//*** Move using direction and speed from UpdateSmoothedMovementDirection
		// We always want the movement to be framerate independent.  Multiplying by Time.deltaTime does this.
		Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		currentMovementOffset *= Time.deltaTime;

		movement.collisionFlags = controller.Move (currentMovementOffset);
		// Calculate the velocity based on the current and previous position.
		// This means our velocity will only be the amount the character actually moved as a result of collisions.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;

		// Moving platforms support
		if (activePlatform != null) {
			activeGlobalPlatformPoint = transform.position;
			// Stores the contact point in the platform's local space for next frame's carry.
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}

		//Rotation	
		if (movement.direction.sqrMagnitude > 0.01 && Input.GetButton("Shoot") == false){
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (movement.direction), Time.deltaTime * movement.rotationSmoothing);
		}//end if moving
		else{
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (movement.direction), Time.deltaTime * 100);
		}
		
		// We are in jump mode but just became grounded
		if (controller.isGrounded) {
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping || jump.doubleJumping){
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				//broadcast message did land
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				Vector3 jumpDir = movement.direction * movement.speed + movement.inAirVelocity;
				if (jumpDir.sqrMagnitude > 0.01f)
					movement.direction = jumpDir.normalized;
			}
		}//end if grounded do this
		UpdateEffects ();
	}//end Update
	
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		// Make sure we aren't also colliding with the ground in addition to a platform so that the player can walk on the platform
		if (hit.moveDirection.y > 0.01f)
			return;
		
		
		if (hit.moveDirection.y < -0.9f){
			if (hit.normal.y > 0.9f) {
				activePlatform = hit.collider.transform;
			}
		}
		
	}//end OnControllerColliderHit
	
	////CALLABLE FUNCTIONS

	float GetSpeed () {
		return movement.speed;
	}//end getSpeed
	
	Vector3 GetVelocity () {
		return movement.velocity;
	}//end GetVelocity
	
	bool IsMoving () {
		return movement.isMoving;
	}//end IsMoving

	bool IsJumping () {
		return jump.jumping;
	}//end IsJumping

	bool IsDoubleJumping () {
		return jump.doubleJumping;
	}//end is double jumping

	bool canDoubleJump() {
		return jump.canDoubleJump;
	}//end canDoubleJump

	bool IsTouchingCeiling () {
		// Reads the flags from the last Move, so it lags one frame behind.
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}//end IsTouchingCeiling
	
	Vector3 GetDirection () {
		return movement.direction;
	}//end GetDirection
	
	float GetHangTime () {
		return movement.hangTime;
	}//end GetHangTime

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor.
	/// </summary>
	void Reset () {
		gameObject.tag = "Player";
	}//end Reset

	//CALLABLE MESSAGES
	void SetControllable(bool controllable){
		canControl = controllable;
	}//end setcontrollable
}
