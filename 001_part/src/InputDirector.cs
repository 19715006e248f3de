/*
 * Turns on-screen touch buttons, Unity's input axes, an iCade-style external controller or the
 * accelerometer into smoothed, named axes and buttons that other scripts read through GetAxis,
 * GetAxisRaw, GetButton, GetButtonDown and GetButtonAxis. Each Update chooses one input source,
 * and that source ramps the per-entry output arrays toward their targets at the configured attack
 * and delay rates, scaled by Time.deltaTime; Update then turns Unity axis edges into menu
 * broadcasts. LateUpdate copies the touch flag into touchWasActiveLastFrame and then clears it, so
 * each Update must set touchIsActive again for a touch to count. Controller key states and pause
 * state arrive as Messenger events registered in OnEnable. The on-screen buttons are switched by
 * broadcasting TurnOnButton and TurnOffButton to their GameObjects.
 */
using System;
using UnityEngine;

public class InputDirector:MonoBehaviour {

	[Serializable]
	public class Axis {
		public string name = "Axis";
		/// <summary>
		/// Rate per second at which a held direction moves the output toward ±1. At the default 100
		/// and a frame of 0.016 s the step is 1.6, so the output clamps to full in one frame.
		/// </summary>
		public float attack = 100f;
		/// <summary>
		/// Rate per second at which the output returns to 0 once nothing is held.
		/// </summary>
		public float delay = 100f;
		public GameObject positive;
		public GameObject negative;
		/// <summary>
		/// When true, pressing the opposite direction first resets the output to 0 instead of
		/// ramping back through the old sign.
		/// </summary>
		public bool snap;
		/// <summary>
		/// Cached from the positive and negative GameObjects by InitializeAxes and used for touch
		/// hit tests.
		/// </summary>
		public Button positiveButtonScript ;
		public Button negativeButtonScript ;
	}

	[Serializable]
	public class ButtonAxis {
		public string name = "Button Axis";
		/// <summary>
		/// At 1000 per second the output clamps to 1 in a single frame at any normal frame rate.
		/// </summary>
		public float attack = 1000f;
		public float delay = 1000f;
		public GameObject button;
		/// <summary>
		/// Filled in by InitializeButtons from the button GameObject.
		/// </summary>
		public Button buttonScript;
	}
	
	public bool useUnityInputInEditor = false;
	/// <summary>
	/// When true, a touch or mouse press switches the buttons off and makes every getter return
	/// zero or false for the next frame.
	/// </summary>
	public bool turnOffButtonsWithTouch = false;
	public bool useAccelerometer = false;
	
	public ButtonAxis[] buttonAxes;
	public Axis[] axes;
	
	/// <summary>
	/// Smoothed button values between 0 and 1, indexed like buttonAxes.
	/// </summary>
	private float[] buttonOutput;
	/// <summary>
	/// Smoothed axis values between -1 and 1, indexed like axes. rawAxisOutput holds the unsmoothed
	/// value for the same index.
	/// </summary>
	private float[] axisOutput;
	private float[] rawAxisOutput;
	/// <summary>
	/// The previous frame's buttonOutput, copied at the start of each button poll. GetButtonDown
	/// uses it to spot the first nonzero frame.
	/// </summary>
	private float[] lastButtonOutput;
	
	/// <summary>
	/// The touch chosen by GetTouchInput this frame. It is read only while touchIsActive is true.
	/// </summary>
	private Touch activeTouch;
	/// <summary>
	/// Set during Update by whichever touch source sees contact. It is cleared in LateUpdate, so it
	/// means "touching this frame".
	/// </summary>
	private bool touchIsActive;
	private bool touchWasActiveLastFrame;
	private Vector2 touchPosition;
	private Vector2 touchBeganPosition;
	
	private bool isPaused = false;
	private Camera uiCamera;

