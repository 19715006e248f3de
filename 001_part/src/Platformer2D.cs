/*
 * Moves a CharacterController as a 2D platformer hero or, when userControlled is false, as an NPC
 * fed by NPCMove and NPCJump messages. Each Update turns input into smoothed momentum and
 * classifies the state as ground, wall slide or air. It then applies gravity, jumps and flight,
 * carries the body on a moving platform, calls controller.Move, turns to face the travel direction
 * and broadcasts changes. OnControllerColliderHit runs inside that Move and sets the wall flags
 * and platform that the next Update reads, so those checks lag one frame.
 */
using UnityEngine;

public class Platformer2D : MonoBehaviour {

	/// <summary>
	/// FixedUpdate writes this z into the position every physics step, keeping the body on one
	/// plane.
	/// </summary>
	public float zPosition = 0.0f;

	public bool userControlled = true;

	public enum Looking {
		Right,
		Left
	}
	
	public float walkSpeed = 5.0f;

	public bool useDoubleJump = false;

	public bool useWallJump = false;

	public bool useFlight = false;
	
	/// <summary>
	/// Momentum rates per second: attack when already moving that way, snap when starting or
	/// reversing, delay when input is released; GetInput picks the ground or air set.
	/// </summary>
	public float groundInputAttack = 4.0f;
	public float attackSnapOnGround = 10.0f;
	public float groundInputDelay = 6.0f;
	
	public float inAirInputAttack = 4.0f;
	public float attackSnapInAir = 10.0f;
	public float inAirInputDelay = 2.0f;
	
	public float rotationSmoothing = 10.0f;

	public float jumpHeight = 5.0f;
	public float doubleJumpHeight = 2.0f;
	public float wallJumpHeight = 3.0f;
	public float wallJumpDistance = 3.0f;

	private LevelDirector levelDirector;
	
	private float attack;
	private float attackSnap;
	private float delay;
	
	private float horizontalInput;
	private float verticalInput;
	private bool jumpInput;

	private CharacterController controller;

	private InputDirector inputDirector;
	
	/// <summary>
	/// Smoothed inputs in -1..1; horizontal times walkSpeed, or flightSpeed.x in flight, gives
	/// movement.x.
	/// </summary>
	private float horizontalInputMomentum = 0.0f;	
	private float verticalInputMomentum = 0.0f;	
	
	private Vector3 movement;
	private bool canWallJump = false;	
	private bool canDoubleJump = false;	
	private bool hasDoubleJumped = false;

	private bool hasReachedJumpApex = false;

	private float verticalSpeed = 0.0f;
	public Vector3 flightSpeed = Vector3.one;
	private float flightMovementSpeed = 0.0f;
	
	private bool hitRightWall = false;
	private bool hitLeftWall = false;
	
	private float wallJumpInputDamping = 0.0f;

	private bool turnLeft = false;
	private bool turnRight = false;

	// moving platform
	private Transform activePlatform;
	/// <summary>
	/// Where the body sat on activePlatform after the last move, in local and world space; the next
	/// ApplyMovingPlatform compares them to find how far the platform carried that point.
	/// </summary>
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	private Quaternion activeLocalPlatformRotation;
	private Quaternion activeGlobalPlatformRotation;

	// for controlling other parts of the object
	private bool disableHoriz = false;
	private bool disableVert = false;
	
	private bool isMobile = true;

		
	/// <summary>
	/// Caps downward speed: under gravity of 35, a fall from rest reaches -35 after one second.
	/// </summary>
	private float maxFallSpeed = -35.0f;
	private Vector3 platformerGravity = new Vector3 (0.0f, -35.0f, 0.0f);


	private bool canJump = true;
	/// <summary>
	/// Ledge grace timer: reset to 0.05 on each grounded frame, so a jump is still accepted for
	/// about 0.05 s after walking off an edge.
	/// </summary>
	private float canJumpDelay = 0.1f;

	/// <summary>
	/// The same idea for walls: about 0.2 s of wall-slide eligibility after the last wall contact.
	/// </summary>
	private float canWallJumpDelay = 0.1f;	

	private bool isActive = true;
	
	private enum State {
		Still,
		Walking,
		Running,
		Jumping,
		DoubleJumping,
		InAir,
		RightWallSlide,
		LeftWallSlide,
		RightWallJumping,
		LeftWallJumping
	}
	
	private State state;	
	private State lastState;
	
	private Looking looking;
	private Looking lastLooking;
	
