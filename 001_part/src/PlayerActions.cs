/*
 * Drives the player's level start, camera messages and death. Start finds the input, screen and
 * level directors by object name. After a "Level Can Start" message, the first horizontal or jump
 * input starts the level. Each frame it then broadcasts camera shifts that lead toward where the
 * player faces. On death it reports the x distance from the spawn point, detaches and starts the
 * death animation, announces the death and destroys itself. It also pushes dynamic rigidbodies it
 * runs into.
 */
using UnityEngine;
using System;

public class PlayerActions : MonoBehaviour {
	
	//====================
	// Action Logic
	
	public enum HeldObject { None, Pet };
	private float grabDelay = 0;
	private HeldObject heldObject = HeldObject.None;
	private Platformer2D.Looking looking;
	
	//====================
	// Level Director Communication
	
	private bool levelCanStart = false;
	private bool levelHasStarted = false;
	
	//====================
	// Crazy Mode
	
	private bool crazyModeIsOn = false;
	
	//====================
	// Camera
	
	public float pushPower = 2.0f;
	
	/// <summary>
	/// How far the camera leads the player along each axis, sent with the shift messages; Start
	/// swaps in larger values on iPad screens.
	/// </summary>
	private float walkingXOffset = 2.9f;
	private float walkingYOffset = 1.75f;
	
	//====================
	// Starting Point
	
	private Vector3 startingPoint;
	
	//====================
    // Member Variables
    
	private bool isFirstFrame = true;
	/// <summary>
	/// World and level stay at -1 unless the level director marks this as an individual level.
	/// </summary>
	private int world = -1;
	private int level = -1;
	
	//====================
    // Component Cache Variables
	
	InputDirector inputDirector;
	ScreenResolution screenResolution;
	LevelDirector levelDirector;
	
	//====================
    // References To Attached GameObjects
	
	//Variables
	public GameObject deathAnimation;
	
	//====================
    // Monobehaviour Functions
	
	void Start() {
		//====================
		// Cache Component Variables
		
		inputDirector = GameObject.Find("Input Director").GetComponent<InputDirector>();
		screenResolution = GameObject.Find("Screen Resolution").GetComponent<ScreenResolution>();
		levelDirector = GameObject.Find("Level Director").GetComponent<LevelDirector>();
		
		if(levelDirector.isIndividualLevel) {
			world = levelDirector.world;
			level = levelDirector.level;
		}
		
		if(screenResolution.IsIpad()) {
			walkingXOffset = 3.25f;
			walkingYOffset = 2.5f;
		}
		
		// Recorded in Start so Kill can measure how far the player travelled along x.
		startingPoint = transform.position;

		//====================
		// Send Initial Messages

		Messenger<GameObject>.Broadcast("Change Camera Target", gameObject);
	}
	
	/// <summary>
	/// Paired with OnDisable so the listener is registered only while the component is enabled.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener("Level Can Start", LevelCanStart);
	}	
	
	void OnDisable() {
		Messenger.RemoveListener("Level Can Start", LevelCanStart);
	}
	
	void LevelCanStart() {
		levelCanStart = true;
	}
	
	void Update() {
		if(isFirstFrame) {
			FirstFrame();
		}
		
		CheckForLevelStart();
		
		GetInput();
		DetermineActions();
		
		//====================
		// Send Messages
		
		SendMessages();
		
		//====================
		// Update timers
		
		grabDelay -= Time.deltaTime;
	}
	
	//====================
	// Update Functions
	
	void FirstFrame() { }
	
	void CheckForLevelStart() {
		if(levelCanStart == true) {
			if(levelHasStarted == false) {
				// Any nonzero horizontal axis or held jump starts the level; levelHasStarted keeps
				// the broadcast to a single time.
				if(inputDirector.GetAxisRaw("Horizontal") != 0 || inputDirector.GetButton("Jump")) {
					levelHasStarted = true;
					Messenger.Broadcast("Level Has Started");
				}
			}
		}
	}
	
	void GetInput() { }
	
	void DetermineActions() { }
	
	void LookLeft() {
		looking = Platformer2D.Looking.Left;
	}
	
	void LookRight() {
		looking = Platformer2D.Looking.Right;
	}
	
	void SendMessages() {
		if(levelHasStarted == true) {
			// An x shift is sent only while input points the same way the player looks, past a 0.1
			// dead zone; looking Left with axis -1 sends -2.9, or -3.25 on iPad.
			if(looking == Platformer2D.Looking.Left) {
				if(inputDirector.GetAxisRaw("Horizontal") < -0.1f) {
					Messenger<float, float, int>.Broadcast("Camera Shift X", -walkingXOffset, 16, 1);
				}
			}
			else if(looking == Platformer2D.Looking.Right) {
				if(inputDirector.GetAxisRaw("Horizontal") > 0.1f) {
					Messenger<float, float, int>.Broadcast("Camera Shift X", walkingXOffset, 16, 1);
				}
			}
		}
		
		// The y shift is broadcast every frame, even before the level has started.
		Messenger<float, float, int>.Broadcast("Camera Shift Y", walkingYOffset, 10, 1);
	}
	
	//====================
	// Accessor Functions
	
	void Kill() {
		// The cast truncates toward zero: 7.8 units right gives 7, and 2.5 units left gives -2.
		int distanceFromStartingPoint = (int)(transform.position.x - startingPoint.x);
		
		Messenger<int>.Broadcast("Player Distance", distanceFromStartingPoint);
		
		deathAnimation.SendMessage("StartAnimation");
		// Unparenting keeps the death animation from being destroyed along with this object below.
		deathAnimation.transform.parent = null;
		
		Messenger.Broadcast("Player Killed");
		
		Destroy(gameObject);
	}

	void CrazyModeIsOn() {
		crazyModeIsOn = true;
	}
	
	void CrazyModeIsOff() {
		crazyModeIsOn = false;
	}

	void OnControllerColliderHit(ControllerColliderHit hit) {
		Rigidbody body = hit.collider.attachedRigidbody;
		
		// Colliders without a rigidbody and kinematic bodies are left alone.
		if (body == null || body.isKinematic) {
			return;
		}
		
		var pushDirection = new Vector3(hit.moveDirection.x, hit.moveDirection.y, hit.moveDirection.z);

		// Velocity is replaced, not added to: a move direction of (1,0,0) with pushPower 2 sets it
		// to (2,0,0).
		body.velocity = pushDirection * pushPower;
	}
}
