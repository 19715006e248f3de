/*
 * Moves the camera after each frame so that the target plus an offset sits at the viewport centre,
 * smoothing x and y with SmoothDamp and easing z back to its starting depth. Shift zones send
 * per-axis requests through Messenger during Update. Each handler accepts only a priority higher
 * than any already seen this frame, stores an eased offset or fixed position, and raises a flag.
 * LateUpdate consumes those flags, clears them and zeroes the priorities, so a request lasts one
 * frame and must be resent to persist. While paused, the camera and all of this state stay frozen.
 */
using UnityEngine;

public class Camera2DPlatformer : MonoBehaviour {
	
	public Transform target;
	public float ipadZ = 10;
	/// <summary>
	/// Per-axis SmoothDamp velocities, carried between frames by reference; only x and y are used.
	/// </summary>
	public Vector3 velocity = Vector3.one;
	public Vector3 editorOffset = new Vector3(5, 4, 0);
	public Vector3 editorDampTime;
	public Vector3 ipadEditorOffset = new Vector3(5, 6, 0);
	
	private Vector3 offset;
	private Vector3 offOffset = new Vector3(0, 2, 0);
	private Vector3 dampTime;
	
	
	private Vector3 position;
	private float normalZPosition;
	
	private float zShiftSpeed = 2;
	
	/// <summary>
	/// Highest priority accepted per axis this frame; reset to 0 in LateUpdate, so a request needs
	/// a priority above 0 to take effect.
	/// </summary>
	private int currentXPriority;
	private int currentYPriority;
	private int currentZPriority;
	
	/// <summary>
	/// Camera position and offset at the end of the last unpaused frame; the shift handlers ease
	/// from these rather than from values already changed this frame.
	/// </summary>
	private Vector3 lastPosition;
	private Vector3 lastOffset;
	private Vector3 shiftedPosition;
	private Vector3 shiftedOffset;
	private bool isXShifting;
	private bool isYShifting;
	private bool isZShifting;
	private bool useConstantX;
	private bool useConstantY;
	private bool useOffset = true;
	
	private ScreenResolution screenResolution;
	
	private bool isPaused;
	
	private void OnEnable() {
		Messenger<Vector3>.AddListener("Camera Shift", CameraShift);
		Messenger<GameObject>.AddListener("Change Camera Target", ChangeCameraTarget);
		Messenger<float, float, int>.AddListener("Camera Shift X", xShift);
		Messenger<float, float, int>.AddListener("Camera Shift Y", yShift);
		Messenger<float, float, int>.AddListener("Camera Shift Z", zShift);
		Messenger<float, float, int>.AddListener("Camera Constant X", XConstant);
		Messenger<float, float, int>.AddListener("Camera Constant Y", YConstant);
		Messenger.AddListener("Pause", Pause);
		Messenger.AddListener("Unpause", Unpause);
		Messenger<Vector3>.AddListener("Camera Set Instant", CameraSetInstant);
	}
	
	private void OnDisable() {
		Messenger<Vector3>.RemoveListener("Camera Shift", CameraShift);
		Messenger<GameObject>.RemoveListener("Change Camera Target", ChangeCameraTarget);
		Messenger<float, float, int>.RemoveListener("Camera Shift X", xShift);
		Messenger<float, float, int>.RemoveListener("Camera Shift Y", yShift);
		Messenger<float, float, int>.RemoveListener("Camera Shift Z", zShift);
		Messenger<float, float, int>.RemoveListener("Camera Constant X", XConstant);
		Messenger<float, float, int>.RemoveListener("Camera Constant Y", YConstant);
		Messenger.RemoveListener("Pause", Pause);
		Messenger.RemoveListener("Unpause", Unpause);
		Messenger<Vector3>.RemoveListener("Camera Set Instant", CameraSetInstant);
	}
	
	private void Pause() {
		isPaused = true;	
	}
	
	private void Unpause() {
		isPaused = false;	
	}
	
	private void ChangeCameraTarget(GameObject theTarget) {
		target = theTarget.transform;
	}
	
	private void SetTarget(GameObject theTarget) {
		target = theTarget.transform;
	}
	
	private void CameraSetInstant(Vector3 thePosition) {
		Vector3 setPosition = thePosition;
		setPosition.z = transform.position.z;
		transform.position = setPosition;
	}
	
	
	// Use this for initialization
	private void Start () 
	{
		// Needs an object named "Screen Resolution" with a ScreenResolution component; on iPad the
		// depth and offset are replaced before being copied into the working values below.
		screenResolution = GameObject.Find("Screen Resolution").GetComponent<ScreenResolution>();
		if(screenResolution.IsIpad()) {
			Vector3 pos = transform.position;
			pos.z = ipadZ;
			transform.position = pos;
			editorOffset = ipadEditorOffset;
		}
		
		offset = editorOffset;
		dampTime = editorDampTime;
		// The starting depth becomes the rest depth that z eases back to whenever no z request
		// arrives.
		normalZPosition = transform.position.z;
	}
	