	void Start () {
		controller = GetComponent<CharacterController>();
		
		inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();
		levelDirector = GameObject.Find("Level Director").GetComponent<LevelDirector>();
		
		state = State.Still;
		lastState = State.Still;
		
		looking = Looking.Right;
	}

	void FixedUpdate(){
		// make sure z never changes
		Vector3 pos = transform.position;
		pos.z = zPosition;
		transform.position = pos;
		
		rigidbody.WakeUp();
	}

	void Update () {
				
		// Taken before anything changes so SendMessages broadcasts only what changed during this
		// frame.
		lastLooking = looking;
		lastState = state;
		
		GetInput();

		DetermineIfOnGround();
		DetermineIfWallSliding();
		DetermineIfInAir();

		
		ApplyGravity();
		ApplyJump();
		ApplyAirMovement();
		
		CheckCollisions();
		
		// Set after gravity, jumps, flight and ceiling checks so movement.y carries their combined
		// result.
		movement.y = verticalSpeed;
		
		
		ApplyMovingPlatform();
		
		// Cleared before the move because controller.Move raises OnControllerColliderHit again,
		// which sets them for the next frame's wall check.
		hitLeftWall = false;
		hitRightWall = false;
		
		MoveCharacter();

		SendMessages();
	}
	
	
	private void GetInput(){
		// Rates follow last frame's state, since this frame's state is decided after input.
		if((state == State.Still) || (state == State.Walking)){
			attack = groundInputAttack;
			delay = groundInputDelay;
			attackSnap = attackSnapOnGround;
		}
		else{
			attack = inAirInputAttack;
			delay = inAirInputDelay;
			attackSnap = attackSnapInAir;
		}
		
		// When not user controlled, values from NPC messages are kept across frames; a jump sent
		// by NPCJump stays pressed until another call.
		if(userControlled){
			horizontalInput = inputDirector.GetAxisRaw("Horizontal");
			jumpInput = inputDirector.GetButtonDown("Jump");
			if(useFlight){
				verticalInput = inputDirector.GetAxisRaw("Vertical");
			}
		}

		// disable controls if level has not started
		if(!levelDirector.HasLevelStarted()){
			// This overrides NPC input as well, so NPCs also stand still before the level starts.
			horizontalInput = 0.0f;
			verticalInput = 0.0f;
			jumpInput = false;
		}
	
		ApplyInputMomentum();
	
		if(useFlight){
			movement = Vector3.right * horizontalInputMomentum * flightSpeed.x;
		}
		else{
			movement = Vector3.right * horizontalInputMomentum * walkSpeed;
		}
		
		flightMovementSpeed = verticalInputMomentum * flightSpeed.y;
	}

	private void NPCMoveHorizontal(float theHorizontalMoveInput){
		if(!userControlled){
			horizontalInput = theHorizontalMoveInput;
		}
	}

	private void NPCMoveVertical(float theVerticalMoveInput){
		if(!userControlled){
			verticalInput = theVerticalMoveInput;
		}
	}

	private void NPCJump(bool theJumpInput){
		if(!userControlled){
			jumpInput = theJumpInput;
		}
	}
	
	private void ApplyInputMomentum(){
		float threshold = 0.05f;
		
		// On the ground at 60 fps, pressing right from rest adds 10/60 ≈ 0.17 through the snap
		// rate. Above 0.05, the attack rate of 4 takes about 0.21 s more to reach 1. Pressing
		// against current momentum also uses snap until momentum crosses 0.05.
		if(horizontalInput > threshold){
			if(horizontalInputMomentum > threshold){
				horizontalInputMomentum += attack * Time.deltaTime;
			}
			else{
				horizontalInputMomentum += attackSnap * Time.deltaTime;
			}
		}
		else if(horizontalInput < -threshold){
			if(horizontalInputMomentum < -threshold){
				horizontalInputMomentum += -attack * Time.deltaTime;
			}
			else{
				horizontalInputMomentum += -attackSnap * Time.deltaTime;			
			}
		}
		else if(horizontalInputMomentum > threshold){
			horizontalInputMomentum -= delay * Time.deltaTime;
			horizontalInputMomentum = Mathf.Clamp(horizontalInputMomentum, 0.0f, 1.0f);
		}
		else if(horizontalInputMomentum < -threshold){
			horizontalInputMomentum += delay * Time.deltaTime;
			horizontalInputMomentum = Mathf.Clamp(horizontalInputMomentum, -1.0f, 0.0f);
		}
		else{
			horizontalInputMomentum = 0.0f;
		}
		
		horizontalInputMomentum = Mathf.Clamp(horizontalInputMomentum, -1.0f, 1.0f);


		// Vertical momentum has no snap rate and is read only in flight.
		if(verticalInput > threshold){
			verticalInputMomentum += attack * Time.deltaTime;
		}
		else if(verticalInput < -threshold){
			verticalInputMomentum += -attack * Time.deltaTime;
		}
		else if(verticalInputMomentum > threshold){
			verticalInputMomentum -= delay * Time.deltaTime;
			verticalInputMomentum = Mathf.Clamp(verticalInputMomentum, 0.0f, 1.0f);
		}
		else if(verticalInputMomentum < -threshold){
			verticalInputMomentum += delay * Time.deltaTime;
			verticalInputMomentum = Mathf.Clamp(verticalInputMomentum, -1.0f, 0.0f);
		}
		else{
			verticalInputMomentum = 0.0f;
		}
		
		verticalInputMomentum = Mathf.Clamp(verticalInputMomentum, -1.0f, 1.0f);
				
	}

