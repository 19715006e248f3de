/*
 * Base class for menu buttons. Touch input, when useTouchInput is on, is raycast each frame from
 * the UI camera, and mouse input comes from Unity's OnMouse callbacks. Both lead to press and
 * release paths that can enlarge the box collider while pressed and that call Selected. The base
 * Selected sends "ButtonSelected" with the button's index to a director object and shows the
 * selected graphic. A "Disable Menu Buttons" or "Enable Menu Buttons" broadcast switches every
 * enabled button at once.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
	
	public GameObject selectedObject;
	public GameObject highlightedObject;
		
	public bool selectOnTouchUp = false;
	public bool selectOnTouchDown = true;
	public bool increaseColliderSizeOnTouchDown = false;
	public float touchDownSizeMultiplier = 1.2f;
	
	private GameObject director;
	/// <summary>
	/// Stays -1 until SetIndex is called; the base Selected ignores buttons with a negative index.
	/// </summary>
	public int index = -1;
	
	private int directorID;
	
	public bool buttonIsEnabled = true;
	
	//button state
	public bool buttonState;
	public bool lastButtonState;	

	public bool useTouchInput = false;
	
	protected BoxCollider boxCollider;
	protected Vector3 boxColliderDefaultSize;
	private bool waitingForTouchUp = false;
	
	private Camera uiCamera;
	
	
	protected virtual void Start () {
		// Subclasses override CustomStart and call the base to keep this setup.
		CustomStart();
	}
	
	protected virtual void CustomStart() {
		GameObject theObject = GameObject.Find("UI Camera");
		if(theObject) {
			uiCamera = theObject.GetComponent<Camera>();
		} else {
			uiCamera = Camera.main;
		}
		
		boxCollider = gameObject.GetComponent<BoxCollider>();
		// The size stored here is what each release restores after an enlarged press; the button
		// needs a BoxCollider.
		boxColliderDefaultSize = boxCollider.size;		
		HighlightOff();
		SelectOff();
	}
    void Update() {
		if(useTouchInput) {
			GetTouchInput();
		}
	}
	
	void GetTouchInput() {
		for(int i = 0; i < Input.touchCount; i ++) {
			Ray ray = uiCamera.ScreenPointToRay(Input.touches[i].position);
	        RaycastHit hit;
			
	        if (Physics.Raycast(ray, out hit, 10000))
	        {
	        	// Matching is by index, not by object, so a hit on any button with the same index
	        	// counts as a hit on this one.
	        	if(hit.transform.gameObject.GetComponent<MenuButton>()) {
					MenuButton theButton = hit.transform.gameObject.GetComponent<MenuButton>();
					int theIndex = theButton.GetIndex();
					if(theIndex == index) {
						// Canceled touches fall through every branch and do nothing.
						if(Input.GetTouch(i).phase == TouchPhase.Began) {
							TouchDown();
						} else if(Input.GetTouch(i).phase == TouchPhase.Ended) {
							TouchUp();
						} else if(Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary) {
							TouchStay();
						}
					}
				}
			}
			// A touch that ends off the button puts its collider back too.
			if(increaseColliderSizeOnTouchDown && Input.GetTouch(i).phase == TouchPhase.Ended) {
				boxCollider.size = boxColliderDefaultSize;
			}
		}
	}
	
	protected virtual void OnEnable() {
		Messenger.AddListener("Disable Menu Buttons", DisableButton);
		Messenger.AddListener("Enable Menu Buttons", EnableButton);
	}
	
	protected virtual void OnDisable() {
		Messenger.RemoveListener("Disable Menu Buttons", DisableButton);
		Messenger.RemoveListener("Enable Menu Buttons", EnableButton);
	}
	
	private void DisableButton() {
		buttonIsEnabled = false;
	}
	
	private void EnableButton() {
		buttonIsEnabled = true;
	}
	
	public virtual void TouchDown() {
		if(buttonIsEnabled) {

			if(increaseColliderSizeOnTouchDown) {
				Vector3 newSize = boxCollider.size;
				// Scales the current size, so (1,1,1) becomes (1.2,1.2,1.2) with the default
				// multiplier; a second press before release would give 1.44.
				newSize *= touchDownSizeMultiplier;
				boxCollider.size = newSize;
			}
			
			if(selectOnTouchDown) {
				Selected();
			}
		}
	}
	
	public virtual void TouchStay() {
	}
	
	public virtual void TouchUp() {
		if(buttonIsEnabled) {
			if(selectOnTouchUp) {
				Selected();
			}
			
			if(increaseColliderSizeOnTouchDown) {
				boxCollider.size = boxColliderDefaultSize;
			}
		}
	}
	
	/// <summary>
	/// The mouse handlers don't test buttonIsEnabled themselves; only the base Selected does.
	/// </summary>
	protected virtual void TouchDownMouse(int theXPosition, int theYPosition) {
		
		if(increaseColliderSizeOnTouchDown) {
			Vector3 newSize = boxCollider.size;
			newSize *= touchDownSizeMultiplier;
			boxCollider.size = newSize;
		}
		
		if(selectOnTouchDown) {
			Selected();
		}
	}
	
	
	protected virtual void TouchStayMouse(int theXPosition, int theYPosition) {
		
	}
	
	protected virtual void TouchUpMouse(int theXPosition, int theYPosition) {
		if(selectOnTouchUp) {
			// SendMessage runs synchronously, so TouchUpRaycastHit sees this flag set only if the
			// object under the cursor is this button; releasing over another button selects
			// nothing.
			waitingForTouchUp = true;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	        RaycastHit hit;
	        if (Physics.Raycast(ray, out hit, 10000))
	        {
	            hit.transform.gameObject.SendMessage("TouchUpRaycastHit", SendMessageOptions.DontRequireReceiver);
	        }
			waitingForTouchUp = false;
		}
		
		if(increaseColliderSizeOnTouchDown) {
			boxCollider.size = boxColliderDefaultSize;
		}
	}
	

	protected virtual void TouchUpRaycastHit() {
		if(waitingForTouchUp) {
			Selected();	
		}
	}
		
	protected virtual void Selected() {
		// Needs a director from SetDirector, an index from SetIndex and the button enabled.
		if(director && index >= 0 && buttonIsEnabled) {
			director.SendMessage("ButtonSelected", index, SendMessageOptions.DontRequireReceiver);
			SelectOn();
		}
	}
	
	//selected index of the button
	public int GetIndex() {
		return index;
	}
	
	public virtual void SetIndex(int theIndex) {
		index = theIndex;
	}
	
	public virtual void SetDirector(GameObject theDirector) {
		director = theDirector;
	}
	
	public int GetDirectorID() {
		return directorID;
	}
	
	/// <summary>
	/// directorID is only stored and returned here.
	/// </summary>
	public virtual void SetDirectorID(int theDirectorID) {
		directorID = theDirectorID;
	}
	
	void OnMouseDown() {
		int theXPosition = (int)Input.mousePosition.x;
		int theYPosition = (int)Input.mousePosition.y;


		TouchDownMouse(theXPosition, theYPosition);
		}
		
	void OnMouseUp() {
		int theXPosition = (int)Input.mousePosition.x;
		int theYPosition = (int)Input.mousePosition.y;
		TouchUpMouse(theXPosition, theYPosition);
	}
	
	void OnMouseStay() {
		int theXPosition = (int)Input.mousePosition.x;
		int theYPosition = (int)Input.mousePosition.y;
		TouchStayMouse(theXPosition, theYPosition);
	}
	
	public void HighlightOn() {
		if(highlightedObject) {
			highlightedObject.active = true;
		}
	}
	
	public void HighlightOff() {
		if(highlightedObject) {
			highlightedObject.active = false;
		}
	}
	
	public void SelectOn() {
		if(selectedObject) {
			selectedObject.active = true;
		}
	}
	
	public void SelectOff() {
		if(selectedObject) {
			selectedObject.active = false;
		}
	}
	
}
