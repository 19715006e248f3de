/*
 * Applies a timed movement and jump boost to the Platformer2D on the same object. Start stores the
 * platformer's current values. A TonicTriggered message then overwrites them with the
 * inspector-set crazy-mode values and starts a countdown. Update runs the countdown each frame,
 * and once it drops below zero the stored values are written back. Each switch broadcasts
 * CrazyModeIsOn or CrazyModeIsOff to this object and its children so other scripts can track the
 * state.
 */
using UnityEngine;
using System;

public class PlayerPowerups : MonoBehaviour {
	
	//====================
	// Classes
	
	[Serializable]
	public class CrazyModeSettings {
		/// <summary>
		/// Replacement values copied over the matching Platformer2D fields while the mode is on.
		/// </summary>
		public float walkSpeed;
		public float groundInputAttack;
		public float groundInputDelay;
		public float inAirInputAttack;
		public float inAirInputDelay;
		public float jumpHeight;
		public float doubleJumpHeight;
		
		/// <summary>
		/// Duration is the boost length in seconds; timer holds the seconds left and is reset to
		/// duration on each trigger.
		/// </summary>
		public float duration;
		public float timer;
		
		public bool isOn;
	}
	
	//====================
    // References To Inspector Set Variables
    
	public CrazyModeSettings crazyModeSettings;
	
	//====================
    // Custom Variables
	
	private float defaultWalkSpeed;
	/// <summary>
	/// Captured once in Start, so changes made to the platformer later are overwritten when the
	/// mode ends.
	/// </summary>
	private float defaultGroundInputAttack;
	private float defaultGroundInputDelay;
	private float defaultInAirInputAttack;
	private float defaultInAirInputDelay;
	private float defaultJumpHeight;
	private float defaultDoubleJumpHeight;
	
	//====================
    // Component Cache Variables
	
	Platformer2D platformerScript;
	
	//====================
    // Monobehaviour Functions
	
	void Start() {
		platformerScript = gameObject.GetComponent<Platformer2D>();
		
		defaultWalkSpeed = platformerScript.walkSpeed;
		defaultGroundInputAttack = platformerScript.groundInputAttack;
		defaultGroundInputDelay = platformerScript.groundInputDelay;
		defaultInAirInputAttack = platformerScript.inAirInputAttack;
		defaultInAirInputDelay = platformerScript.inAirInputDelay;
		defaultJumpHeight = platformerScript.jumpHeight;
		defaultDoubleJumpHeight = platformerScript.doubleJumpHeight;
	}
	
	void Update() {
		UpdateTimers();
	}

	//====================
    // Update Functions
	
	void UpdateTimers() {
		if(crazyModeSettings.isOn) {
			crazyModeSettings.timer -= Time.deltaTime;
			
			// The test is strictly below zero, so with a duration of 5 the boost ends on the first
			// frame after more than 5 seconds have passed.
			if(crazyModeSettings.timer < 0) {
				TurnOffCrazyMode();
			}
		}
	}
	
	void RestoreDefaultValues() {
		platformerScript.walkSpeed = defaultWalkSpeed;
		platformerScript.groundInputAttack = defaultGroundInputAttack;
		platformerScript.groundInputDelay = defaultGroundInputDelay;
		platformerScript.inAirInputAttack = defaultInAirInputAttack;
		platformerScript.inAirInputDelay = defaultInAirInputDelay;
		platformerScript.jumpHeight = defaultJumpHeight;
		platformerScript.doubleJumpHeight = defaultDoubleJumpHeight;
	}
	
	//====================
	// Accessor Functions
	
	void TonicTriggered() {
		TurnOnCrazyMode();
	}
	
	void TurnOnCrazyMode() {
		// Triggering again while already on restarts the timer at full duration rather than
		// extending it.
		crazyModeSettings.timer = crazyModeSettings.duration;
		crazyModeSettings.isOn = true;
		
		platformerScript.walkSpeed = crazyModeSettings.walkSpeed;
		platformerScript.groundInputAttack = crazyModeSettings.groundInputAttack;
		platformerScript.groundInputDelay = crazyModeSettings.groundInputDelay;
		platformerScript.inAirInputAttack = crazyModeSettings.inAirInputAttack;
		platformerScript.inAirInputDelay = crazyModeSettings.inAirInputDelay;
		platformerScript.jumpHeight = crazyModeSettings.jumpHeight;
		platformerScript.doubleJumpHeight = crazyModeSettings.doubleJumpHeight;
		
		gameObject.BroadcastMessage("CrazyModeIsOn");
	}
	
	void TurnOffCrazyMode() {
		crazyModeSettings.isOn = false;
		RestoreDefaultValues();
		// Broadcast after the defaults are restored, so listeners see the platformer back at its
		// normal values.
		gameObject.BroadcastMessage("CrazyModeIsOff");
	}
}