	private void DetermineIfOnGround(){
		float threshold = 0.05f;
	
		// Grounded frames reset the double jump and pick Still or Walking from this frame's
		// movement.x.
		if (controller.isGrounded){
			canJumpDelay = threshold;
			
			canDoubleJump = false;
			hasDoubleJumped = false;
			
			if(movement.x == 0){
				state = State.Still;			
			}
			else{
				state = State.Walking;
			}
		}
		
		if(canJumpDelay >= 0.0f){
			canJump = true;
		}
		else{
			// Once the grace time has expired, a ground state becomes InAir, and DetermineIfInAir
			// then removes the normal jump.
			if((state == State.Still) || (state == State.Walking)){
				state = State.InAir;
			}			
		}		
		
		canJumpDelay -= Time.deltaTime;
	}
	
	private void DetermineIfWallSliding(){
		if(useWallJump){
			float threshold = 0.2f;
					
			
			// The window is reset on any wall contact, but a slide starts only from a non-ground
			// state, so touching a wall while walking does not start one.
			if(hitLeftWall || hitRightWall){
				canWallJumpDelay = threshold;

				canDoubleJump = false;
				hasDoubleJumped = false;
					
					
				if(hitLeftWall){
					if((state != State.Still) && (state != State.Walking)){
						state = State.LeftWallSlide;
					}				
				}
				else if(hitRightWall){
					if((state != State.Still) && (state != State.Walking)){
						state = State.RightWallSlide;
					}			
				}
			}
			
			// While the 0.2 s window is open, a slide swaps the normal jump for a wall jump; once
			// it closes, the slide falls back to InAir.
			if(canWallJumpDelay >= 0.0f){			
				if((state == State.LeftWallSlide) || (state == State.RightWallSlide)){
					canJump = false;
					canWallJump = true;				
				}
			}
			else{                           
				if((state == State.LeftWallSlide) || (state == State.RightWallSlide)){                             
					state = State.InAir;             
				}                                 
			}
			
			canWallJumpDelay -= Time.deltaTime;
			
		}		
	}
	
	
	
	
	private void DetermineIfInAir(){
		// A jump ends at its apex, the first frame vertical speed is no longer positive.
		if((state == State.Jumping) || (state == State.DoubleJumping)){	
			if((hasReachedJumpApex == false) && (verticalSpeed <= 0)){
				state = State.InAir;
				hasReachedJumpApex = true;			
			}
		}
		
		if((state == State.LeftWallJumping) || (state == State.RightWallJumping)){

			// Wall jumps also wait for wallJumpInputDamping to reach zero; if horizontal input is
			// positive then, full walk speed and momentum 1 are set at once.
			if((hasReachedJumpApex == false) && (verticalSpeed <= 0) && (wallJumpInputDamping <= 0.0f)){
				state = State.InAir;            
			
				if(horizontalInput > 0){
					movement.x = walkSpeed;			
					horizontalInputMomentum = 1.0f;				
				}
			
				hasReachedJumpApex = true;			
			}		
		}
		
		
		// Being airborne swaps the ground jump for the double jump; ApplyJump still checks
		// useDoubleJump and hasDoubleJumped.
		if(state == State.InAir){
			canJump = false;
			canDoubleJump = true;
		}
		
	}
	
	
	
	
	private void ApplyGravity () {
		if(useFlight == false){
			verticalSpeed += platformerGravity.y * Time.deltaTime;
			
			if(verticalSpeed < maxFallSpeed){
				verticalSpeed = maxFallSpeed;
			}
			
			if(controller.isGrounded && (verticalSpeed < -9)){  // -9 just enough for isGrounded to always work
				verticalSpeed = -9;			
			}					
		}
	}
	
	
	