	/// <summary>
	/// Held state of each external controller key, together with the axis name it drives and the
	/// sign it pushes. The two index fields per key are resolved once in iCadeInitialize and stay
	/// -1 when no entry has that name.
	/// </summary>
	public class iCadeButtons {
		public bool up;
		public string upAxis = "Vertical";
		public bool upIsPositive = true;
		public int upAxisIndex = -1;
		public int upButtonAxisIndex = -1;
		public bool down;
		public string downAxis = "Vertical";
		public bool downIsPositive = false;
		public int downAxisIndex = -1;
		public int downButtonAxisIndex = -1;
		public bool left;
		public string leftAxis = "Horizontal";
		public bool leftIsPositive = false;
		public int leftAxisIndex = -1;
		public int leftButtonAxisIndex = -1;
		public bool right;
		public string rightAxis = "Horizontal";
		public bool rightIsPositive = true;
		public int rightAxisIndex = -1;
		public int rightButtonAxisIndex = -1;
		public bool a;
		/// <summary>
		/// Keys a to h all default to "Jump", so any face key drives the same axis and button
		/// entry.
		/// </summary>
		public string aAxis = "Jump";
		public bool aIsPositive = true;
		public int aAxisIndex = -1;
		public int aButtonAxisIndex = -1;
		public bool b;
		public string bAxis = "Jump";
		public bool bIsPositive = true;
		public int bAxisIndex = -1;
		public int bButtonAxisIndex = -1;
		public bool c;
		public string cAxis = "Jump";
		public bool cIsPositive = true;
		public int cAxisIndex = -1;
		public int cButtonAxisIndex = -1;
		public bool d;
		public string dAxis = "Jump";
		public bool dIsPositive = true;
		public int dAxisIndex = -1;
		public int dButtonAxisIndex = -1;
		public bool e;
		public string eAxis = "Jump";
		public bool eIsPositive = true;
		public int eAxisIndex = -1;
		public int eButtonAxisIndex = -1;
		public bool f;
		public string fAxis = "Jump";
		public bool fIsPositive = true;
		public int fAxisIndex = -1;
		public int fButtonAxisIndex = -1;
		public bool g;
		public string gAxis = "Jump";
		public bool gIsPositive = true;
		public int gAxisIndex = -1;
		public int gButtonAxisIndex = -1;
		public bool h;
		public string hAxis = "Jump";
		public bool hIsPositive = true;
		public int hAxisIndex = -1;
		public int hButtonAxisIndex = -1;
	}
	
	/// <summary>
	/// Holds the key flags that the iCade event handlers write and GetiCadeInput reads each frame.
	/// </summary>
	iCadeButtons iCade = new iCadeButtons();
	private bool useExternalController = false;
	
	/// <summary>
	/// The previous frame's integer Horizontal and Vertical readings. GetMenuInput uses them so a
	/// held direction fires its menu event only once.
	/// </summary>
	private int lastHorizonalForMenu = 0;
	private int lastVerticalForMenu = 0;
		
	// Use this for initialization
	void Start () {
		// Requires a scene object named "UI Camera" with a Camera. All touch raycasts are cast
		// through it.
		uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		
		// The output arrays must exist before the first Update. These calls also require every
		// configured GameObject reference to be assigned.
		InitializeButtons();
		InitializeAxes();
		iCadeInitialize();

		// With accelerometer steering, the on-screen buttons start switched off.
		if(useAccelerometer) {
			TurnOffAllButtons();
		}
	}
	
	/// <summary>
	/// Each registration here has a matching removal in OnDisable, so a disabled director receives
	/// no events.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener("Pause", Pause);
		Messenger.AddListener("Unpause", Unpause);
		
		Messenger<bool>.AddListener("iCade Up", iCadeUp); 
		Messenger<bool>.AddListener("iCade Down", iCadeDown); 
		Messenger<bool>.AddListener("iCade Left", iCadeLeft); 
		Messenger<bool>.AddListener("iCade Right", iCadeRight); 
		Messenger<bool>.AddListener("iCade A", iCadeA); 
		Messenger<bool>.AddListener("iCade B", iCadeB); 
		Messenger<bool>.AddListener("iCade C", iCadeC); 
		Messenger<bool>.AddListener("iCade D", iCadeD); 
		Messenger<bool>.AddListener("iCade E", iCadeE); 
		Messenger<bool>.AddListener("iCade F", iCadeF); 
		Messenger<bool>.AddListener("iCade G", iCadeG); 
		Messenger<bool>.AddListener("iCade H", iCadeH); 
		
		Messenger.AddListener("iCade On", iCadeOn);
		Messenger.AddListener("iCade Off", iCadeOff);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("Pause", Pause);
		Messenger.RemoveListener("Unpause", Unpause);
		
		Messenger<bool>.RemoveListener("iCade Up", iCadeUp); 
		Messenger<bool>.RemoveListener("iCade Down", iCadeDown); 
		Messenger<bool>.RemoveListener("iCade Left", iCadeLeft); 
		Messenger<bool>.RemoveListener("iCade Right", iCadeRight); 
		Messenger<bool>.RemoveListener("iCade A", iCadeA); 
		Messenger<bool>.RemoveListener("iCade B", iCadeB); 
		Messenger<bool>.RemoveListener("iCade C", iCadeC); 
		Messenger<bool>.RemoveListener("iCade D", iCadeD); 
		Messenger<bool>.RemoveListener("iCade E", iCadeE); 
		Messenger<bool>.RemoveListener("iCade F", iCadeF); 
		Messenger<bool>.RemoveListener("iCade G", iCadeG); 
		Messenger<bool>.RemoveListener("iCade H", iCadeH); 
		
