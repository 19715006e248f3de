/*
 * While an object tagged "Player" is inside this trigger, broadcasts the enabled camera shift and
 * constant requests every frame with this zone's priority, since the camera honours each request
 * for one frame only. On iPad, Start swaps in the iPad targets, and "Reset Fade Finished" marks
 * the player as outside.
 */
using UnityEngine;

public class CameraShiftZone : MonoBehaviour {
	
	public bool useX;
	public float xShiftSpeed = 10;
	public float xTarget;
	public float ipadXTarget;
	public bool useY;
	public float yShiftSpeed = 10;
	public float yTarget;
	public float ipadYTarget;
	public bool useZ;
	public float zTarget = -20f;
	public float ipadZTarget = -20f;
	public float zShiftSpeed = 20;
	public bool useXConstant;
	public bool useYConstant;
	public float xConstantSpeed = 10;
	public float yConstantSpeed = 10;
	public Transform constantTarget;
	/// <summary>
	/// Competes per axis with other zones; a request takes effect only if its priority is strictly
	/// higher than earlier ones that frame.
	/// </summary>
	public int priority = 100;
	
	private bool targetIsInside;
	
	private ScreenResolution screenResolution;
	
	private void Start() {
		screenResolution = GameObject.Find("Screen Resolution").GetComponent<ScreenResolution>();
		if(screenResolution.IsIpad()) {
			xTarget = ipadXTarget;
			yTarget = ipadYTarget;
			zTarget = ipadZTarget;
		}
	}
	
	private void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
	}
	
	private void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}
	
	private void Reset() {
		targetIsInside = false;	
	}
	
	private void Update() {
		if(targetIsInside) {
			if(useX) {
			Messenger<float, float, int>.Broadcast("Camera Shift X", xTarget, xShiftSpeed, priority);
			}
			if(useY) {
				Messenger<float, float, int>.Broadcast("Camera Shift Y", yTarget, yShiftSpeed, priority);
			}
			if(useZ) {
				Messenger<float, float, int>.Broadcast("Camera Shift Z", zTarget, zShiftSpeed, priority);
			}
			if(useXConstant) {
				// constantTarget must be assigned when either constant flag is set; its current
				// position is the goal.
				Messenger<float, float, int>.Broadcast("Camera Constant X", constantTarget.position.x, xConstantSpeed, priority);
			}
			if(useYConstant) {
				Messenger<float, float, int>.Broadcast("Camera Constant Y", constantTarget.position.y, yConstantSpeed, priority);
			}
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("Player")) {
			targetIsInside = true;	
		}
	}
	
	private void OnTriggerExit(Collider other) {
		if(other.gameObject.CompareTag("Player")) {
			targetIsInside = false;
		}
	}
}