	private void ApplyJump () {
		// Double jump is tested first, so after a ground jump sets canDoubleJump, the next press
		// in the air is a double jump. Takeoff speed is sqrt(2·h·g): with g = 35, heights 5, 2 and
		// 3 give about 18.7, 11.8 and 14.5.
		if(canDoubleJump && (hasDoubleJumped == false) && (useDoubleJump == true)){
			if(jumpInput){			
				verticalSpeed = Mathf.Sqrt(2 * doubleJumpHeight * -platformerGravity.y);
								
				
				hasDoubleJumped = true;
				hasReachedJumpApex = false;
				canJump = false;
				
				state = State.DoubleJumping;			
			}
		}
		else if(canJump == true){
			if(jumpInput){
				verticalSpeed = Mathf.Sqrt(2 * jumpHeight * -platformerGravity.y);
				
				if(useDoubleJump == true){
					canDoubleJump = true;
				}
								
				state = State.Jumping;
				
				hasReachedJumpApex = false;
				canJump = false;			
			}		
		}
		else if((canWallJump == true) && (useWallJump == true)){
			if(jumpInput){
				verticalSpeed = Mathf.Sqrt(2 * wallJumpHeight * -platformerGravity.y);

				if(useDoubleJump == true){
					canDoubleJump = true;
				}


				if(state == State.LeftWallSlide){
					state = State.LeftWallJumping;
				}
		
				if(state == State.RightWallSlide){
					state = State.RightWallJumping;
				}
		
				hasReachedJumpApex = false;
				canJump = false;
				canWallJump = false;
			}
		}	
		
	}
	
	private void ApplyAirMovement () {		
		if(useFlight){
			// Flight replaces gravity and jump speed with the smoothed vertical input times
			// flightSpeed.y.
			verticalSpeed = flightMovementSpeed;
		}	
	}	
	
	
	private void CheckCollisions () {
		// collisionFlags come from the previous frame's Move; a head hit stops upward motion and
		// ends the jump early.
		if((controller.collisionFlags & CollisionFlags.Above) > 0){
			if(verticalSpeed > 0){			
				verticalSpeed = 0.0f;
			}
			
			if((state == State.Jumping) || (state == State.DoubleJumping)){
				state = State.InAir;			
			}			
		}			
	}
	
	
	
	private void ApplyMovingPlatform () {
		if(activePlatform != null){
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			
			// Only grounded states are carried. For example, if the stored point moved from x 2.0
			// to 2.1, the body is moved 0.1 before its own move.
			if(moveDistance != Vector3.zero){
				if((state == State.Still) || (state == State.Walking)){
					controller.Move(moveDistance);
				}
			}
						
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} 
		else {
			lastPlatformVelocity = Vector3.zero;
		}
		
		// Cleared every frame, and contact during the coming Move sets it again, so the platform
		// is dropped on the first frame without contact.
		activePlatform = null;			
	}
	
	
	
	void MoveCharacter () {					
		// SetImmobile or IsInactive freezes both movement and turning; platform points below are
		// still recorded.
		if(isMobile && isActive){		
			
			// here is where we move the character okay!

			if(disableHoriz){
				movement.x = 0;
			}
			if(disableVert){
				movement.y = 0;
			}


			controller.Move(movement * Time.deltaTime);			
			
			LookForward();


		}
		
		// Recorded after the move so the next frame measures only the platform's own motion.
		if(activePlatform != null){
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		
			activeGlobalPlatformRotation = transform.rotation;
			activeLocalPlatformRotation = Quaternion.Inverse(activePlatform.rotation) * transform.rotation;
		}		
	}
	
	
	