	// Update is called once per frame
	private void LateUpdate () 
	{
		if(!isPaused) {
			if(target) {
				MoveTowardsTarget();
				}
	
			// Priorities and baselines are reset after the move, so next frame's requests compete
			// afresh and ease from where the camera ended up.
			currentXPriority = 0;
			currentYPriority = 0;
			currentZPriority = 0;
			
			lastPosition = transform.position;
			lastOffset = offset;
		}
	}
	
	private void MoveTowardsTarget() {
		Vector3 newPosition = Vector3.zero;
		
		if(isXShifting) {
			offset.x = shiftedOffset.x;
		}
		if(isYShifting) {
			offset.y = shiftedOffset.y;
		}
		
		Vector3 theOffset;
		if(useOffset) {
			theOffset = offset;
		} else {
			theOffset = offOffset;
		}
		
		// Gap between the target plus offset and the world point at the viewport centre; adding it
		// to the camera position gives the destination. Example: view centred at x 0, target at x
		// 10, offset x 5 gives destination x 15.
		Vector3 cameraTarget = target.position + theOffset - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		Vector3 destination = transform.position + cameraTarget;
		
		// A constant axis holds the requested position and recomputes offset from the view before
		// this frame's move, so follow resumes from the current view without a jump once requests
		// stop.
		if(useConstantX) {
			newPosition.x = shiftedPosition.x;
			Vector3 cameraProjection = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
			offset.x = cameraProjection.x - target.transform.position.x;
		} else {
			newPosition.x = Mathf.SmoothDamp(transform.position.x, destination.x, ref velocity.x, dampTime.x);
		}
		if(useConstantY) {
			newPosition.y = shiftedPosition.y;
			Vector3 cameraProjection = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
			offset.y = cameraProjection.y - target.transform.position.y;
		} else {
			newPosition.y = Mathf.SmoothDamp(transform.position.y, destination.y, ref velocity.y, dampTime.y);
		}
		
		newPosition.z = transform.position.z;
		
		// Without a z request the depth moves back toward normalZPosition at zShiftSpeed units per
		// second; at 2 per second a depth 1 unit away is reached in half a second.
		if(isZShifting) {
			newPosition.z = shiftedPosition.z;
		} else {
			newPosition.z = Mathf.MoveTowards(transform.position.z, normalZPosition, zShiftSpeed * Time.deltaTime);
		}
		
		transform.position = newPosition;
		isXShifting = false;
		isYShifting = false;
		isZShifting = false;
		useConstantX = false;
		useConstantY = false;
	}
	
	#region Shift Stuff
	private void CameraShift(Vector3 theShiftAmount) {
		ShiftCamera(theShiftAmount);
	}
	
	private void ShiftCamera(Vector3 theShiftAmount) {
		
	}
	
	/// <summary>
	/// Only a strictly higher priority wins, so an equal one sent later is ignored. The offset
	/// moves from last frame's value toward the target by speed times deltaTime: offset 5, target
	/// 8, speed 10, deltaTime 0.02 gives 5.2. It also cancels a lower constant-X request.
	/// </summary>
	private void xShift(float theShiftTarget, float theShiftSpeed, int thePriority) {
		if(thePriority > currentXPriority) {
			currentXPriority = thePriority;
			shiftedOffset.x = lastOffset.x;
			shiftedOffset.x = Mathf.MoveTowards(lastOffset.x, theShiftTarget, theShiftSpeed * Time.deltaTime);
			useConstantX = false;
			isXShifting = true;
		}
	}
	
	private void yShift(float theShiftTarget, float theShiftSpeed, int thePriority) {
		if(thePriority > currentYPriority) {
			currentYPriority = thePriority;
			shiftedOffset.y = lastOffset.y;
			shiftedOffset.y = Mathf.MoveTowards(lastOffset.y, theShiftTarget, theShiftSpeed * Time.deltaTime);
			useConstantY = false;
			isYShifting = true;
		}
	}
	
	/// <summary>
	/// Same rule as xShift, but it stores a camera depth rather than an offset.
	/// </summary>
	private void zShift(float theShiftTarget, float theShiftSpeed, int thePriority) {
		if(thePriority > currentZPriority) {
			currentZPriority = thePriority;
			shiftedPosition.z = lastPosition.z;
			shiftedPosition.z = Mathf.MoveTowards(lastPosition.z, theShiftTarget, theShiftSpeed * Time.deltaTime);
			isZShifting = true;
		}
	}
	
	/// <summary>
	/// Shares currentXPriority with xShift, so the higher-priority of the two requests decides the
	/// x axis this frame.
	/// </summary>
	private void XConstant(float theShiftTarget, float theShiftSpeed, int thePriority) {
		if(thePriority > currentXPriority) {
			currentXPriority = thePriority;
			shiftedPosition.x = lastPosition.x;
			shiftedPosition.x = Mathf.MoveTowards(lastPosition.x, theShiftTarget, theShiftSpeed * Time.deltaTime);
			useConstantX = true;
		}
	}
	
	private void YConstant(float theShiftTarget, float theShiftSpeed, int thePriority) {
		if(thePriority > currentYPriority) {
			currentYPriority = thePriority;
			shiftedPosition.y = lastPosition.y;
			shiftedPosition.y = Mathf.MoveTowards(lastPosition.y, theShiftTarget, theShiftSpeed * Time.deltaTime);
			useConstantY = true;
		}
	}
	#endregion
}
