/*
 * Pages horizontally between the menus array. On the first frame each menu is placed spacing apart
 * under this object; dragging moves this object, and on release an iTween snaps it to the nearest
 * page or one page over. A row of indicator objects shows which page is current. As director of
 * each menu, it receives MenuDirectLeft and MenuDirectRight from a grid edge with a row number,
 * sets the neighbouring grid's highlightIndex to the near end of that row, and pages there.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuSlideController : MenuControlObject 
{
	/// <summary>
	/// Distance between menus in x, and the unit GetClosestMenu rounds by.
	/// </summary>
	public float spacing = 480;

	public GameObject[] menus;
	public GameObject sliderIndicatorPrefab;
	
	private int currentMenu = 0;
	private List<GameObject> indicators = new List<GameObject>();
	
	private Touch activeTouch;
	
	/// <summary>
	/// Pointer x as a fraction of screen width; it stays at the touch-down point until the drag
	/// threshold is passed and is updated on each move after that.
	/// </summary>
	private float lastX = 0;
	
	/// <summary>
	/// Set once a drag passes minimumXMovement; until then the menus do not move.
	/// </summary>
	private bool minimumXReached = false;
	
	private bool firstFrame = true;
	
	/// <summary>
	/// Measured in scaled units (a fraction of screen width × 25), so 0.5 is 2% of the screen
	/// width.
	/// </summary>
	private float minimumXMovement = 0.5f;
	/// <summary>
	/// World units a drag must go past the current page's position to turn one page.
	/// </summary>
	private float minimumMoveDistance = 3.0f;
	
	// Use this for initialization
	void Start () 
	{
		// create the indicators
		CreateIndicators();
		
		// update the indicators
		UpdateIndicators();
		
		// tell all the menus who is boss
		foreach(GameObject menu in menus)
		{
			// Makes this object the director that each grid reports its edge moves to.
			menu.SendMessage("SetDirector", gameObject);
		}
	}
	
	void CreateIndicators()
	{
		float indicatorXOffset = 1.0f;
		
		for(int indicatorCounter = 0; indicatorCounter < menus.Length; ++indicatorCounter)
		{
			// create it
			GameObject thisIndicator = Instantiate(sliderIndicatorPrefab) as GameObject;
			
			float indicatorYOffset = -5;
			
			// position it
			Vector3 indicatorPosition = Vector3.zero;
			indicatorPosition.y = indicatorYOffset;
			// Spaces the indicators 1 unit apart, centred on x 0 at y -5; e.g. 3 menus give x -1,
			// 0 and 1.
			indicatorPosition.x = indicatorCounter * indicatorXOffset;
			indicatorPosition.x -= indicatorXOffset * (menus.Length - 1) * 0.5f;
			
			// set it up
			thisIndicator.transform.position = indicatorPosition;
			
			// add to the list
			indicators.Add(thisIndicator);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(firstFrame)
		{
			// Menus are positioned and parented on the first Update, not in Start.
			Initialize();
			firstFrame = false;
		}
		
        if(CanUseMouse())
        {
		    GetMouseInput();
        }
        else
        {
            GetTouchInput();
        }
	}
	
	// gets called on the first frame
	void Initialize()
	{
		// Places menu i at world x i × spacing before parenting, e.g. 0, 480 and 960.
		for(int menuCounter = 0; menuCounter < menus.Length; ++menuCounter)
		{
			// position
			menus[menuCounter].transform.position = new Vector3(menuCounter * spacing, 0, 0);
			
			// parent
			menus[menuCounter].transform.parent = transform;
		}
	}
	
	void MoveToMenu(int theMenu)
	{
		// Indices past the end are ignored; GetSwipedMenu and the MenuDirect callers keep the
		// value at 0 or above.
		if(theMenu < menus.Length)
		{
			currentMenu = theMenu;
			
			Vector3 movementPosition = menus[theMenu].transform.localPosition;
			// Moving this object to minus the page's local x brings that page to where page 0 sat:
			// with spacing 480, page 2 at local 960 sends this object to x -960.
			movementPosition.x = -(movementPosition.x);
			
			iTween.MoveTo(gameObject, 
				iTween.Hash("position", movementPosition,
				"speed", 50,
				"easetype", "easeOutQuad"));
			
			UpdateIndicators();
		}
	}
	
	void UpdateIndicators()
	{
		for(int indicatorCounter = 0; indicatorCounter < menus.Length; ++indicatorCounter)
		{
			if(currentMenu == indicatorCounter)
			{
				indicators[indicatorCounter].SendMessage("TurnOn");
			}
			else
			{
				indicators[indicatorCounter].SendMessage("TurnOff");
			}
		}
	}
	
	void TouchDown(int theXPosition, int theYPosition)
	{
		// stop tweening
		iTween.Stop(gameObject);
		
		// Stopping the tween first lets a new drag take over in the middle of a snap.
		lastX = XPositionToScreenPercentage(theXPosition);
	}
	
	void TouchMove(int theXPosition, int theYPosition)
	{
		// e.g. on a screen 1000 wide, touching down at 500 sets lastX to 0.5; moving to 530 gives
		// (0.53 - 0.5) × 25 = 0.75, passing the 0.5 threshold without updating lastX, so the next
		// move to 540 shifts x by 1.0 and sets lastX to 0.54.
		float speedMultiplier = 25;
		
		// convert to 0 - 1
		float changeInX = (XPositionToScreenPercentage(theXPosition) - lastX);
		
		// speed multiplier
		changeInX *= speedMultiplier;
		
		// we've crossed the threshold
		if(minimumXReached)
		{
			Vector3 thisPosition = transform.position;
			thisPosition.x += changeInX;
			transform.position = thisPosition;
			
			lastX = XPositionToScreenPercentage(theXPosition);
		}
		else
		{
			if(changeInX > minimumXMovement || changeInX < -minimumXMovement)
			{
				// disable the menu buttons
				Messenger.Broadcast("Disable Menu Buttons");
				
				// The Disable broadcast goes out once per drag, when the threshold is first
				// passed.
				minimumXReached = true;
			}
		}
	}
	
	void TouchUp(int theXPosition, int theYPosition)
	{
		minimumXReached = false;
		
		// Snaps to the chosen page, then broadcasts "Enable Menu Buttons" on every release,
		// whether or not the drag passed the threshold.
		MoveToMenu(GetSwipedMenu());
		
		// enable them
		Messenger.Broadcast("Enable Menu Buttons");
	}
	
	float XPositionToScreenPercentage(float theXPosition)
	{
		return theXPosition / Screen.width;
	}
	
	float YPositionToScreenPercentage(float theYPosition)
	{
		return theYPosition / Screen.height;
	}
	
	int GetClosestMenu()
	{
		// Rounds -x / spacing to the nearest page: with spacing 480, x -700 gives (700 + 240) /
		// 480 = 1.96, truncated to 1, while x -730 gives 2.02, so 2; the result is then clamped to
		// valid indices.
		int closestMenuIndex = (int)((-transform.position.x + spacing - (spacing * 0.5f)) / spacing);
		
		if(closestMenuIndex < 0)
		{
			closestMenuIndex = 0;
		}
		
		if(closestMenuIndex > menus.Length - 1)
		{
			closestMenuIndex = menus.Length - 1;
		}
		
		return closestMenuIndex;
	}
	
	int GetSwipedMenu()
	{
		int closestMenuIndex = GetClosestMenu();
		
		// if it's still the current display, do some stuff
		if(closestMenuIndex == currentMenu)
		{
			// If the drag did not reach another page's half-way point, passing minimumMoveDistance
			// still turns one page: with current page 1 and spacing 480, x -470 gives -x 470 <
			// 477, so page 0.
			float currentPos = currentMenu * spacing;
			
			// determine where we want to go
			if(-transform.position.x < currentPos - minimumMoveDistance)
			{
				closestMenuIndex -= 1;
				Debug.Log("left");
			}
			else if(-transform.position.x > currentPos + minimumMoveDistance)
			{
				closestMenuIndex += 1;
				Debug.Log("right");
			}
		}
		
		// shore up
		if(closestMenuIndex < 0)
		{
			closestMenuIndex = 0;
		}
		
		if(closestMenuIndex > menus.Length - 1)
		{
			closestMenuIndex = menus.Length - 1;
		}
		
		return closestMenuIndex;
	}
	
	bool CanUseMouse()
	{
        // Returns true, which makes Update take the mouse path.
        return true;
	}
	
	void GetMouseInput()
	{
		// Left button down, up and held map to TouchDown, TouchUp and TouchMove; the down and up
		// frames do not also move.
		int xPosition = (int)Input.mousePosition.x;
		int yPosition = (int)Input.mousePosition.y;
		
		if(Input.GetMouseButtonDown(0))
		{
			TouchDown(xPosition, yPosition);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			TouchUp(xPosition, yPosition);
		}
		else if(Input.GetMouseButton(0))
		{
			TouchMove(xPosition, yPosition);
		}
	}
	
	void GetTouchInput()
	{
		// if the touch count is greater than 0
		if(Input.touchCount > 0)
		{
			// Only the first touch is used; Canceled ends it like Ended, and Stationary sends
			// nothing.
			int xPosition = (int)Input.GetTouch(0).position.x;
			int yPosition = (int)Input.GetTouch(0).position.y;
			
			// get it
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				TouchDown(xPosition, yPosition);
			}
			// let it go
			else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				TouchUp(xPosition, yPosition);
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				TouchMove(xPosition, yPosition);
			}
		}
	}
	
	/// <summary>
	/// theRow is 1-based, from MenuGrid.GetRowNumber; the next grid starts on the first button of
	/// that row, e.g. row 2 with 5 columns is index 5. Nothing happens on the last page.
	/// </summary>
	public override void MenuDirectRight(int theRow)
	{
		int newMenu = currentMenu + 1;
		
		if(newMenu < menus.Length)
		{
			MenuGrid menuGrid = menus[newMenu].GetComponent<MenuGrid>();
			
			if(menuGrid)
			{
				menuGrid.highlightIndex = menuGrid.GetHighlightIndexFromRowLeft(theRow);
			}
			
			MoveToMenu(newMenu);
		}
	}
	
	/// <summary>
	/// Mirror of MenuDirectRight: the previous grid lands on the last button of the row, e.g. row 2
	/// with 5 columns is index 9.
	/// </summary>
	public override void MenuDirectLeft(int theRow)
	{
		int newMenu = currentMenu - 1;
		
		if(newMenu >= 0)
		{
			MenuGrid menuGrid = menus[newMenu].GetComponent<MenuGrid>();
			
			if(menuGrid)
			{
				menuGrid.highlightIndex = menuGrid.GetHighlightIndexFromRowRight(theRow);
			}
			
			MoveToMenu(newMenu);
		}
	}
	
	/// <summary>
	/// Restarts the current page's grid at button 0.
	/// </summary>
	public override void Highlight()
	{
		MenuGrid menuGrid = menus[currentMenu].GetComponent<MenuGrid>();
		
		if(menuGrid)
		{
			menuGrid.highlightIndex = 0;
			
			menuGrid.Highlight();
		}
	}
}