		Messenger.RemoveListener("iCade On", iCadeOn);
		Messenger.RemoveListener("iCade Off", iCadeOff);
	}
	
	/// <summary>
	/// Update keeps switching the buttons off every frame while paused, and LateUpdate skips
	/// turning them back on.
	/// </summary>
	void Pause() {
		TurnOffAllButtons();
		isPaused = true;
	}
	
	void Unpause() {
		// With an external controller the on-screen buttons stay hidden after unpausing.
		if(!useExternalController) {
			TurnOnAllButtons();
		}
		
		isPaused = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPaused) {
			TurnOffAllButtons();
		}
		
		// An external controller takes priority over every other source. Touch or mouse tracking
		// still runs alongside it, so screen taps still reach touchable objects.
		if(useExternalController){
			GetiCadeInput();
			
			if(UseUnityInput()) {
				GetMouseTouchInput();
			}
			else {
				GetTouchInput();
			}
		}
		else if(UseUnityInput()) {
			GetUnityInput();
			GetMouseTouchInput();
		}
		else if(useAccelerometer) {
			GetAccelerometerInput();
		}
		else {
			GetButtonInput();
			GetAxisInput();
			GetTouchInput();
		}
		
		// Menu navigation runs after the chosen source, whatever that source is.
		GetMenuInput();

	}
	
	void GetMenuInput() {
		// The cast to int truncates, so only a full ±1 reading counts. A partial analog value such
		// as 0.9 becomes 0 and fires nothing.
		int theHorizontal = (int)Input.GetAxisRaw("Horizontal");
		int theVertical = (int)Input.GetAxisRaw("Vertical");
		
		// Broadcast only on the frame the reading first reaches ±1. For example, a key held for
		// three frames gives 1, 1, 1 and fires once.
		if(theHorizontal == 1 && lastHorizonalForMenu != 1) {
			Messenger.Broadcast("Menu Right");
		}
		
		if(theHorizontal == -1 && lastHorizonalForMenu != -1) {
			Messenger.Broadcast("Menu Left");
		}
		
		if(theVertical == 1 && lastVerticalForMenu != 1) {
			Messenger.Broadcast("Menu Up");
		}
		
		if(theVertical == -1 && lastVerticalForMenu != -1) {
			Messenger.Broadcast("Menu Down");
		}
		
		if(Input.GetButtonDown("Select")) {
			Messenger.Broadcast("Menu Select");
		}
		
		if(Input.GetButtonDown("Pause")) {
			Messenger.Broadcast("Menu Pause");
		}
		
		lastHorizonalForMenu = theHorizontal;
		lastVerticalForMenu = theVertical;
	}
	
	void LateUpdate () {
		// Buttons come back on once no touch occurred this frame, unless the game is paused or
		// another source has them hidden.
		if(!touchIsActive && !isPaused && !useExternalController && !useAccelerometer) {
			TurnOnAllButtons();
		}

		// This order matters: the current flag is saved before it is cleared, which gives
		// TouchBegan and TouchEnded their one-frame edges. A script that reads the touch queries
		// before this Update runs in a frame sees touchIsActive still cleared.
		touchWasActiveLastFrame = touchIsActive;
		touchIsActive = false;
	}
	
	bool UseUnityInput() {
		return true;
	}
	
	void GetUnityInput() {
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			string theName = theAxis.name;
			float theAttack = theAxis.attack;
			float theDelay = theAxis.delay;
			bool theSnap = theAxis.snap;
			
			// Readings within ±0.1 count as released, so the smoothed axis decays toward 0.
			float theDeadZone = .1f;
			
			if(Input.GetAxisRaw(theName) > theDeadZone) {
				AxisActivated(i, theAttack, theSnap);
			}
			else if(Input.GetAxisRaw(theName) < -theDeadZone) {
				AxisActivated(i, -theAttack, theSnap);
			}
			else {
				AxisDeactivated(i, theDelay);
			}
			
			// The raw value is stored unfiltered, so GetAxisRaw can return small values inside the
			// dead zone while GetAxis is decaying.
			rawAxisOutput[i] = Input.GetAxisRaw(theName);
		}
		

		for(int i = 0; i < buttonAxes.Length; i++) {
			// Saved before this frame's update so GetButtonDown can compare.
			lastButtonOutput[i] = buttonOutput[i];
			
			ButtonAxis theButtonAxis = buttonAxes[i];
			string theName = theButtonAxis.name;
			float theAttack = theButtonAxis.attack;
			float theDelay = theButtonAxis.delay;
			
			float theDeadZone = .1f;
			
			// Button axes are read from the Unity axis of the same name. Only positive values
			// above 0.1 count as pressed.
			if(Input.GetAxisRaw(theName) > theDeadZone) {
				ButtonActivated(i, theAttack);
			}
			else {
				ButtonDeactivated(i, theDelay);
			}
		}		
	}
	
	void GetMouseTouchInput () {
		// Shifts one bit into a layer mask, so the raycast only hits that layer.
		LayerMask theTouchLayer = 1 << k.LAYER_TOUCHABLE;

		// The left mouse button counts as a touch on every frame it is held, not only on the
		// first.
		if(Input.GetMouseButton(0)) {
            RaycastHit theTouchedPhysical3DObject = new RaycastHit();
            Ray theRay = uiCamera.ScreenPointToRay(Input.mousePosition);
            
			if(Physics.Raycast(theRay, out theTouchedPhysical3DObject, Mathf.Infinity, theTouchLayer)) {
				// The target is told it was touched and given the world hit point. Objects without
				// a Touched method are ignored.
				theTouchedPhysical3DObject.transform.gameObject.SendMessage("Touched", theTouchedPhysical3DObject.point, SendMessageOptions.DontRequireReceiver);
			}
			
			touchIsActive = true;
			if(turnOffButtonsWithTouch) {
				TurnOffAllButtons();
			}
			
			SetTouchPositions(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}
	}

	void InitializeButtons() {
		buttonOutput = new float[buttonAxes.Length];
		lastButtonOutput = new float[buttonAxes.Length];
		
		foreach(ButtonAxis theButtonAxis in buttonAxes) {
			// Each button GameObject must carry a Button component, or later hit tests fail on a
			// missing script.
			theButtonAxis.buttonScript = theButtonAxis.button.GetComponent<Button>();
		}
	}
	
	void GetButtonInput() {
		for(int i = 0; i < buttonAxes.Length; i++) {
			lastButtonOutput[i] = buttonOutput[i];
			
			ButtonAxis theButtonAxis = buttonAxes[i];
			// Looks up the Button on the GameObject on every frame, while touch hit testing uses
			// the script cached at start.
			Button theButton = theButtonAxis.button.GetComponent<Button>();
			float theAttack = theButtonAxis.attack;
			float theDelay = theButtonAxis.delay;
			
			if(theButton.Pressed()) {
				ButtonActivated(i, theAttack);
			}
			else {
				ButtonDeactivated(i, theDelay);
			}
		}
	}

	/// <summary>
	/// Adds speed × deltaTime and clamps at 1. For example, attack 5 at 0.02 s adds 0.1 per frame,
	/// reaching 1 after ten held frames.
	/// </summary>
	void ButtonActivated(int outputIndex, float speed) {
		buttonOutput[outputIndex] += speed * Time.deltaTime;

		if(buttonOutput[outputIndex] > 1) {
			buttonOutput[outputIndex] = 1;
		}
	}

	/// <summary>
	/// Mirror of ButtonActivated that falls toward 0 at the delay rate and never goes below 0.
	/// </summary>
	void ButtonDeactivated(int outputIndex, float speed) {
		buttonOutput[outputIndex] -= speed * Time.deltaTime;

		if(buttonOutput[outputIndex] < 0) {
			buttonOutput[outputIndex] = 0;
		}
	}

	/// <summary>
	/// Searches linearly by name, and the first match wins. An unknown name logs a warning and
	/// returns 0 rather than throwing.
	/// </summary>
	public float GetButtonAxis(string theName) {
		// During the frame after a touch, touch-disabled buttons read as released.
		if(touchWasActiveLastFrame && turnOffButtonsWithTouch) {
			return 0;
		}
		
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];
			string axisName = theButtonAxis.name;
			
			if(axisName == theName) {
				return buttonOutput[i];
			}
		}
		
		Debug.Log(string.Format("Input Director Warning: no button for the name {0} was found", theName));
		return 0f;
	}
	
	public bool GetButton(string theName) {
		if(touchWasActiveLastFrame && turnOffButtonsWithTouch) {
			return false;
		}
		
		for(int aButtonIndex = 0; aButtonIndex < buttonAxes.Length; aButtonIndex++) {
			ButtonAxis theButtonAxis = buttonAxes[aButtonIndex];
			string theButtonName = theButtonAxis.name;
			
			if(theButtonName == theName) {
				// Counts as held once the smoothed value passes 0.05, so a slow attack delays the
				// press by a few frames.
				if(buttonOutput[aButtonIndex] > .05) {
					return true;
				}
				else {
					return false;
				}
			}
		}
		
		Debug.Log(string.Format("Input Director Warning: no button for the name {0} was found", theName));
		return false;
	}
	
	public bool GetButtonDown(string theName) {
		if(touchWasActiveLastFrame && turnOffButtonsWithTouch) {
			return false;
		}
		
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];
			string theButtonName = theButtonAxis.name;
			
			if(theButtonName == theName) {
				// True only on the frame the output leaves exactly 0. A button that has not fully
				// decayed to 0 does not fire again when it is pressed anew.
				if(buttonOutput[i] > 0 ) {
					if(lastButtonOutput[i] == 0) {
						return true;
					}
					else {
						return false;
					}
				}
				else {
					return false;
				}
			}
		}
		
		Debug.Log(string.Format("Input Director Warning: no button for the name {0} was found", theName));
		return false;
	}

	void InitializeAxes() {
		axisOutput = new float[axes.Length];
		rawAxisOutput = new float[axes.Length];
		
		foreach(Axis theAxis in axes) {
			// Both the positive and the negative object must carry a Button component.
			theAxis.positiveButtonScript = theAxis.positive.GetComponent<Button>();
			theAxis.negativeButtonScript = theAxis.negative.GetComponent<Button>();
		}
	}

	void GetAxisInput() {
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			Button thePositiveButton = theAxis.positive.GetComponent<Button>();
			Button theNegativeButton = theAxis.negative.GetComponent<Button>();
			float theAttack = theAxis.attack;
			float theDelay = theAxis.delay;
			bool theSnap = theAxis.snap;

			if(thePositiveButton.Pressed()) {
				AxisActivated(i, theAttack, theSnap);
				rawAxisOutput[i] = 1;
			}
			else if(theNegativeButton.Pressed()) {
				AxisActivated(i, -theAttack, theSnap);
				rawAxisOutput[i] = -1;
			}
			else {
				AxisDeactivated(i, theDelay);
				rawAxisOutput[i] = 0;
			}
		}
	}

	/// <summary>
	/// A positive speed pushes toward 1 and a negative speed toward -1. For example, with snap at
	/// 0.6 and speed -5 over 0.02 s, the value resets to 0 and becomes -0.1. Without snap it would
	/// become 0.5.
	/// </summary>
	void AxisActivated(int outputIndex, float speed, bool snap) {
		if(speed > 0) {
			if(snap && axisOutput[outputIndex] < 0) {
				axisOutput[outputIndex] = 0;
			}
			
			axisOutput[outputIndex] += speed * Time.deltaTime;

			if(axisOutput[outputIndex] > 1) {
				axisOutput[outputIndex] = 1;
			}
		}
		else if(speed < 0) {
			if(snap && axisOutput[outputIndex] > 0) {
				axisOutput[outputIndex] = 0;
			}

			axisOutput[outputIndex] += speed * Time.deltaTime;

			if(axisOutput[outputIndex] < -1) {
				axisOutput[outputIndex] = -1;
			}
		}
	}

	/// <summary>
	/// Moves the value toward 0 by speed × deltaTime and clamps at 0 so it never overshoots. For
	/// example, 0.6 with delay 5 at 0.02 s becomes 0.5, and -0.3 becomes -0.2.
	/// </summary>
	void AxisDeactivated(int outputIndex, float speed) {
		float theThreshold = .05f;
		
		// Values at or below 0.05, including small positive ones, take the second branch. There,
		// adding the step goes above 0 and the clamp sets them straight to 0. For example, 0.03
		// becomes 0.13 and is then clamped to 0.
		if(axisOutput[outputIndex] > theThreshold) {
			axisOutput[outputIndex] += -speed * Time.deltaTime;

			if(axisOutput[outputIndex] < 0) {
				axisOutput[outputIndex] = 0;
			}
		}
		else if(axisOutput[outputIndex] < theThreshold) {
			axisOutput[outputIndex] += speed * Time.deltaTime;

			if(axisOutput[outputIndex] > 0) {
				axisOutput[outputIndex] = 0;
			}
		}
		else {
			// Reached only when the value equals the threshold exactly.
			axisOutput[outputIndex] = 0;
		}
	}
	
	/// <summary>
	/// Returns the smoothed value, which is between -1 and 1 except in the accelerometer path,
	/// which writes directly. An unknown name logs a warning and returns 0.
	/// </summary>
	public float GetAxis(string theName) {
		if(touchWasActiveLastFrame && turnOffButtonsWithTouch) {
			return 0;
		}
		
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			string axisName = theAxis.name;
			
			if(axisName == theName) {
				return axisOutput[i];
			}
		}
		
		Debug.Log(string.Format("Input Director Warning: no axis for the name {0} was found", theName));
		return 0f;
	}
	
	/// <summary>
	/// Returns the unsmoothed value: ±1 or 0 from buttons and the controller, or Unity's own
	/// reading from GetUnityInput.
	/// </summary>
	public float GetAxisRaw(string theName) {
		if(touchWasActiveLastFrame && turnOffButtonsWithTouch) {
			return 0;
		}
		
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			string axisName = theAxis.name;
			
			if(axisName == theName) {
				return rawAxisOutput[i];
			}
		}
		
		Debug.Log(string.Format("Input Director Warning: no axis for the name {0} was found", theName));
		return 0f;
	}

	void GetTouchInput() {
		//Iphone touch inputs
		LayerMask theTouchLayer = 1 << k.LAYER_TOUCHABLE;
		
		// Tracks at most one touch: the first touch that is down or moving and does not start on a
		// button. Touches that start on buttons are left to the buttons.
		for(int i = 0; i < Input.touchCount; i++) {
			Touch theTouch = Input.touches[i];
			
			if(Input.GetTouch(i).phase.Equals(TouchPhase.Began) || Input.GetTouch(i).phase.Equals(TouchPhase.Stationary) || Input.GetTouch(i).phase.Equals(TouchPhase.Moved)) {
				if(!TouchPointHasHitAnyButton(theTouch.position)) {
				    activeTouch = theTouch;
				    touchIsActive = true;
				    SetTouchPositions(theTouch.position);
				    break;
				}
			}
		}

		// touchIsActive may also be true here because the mouse path set it earlier in the same
		// Update.
		if(touchIsActive) {			
            RaycastHit theTouchedPhysical3DObject = new RaycastHit();
            Ray theRay = uiCamera.ScreenPointToRay(activeTouch.position);
            
			if(Physics.Raycast(theRay, out theTouchedPhysical3DObject, Mathf.Infinity, theTouchLayer)) {
				theTouchedPhysical3DObject.transform.gameObject.SendMessage("Touched", theTouchedPhysical3DObject.point, SendMessageOptions.DontRequireReceiver);
			}

			if(turnOffButtonsWithTouch) {
				TurnOffAllButtons();
			}

		}
	}
	
	/// <summary>
	/// Once a touch has been active in the previous frame, no hit test is done, so a drag that
	/// slides onto a button keeps tracking.
	/// </summary>
	public bool TouchPointHasHitAnyButton(Vector2 theTouchPoint) {
		if(touchWasActiveLastFrame) {
			return false;
		}
		
		bool theTouchBeganInsideButton = false;
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];
			
			if(theButtonAxis.buttonScript.HitTest(theTouchPoint)) {
				theTouchBeganInsideButton = true;
				break;
			}
		}
		
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			
			// For each axis entry the positive button is tested before the negative. The first hit
			// ends the search.
			if(theAxis.positiveButtonScript.HitTest(theTouchPoint)) {
				theTouchBeganInsideButton = true;
				break;
			}
			
			if(theAxis.negativeButtonScript.HitTest(theTouchPoint)) {
				theTouchBeganInsideButton = true;
				break;
			}
		}
		
		return theTouchBeganInsideButton;
	}

	void SetTouchPositions(Vector2 thePosition) {
		
		touchPosition = thePosition;
		// The start point is recorded only on the first frame of a touch. During a drag it stays
		// fixed while touchPosition follows.
		if(!touchWasActiveLastFrame) {
			touchBeganPosition = thePosition;
		} 
	}

	void TurnOffAllButtons() {
		//Turn off all buttons
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];
			GameObject theButton = theButtonAxis.button;
			// BroadcastMessage reaches the GameObject and all its children. Any of them without a
			// TurnOffButton receiver raises a Unity error.
			theButton.BroadcastMessage("TurnOffButton");
		}
		
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			GameObject thePositiveButton = theAxis.positive;
			GameObject theNegativeButton = theAxis.negative;
			thePositiveButton.BroadcastMessage("TurnOffButton");
			theNegativeButton.BroadcastMessage("TurnOffButton");
		}
	}

	void TurnOnAllButtons() {
		//Turn on all buttons
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];
			GameObject theButton = theButtonAxis.button;
			theButton.BroadcastMessage("TurnOnButton");
		}
	
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			GameObject thePositiveButton = theAxis.positive;
			GameObject theNegativeButton = theAxis.negative;
			thePositiveButton.BroadcastMessage("TurnOnButton");
			theNegativeButton.BroadcastMessage("TurnOnButton");
		}
	}

	/// <summary>
	/// True only on the first frame of contact, because touchWasActiveLastFrame holds the previous
	/// frame's flag.
	/// </summary>
	public bool TouchBegan() {
		if(touchIsActive && !touchWasActiveLastFrame) {
			return true;
		}
		else {
			return false;
		}
	}

	public bool TouchStay() {
		if(touchIsActive) {
			return true;
		}
		else { 
			return false;
		}
	}

	/// <summary>
	/// True on the first frame without contact after a touch.
	/// </summary>
	public bool TouchEnded() {
		if(!touchIsActive && touchWasActiveLastFrame) {
			return true;
		}
		else {
			return false;
		}
	}

	public Vector2 GetTouchPosition() {
		return touchPosition;
	}
	
	public Vector2 GetTouchBeganPosition() {
		return touchBeganPosition;
	}

	/// <summary>
	/// Straight-line distance in screen pixels. For example, from (0,0) to (3,4) gives 5.
	/// </summary>
	public float GetTouchDistanceFromBeginning() {
		float theDistance = (touchPosition.x - touchBeganPosition.x) * (touchPosition.x - touchBeganPosition.x);
		theDistance += (touchPosition.y - touchBeganPosition.y) * (touchPosition.y - touchBeganPosition.y);
		theDistance = Mathf.Sqrt(theDistance);
		return theDistance;
	}

	/// <summary>
	/// Returns a unit vector from the start point to the current point. For example, a delta of
	/// (3,4) gives (0.6,0.8).
	/// </summary>
	public Vector2 GetTouchDirection() {
		Vector2 theTouchDirection = touchPosition - touchBeganPosition;
		if(theTouchDirection.x != 0) {
			float theRadians = Mathf.Atan2(theTouchDirection.y, theTouchDirection.x);
			theTouchDirection.x = Mathf.Cos(theRadians);
			theTouchDirection.y = Mathf.Sin(theRadians);
		}
		else if(touchPosition.y > touchBeganPosition.y) {
			theTouchDirection.x = 0;
			theTouchDirection.y = 1;
		}
		else {
			theTouchDirection.x = 0;
			theTouchDirection.y = -1;
		}
		
		return theTouchDirection;
	}

	/// <summary>
	/// Angle in degrees from 0 up to 360, measured counter-clockwise from the positive x direction.
	/// </summary>
	public float GetTouchDegrees() {
		Vector2 theTouchDirection = touchPosition - touchBeganPosition;
		float theDegrees;

		if(theTouchDirection.x != 0) {
			float theRadians = Mathf.Atan2(theTouchDirection.y, theTouchDirection.x);
			theDegrees = theRadians * Mathf.Rad2Deg;
		}
		else if(touchPosition.y > touchBeganPosition.y) {
			theDegrees = 90;
		}
		else {
			// Straight down, and also zero movement, give 270.
			theDegrees = 270;
		}
		
		// Atan2 gives -180 to 180, so negative angles are wrapped. For example, a delta of (-1,-1)
		// gives -135, which becomes 225.
		if(theDegrees < 0) {
			theDegrees += 360;
		}
		
		return theDegrees;
	}

	void iCadeInitialize () {
		//Convert string axis names into their corresponding indexes to be used in GetiCadeInput,
		//so the names don't have to be compared every frame
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];

			// Each name check is independent. If several axes share a name, the last matching
			// index is kept.
			if(theAxis.name == iCade.upAxis) {
				iCade.upAxisIndex = i;
			}
			
			if(theAxis.name == iCade.downAxis) {
				iCade.downAxisIndex = i;
			}
			
			if(theAxis.name == iCade.leftAxis) {
				iCade.leftAxisIndex = i;
			}
			
			if(theAxis.name == iCade.rightAxis) {
				iCade.rightAxisIndex = i;
			}
			
			if(theAxis.name == iCade.aAxis) {
				iCade.aAxisIndex = i;
			}
			
			if(theAxis.name == iCade.bAxis) {
				iCade.bAxisIndex = i;
			}
			
			if(theAxis.name == iCade.cAxis) {
				iCade.cAxisIndex = i;
			}
			
			if(theAxis.name == iCade.dAxis) {
				iCade.dAxisIndex = i;
			}
			
			if(theAxis.name == iCade.eAxis) {
				iCade.eAxisIndex = i;
			}
			
			if(theAxis.name == iCade.fAxis) {
				iCade.fAxisIndex = i;
			}
			
			if(theAxis.name == iCade.gAxis) {
				iCade.gAxisIndex = i;
			}
			
			if(theAxis.name == iCade.hAxis) {
				iCade.hAxisIndex = i;
			}
		}

		
		// The same key names are resolved against the button entries. A key can therefore drive an
		// axis and a button at once.
		for(int i = 0; i < buttonAxes.Length; i++) {
			ButtonAxis theButtonAxis = buttonAxes[i];

			if(theButtonAxis.name == iCade.upAxis) {
				iCade.upButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.downAxis) {
				iCade.downButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.leftAxis) {
				iCade.leftButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.rightAxis) {
				iCade.rightButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.aAxis) {
				iCade.aButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.bAxis) {
				iCade.bButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.cAxis) {
				iCade.cButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.dAxis) {
				iCade.dButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.eAxis) {
				iCade.eButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.fAxis) {
				iCade.fButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.gAxis) {
				iCade.gButtonAxisIndex = i;
			}
			
			if(theButtonAxis.name == iCade.hAxis) {
				iCade.hButtonAxisIndex = i;
			}
		}
	}
	
	void GetiCadeInput() {
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			float theAttack = theAxis.attack;
			float theDelay = theAxis.delay;
			bool theSnap = theAxis.snap;
			
			bool isActivatedByiCade = false;
			
			// Each held key mapped to this axis calls AxisActivated in turn, and all of them apply
			// in the same frame. For example, with up and down both held on "Vertical", up adds a
			// positive step, down then adds a negative one, and the raw value ends at -1.
			if(iCade.upAxisIndex == i && iCade.up) {
				if(iCade.upIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.downAxisIndex == i && iCade.down) {
				if(iCade.downIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.leftAxisIndex == i && iCade.left) {
				if(iCade.leftIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.rightAxisIndex == i && iCade.right) {
				if(iCade.rightIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.aAxisIndex == i && iCade.a) {
				if(iCade.aIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.bAxisIndex == i && iCade.b) {
				if(iCade.bIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.cAxisIndex == i && iCade.c) {
				if(iCade.cIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.dAxisIndex == i && iCade.d) {
				if(iCade.dIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.eAxisIndex == i && iCade.e) {
				if(iCade.eIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.fAxisIndex == i && iCade.f) {
				if(iCade.fIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.gAxisIndex == i && iCade.g) {
				if(iCade.gIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			if(iCade.hAxisIndex == i && iCade.h) {
				if(iCade.hIsPositive) {
					AxisActivated(i, theAttack, theSnap);
					rawAxisOutput[i] = 1;
				}
				else {
					AxisActivated(i, -theAttack, theSnap);
					rawAxisOutput[i] = -1;
				}
				
				isActivatedByiCade = true;
			}
			
			// Only when no mapped key is held does the axis decay, and its raw value reads 0.
			if(!isActivatedByiCade) {
				AxisDeactivated(i, theDelay);
				rawAxisOutput[i] = 0;
			}
		}
		
		for(int i = 0; i < buttonAxes.Length; i++) {
			lastButtonOutput[i] = buttonOutput[i];
			
			ButtonAxis theButtonAxis = buttonAxes[i];
			float theAttack = theButtonAxis.attack;
			float theDelay = theButtonAxis.delay;
			bool isActivatedByiCade = false;
			
			// Several held keys mapped to one button each add a step. With the defaults, holding a
			// and b ramps "Jump" twice as fast.
			if(iCade.upButtonAxisIndex == i && iCade.up) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.downButtonAxisIndex == i && iCade.down) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.leftButtonAxisIndex == i && iCade.left) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.rightButtonAxisIndex == i && iCade.right) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.aButtonAxisIndex == i && iCade.a) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.bButtonAxisIndex == i && iCade.b) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.cButtonAxisIndex == i && iCade.c) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.dButtonAxisIndex == i && iCade.d) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.eButtonAxisIndex == i && iCade.e) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.fButtonAxisIndex == i && iCade.f) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.gButtonAxisIndex == i && iCade.g) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			if(iCade.hButtonAxisIndex == i && iCade.h) {
				ButtonActivated(i, theAttack);
				isActivatedByiCade = true;
			}
			
			// With no mapped key held the button decays at its delay rate.
			if(!isActivatedByiCade) {
				ButtonDeactivated(i, theDelay);
			}
		}
	}
	
	/// <summary>
	/// Stores the held state for GetiCadeInput. A menu event is broadcast only when the key is
	/// pressed, not when it is released.
	/// </summary>
	void iCadeUp(bool theState) {
		iCade.up = theState;
	
		if(theState) {
			Messenger.Broadcast("Menu Up");
		}
	}

	void iCadeDown(bool theState) {
		iCade.down = theState;
	
		if(theState) {
			Messenger.Broadcast("Menu Down");
		}
	}

	void iCadeLeft(bool theState) {
		iCade.left = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Left");
		}
	}

	void iCadeRight(bool theState) {
		iCade.right = theState;
	
		if(theState) {
			Messenger.Broadcast("Menu Right");
		}
	}

	/// <summary>
	/// Keys a to h all broadcast Menu Select when pressed.
	/// </summary>
	void iCadeA(bool theState) {
		iCade.a = theState;
	
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}		

	void iCadeB(bool theState) {
		iCade.b = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}
	
	void iCadeC(bool theState) {
		iCade.c = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}
	
	void iCadeD(bool theState) {
		iCade.d = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}

	void iCadeE(bool theState) {
		iCade.e = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}
	
	void iCadeF(bool theState) {
		iCade.f = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}
	
	void iCadeG(bool theState) {
		iCade.g = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}
	
	void iCadeH(bool theState) {
		iCade.h = theState;
		
		if(theState) {
			Messenger.Broadcast("Menu Select");
		}
	}

	/// <summary>
	/// Switching the controller on hides the on-screen buttons, and Update routes input through
	/// GetiCadeInput from then on.
	/// </summary>
	void iCadeOn() {
		useExternalController = true;
		TurnOffAllButtons();
	}
	
	void iCadeOff() {
		useExternalController = false;
		TurnOnAllButtons();
	}
	
	void GetAccelerometerInput() {
		float theXAcceleration = Input.acceleration.x;
		// A tilt of 0.35 on the x axis counts as full deflection. For example, 0.2 maps to about
		// 0.571.
		float theMaximum = .35f;
		
		if(theXAcceleration > 0) {
			if(theXAcceleration > theMaximum) {
				theXAcceleration = theMaximum;
			}
			
			theXAcceleration = theXAcceleration / theMaximum;
		}
		else if(theXAcceleration < 0) {
			if(theXAcceleration < -theMaximum) {
				theXAcceleration = -theMaximum;
			}
			
			// A negative tilt is clamped and scaled by the same factor while keeping its sign. For
			// example, -0.5 clamps to -0.35 and gives -1.
			theXAcceleration = (theXAcceleration / -theMaximum) * -1;
		}
		
		Debug.Log(theXAcceleration);
		
		for(int i = 0; i < axes.Length; i++) {
			Axis theAxis = axes[i];
			
			// Writes straight into the smoothed output of every axis named "Horizontal", skipping
			// attack and delay and leaving the raw value unchanged.
			if(theAxis.name == "Horizontal") {
				axisOutput[i] = theXAcceleration;
			}
		}
	}
}