	private void LookForward(){
		Vector3 lookDirection = movement;

		lookDirection.y = 0;
		// The small negative z makes the left and right targets not exactly opposite, so the Slerp
		// between them has a single shortest path.
		lookDirection.z = -0.05f;
		
		
		// override logic if behaviors force the hero to look left or right
		
		if((lookDirection.x < 0) || turnLeft){
			looking = Looking.Left;
			turnLeft = false;
		}
		else if((lookDirection.x > 0) || turnRight){
			looking = Looking.Right;
			turnRight = false;
		}
		
		if(looking == Looking.Left){
			lookDirection.x = -1;
		
			Quaternion newRotation = transform.rotation;
			newRotation.SetLookRotation(lookDirection);
			// Eases by Time.deltaTime × 10 per frame, about a sixth of the remaining angle at 60
			// fps.
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * rotationSmoothing);
		}
		else if(looking == Looking.Right){
			lookDirection.x = 1;
		
			Quaternion newRotation = transform.rotation;
			newRotation.SetLookRotation(lookDirection);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * rotationSmoothing);
		}
	
	}
	
	

	
	
	
	
	private void SendMessages () {
		// send looking direction messages
		
		if(looking != lastLooking){
			if(looking == Looking.Left){
				BroadcastMessage("LookLeft", SendMessageOptions.DontRequireReceiver);
			}
			else if(looking == Looking.Right){
				BroadcastMessage("LookRight", SendMessageOptions.DontRequireReceiver);
			}				
		}
	
		// send movement type messages
		
		if(state != lastState){
			// Wall slide and wall jump states broadcast nothing.
			if(state == State.Still){
				BroadcastMessage("IsStill", SendMessageOptions.DontRequireReceiver);
			}
			else if(state == State.Walking){
				BroadcastMessage("IsWalking", SendMessageOptions.DontRequireReceiver);
			}
			else if(state == State.Jumping){
				BroadcastMessage("IsJumping", SendMessageOptions.DontRequireReceiver);
			}
			else if(state == State.DoubleJumping){
				BroadcastMessage("IsDoubleJumping", SendMessageOptions.DontRequireReceiver);
			}
			else if(state == State.InAir){
				BroadcastMessage("IsInAir", SendMessageOptions.DontRequireReceiver);
			}		
		}
	}
		
	
	
	void OnControllerColliderHit(ControllerColliderHit hit) {	
		// Sideways hits beyond 0.1 in move direction count as walls and are rebroadcast to this
		// object and its children.
		if(hit.moveDirection.x > 0.1f){
			hitRightWall = true;
			gameObject.BroadcastMessage("HitRightWall", SendMessageOptions.DontRequireReceiver);
		}
		else if(hit.moveDirection.x < -0.1f){
			hitLeftWall = true;
			gameObject.BroadcastMessage("HitLeftWall", SendMessageOptions.DontRequireReceiver);
		}
		
		if (hit.gameObject.CompareTag ("Moving Platform")) {
			activePlatform = hit.collider.transform;
		}		
	}
	
	
	
	/// <summary>
	/// Returns 1.0 whatever the current facing.
	/// </summary>
	public float GetLookDirection(){
		return 1.0f;
	}

	
	
	/// <summary>
	/// Also turns off the controller's collision detection; SetMobile restores both.
	/// </summary>
	private void SetImmobile(){
		isMobile = false;
		controller.detectCollisions = false;
	}
	
	
	
	private void SetMobile(){
		isMobile = true;
		controller.detectCollisions = true;
	}
	
	
	
	private void SetFlightSpeed(Vector3 theFlightSpeed){
		flightSpeed = theFlightSpeed;
	}
		
	
	
	
	private void FlightBegin(){
		useFlight = true;		 
	}
	
	
	
	private void FlightEnd(){
		useFlight = false;		
	}
	
	
	
	
	public void DisableHoriz(){
		disableHoriz = true;
	}
	
	
	
	public void EnableHoriz(){
		disableHoriz = false;
	}

	
	
	public void DisableVert(){
		disableVert = true;
		// Zeroes vertical speed once when disabling; gravity keeps adding to it while movement.y
		// is held at 0.
		KillVerticalSpeed();	
	}
	
	
	
	public void EnableVert(){
		disableVert = false;
	}
	


	private void KillVerticalSpeed(){
		verticalSpeed = 0.0f;	
	}



	private void TurnLeft(){
		turnLeft = true;
	}
	
	
	

	private void TurnRight(){
		turnRight = true;
	}

	

	/// <summary>
	/// Blocks MoveCharacter like SetImmobile but leaves collision detection on.
	/// </summary>
	private void IsInactive(){
		isActive = false;	
	}


	private void IsActive(){
		isActive = true;
	}

		
}
