/*
 * Lays out numberOfButtons copies of buttonPrefab as a row-major grid under this object and tells
 * each button its index, its director (this grid) and id. It then wires each button's up, down,
 * left and right neighbours, or marks that edge to be reported back here. When a button reports an
 * edge move, the MenuDirect methods either hand the highlight to a neighbouring menu object or
 * highlight the same button again. Left and right moves also send the 1-based row to the director,
 * so the next menu can land on the matching row. In this class, Start runs CustomStart, which
 * builds the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class MenuGrid : MenuControlObject 
{
	/// <summary>
	/// Passed to each button through SetDirectorID and compared with GetDirectorID in
	/// GetTouchInput, so touches only reach buttons made by this grid.
	/// </summary>
	public int id = -1;

	public int numberOfButtons = 25;

	public int rows = 5;
	public int columns = 5;

	public float width = 100;
	public float height = 100;

	public GameObject buttonPrefab;

	public float xOffset = 0;
	public float yOffset = 0;

	/// <summary>
	/// Index of the button that Highlight sends to; MenuSlideController sets it from a row number
	/// before paging to this grid.
	/// </summary>
	public int highlightIndex = 0;
	/// <summary>
	/// When true, button 0 is broadcast as the navigator's target while the neighbours are wired.
	/// </summary>
	public bool initialHighlight = false;

	/// <summary>
	/// Buttons in creation order, so a button's list index equals its grid index and its neighbours
	/// sit at ±1 and ±columns.
	/// </summary>
	protected List<GameObject> buttons = new List<GameObject>();
	/// <summary>
	/// Set through SetDirector, which MenuSlideController sends from its Start; it receives
	/// MenuDirectLeft and MenuDirectRight with a row number.
	/// </summary>
	protected GameObject director;

	// Use this for initialization
	void Start () 
    {
        CustomStart();
	}

    /// <summary>
    /// Virtual so a subclass can change what runs at Start; the base version only builds the grid.
    /// </summary>
    protected virtual void CustomStart()
    {
        CreateGrid();
    }
	
	// Update is called once per frame
	protected virtual void Update () {
	}

	/// <summary>
	/// Raycasts each touch and forwards its phase to the hit MenuButton as TouchDown, TouchUp or
	/// TouchStay, but only when that button's director ID matches id; Canceled touches send
	/// nothing.
	/// </summary>
	void GetTouchInput()
	{
		for(int touchCounter = 0; touchCounter < Input.touchCount; ++touchCounter)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.touches[touchCounter].position);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 10000.0f))
			{
				if(hit.transform.gameObject.GetComponent<MenuButton>())
				{
					MenuButton theMenuButtonClass = hit.transform.gameObject.GetComponent<MenuButton>();
					if(theMenuButtonClass.GetDirectorID() == id)
					{
						// began
						if(Input.GetTouch(touchCounter).phase.Equals(TouchPhase.Began))
						{
							hit.transform.gameObject.SendMessage("TouchDown", SendMessageOptions.DontRequireReceiver);
						}
						else if(Input.GetTouch(touchCounter).phase.Equals(TouchPhase.Ended))
						{
							hit.transform.gameObject.SendMessage("TouchUp", SendMessageOptions.DontRequireReceiver);
						}
						else if(Input.GetTouch(touchCounter).phase.Equals(TouchPhase.Moved) || Input.GetTouch(touchCounter).phase.Equals(TouchPhase.Stationary))
						{
							hit.transform.gameObject.SendMessage("TouchStay", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
	}

	protected virtual void CreateGrid()
	{
		for(int menuCounter = 0; menuCounter < numberOfButtons; ++menuCounter)
		{
			GameObject thisButton = Instantiate(buttonPrefab) as GameObject;
			
			// Column is index % columns and row is index / columns, flipped so that row 0 is at
			// the top, then scaled to span width by height and centred; e.g. a 5x5 grid in
			// 100x100, index 7: column 2, row 1, flipped y 3, scaled to (50, 75), centred to (0,
			// 25).
			Vector3 buttonPosition = Vector3.zero;
			
			// x
			buttonPosition.x = menuCounter % columns;
			
			// y
			buttonPosition.y = menuCounter - (menuCounter % columns);
			buttonPosition.y /= columns;
			// Flips the row so that index 0 sits in the top row, at the largest y.
			buttonPosition.y = rows - buttonPosition.y - 1;
			
			//width and height
			buttonPosition.x *= (width / (columns - 1));
			// Spacing is width / (columns - 1), so the first and last columns end up exactly width
			// apart.
			buttonPosition.y *= (height / (rows - 1));
			
			// offset center
			buttonPosition.x -= width * 0.5f - xOffset;
			// Subtracting size * 0.5 - offset takes off half the size and adds the offset,
			// centring the grid on (xOffset, yOffset).
			buttonPosition.y -= height * 0.5f - yOffset;
			
			thisButton.transform.position = buttonPosition;
			
			// parent
			thisButton.transform.parent = gameObject.transform;
			
			// set up the grid
			thisButton.SendMessage("SetIndex", menuCounter, SendMessageOptions.DontRequireReceiver);
            // These sends, like SetIndex, use DontRequireReceiver, so a prefab without the
            // matching method raises no error; SetDirector points the button's edge reports back
            // at this grid.
            thisButton.SendMessage("SetDirector", gameObject, SendMessageOptions.DontRequireReceiver);
			thisButton.SendMessage("SetDirectorID", id, SendMessageOptions.DontRequireReceiver);
			
			// add it to the list
			buttons.Add(thisButton);
		}
		
		// Neighbours can only be wired once every button is in the list.
		SetUpMenuRelationships();
	}
	
	/// <summary>
	/// Each button either gets a neighbour GameObject (SetMenuX) or is told to report that
	/// direction to its director (ReportMenuX); these sends use the default option, so each button
	/// must have receivers for them.
	/// </summary>
	protected override void SetUpMenuRelationships()
	{
		for(int buttonCounter = 0; buttonCounter < buttons.Count; ++buttonCounter)
		{
			GameObject thisButton = buttons[buttonCounter];
			
			// top left corner
			if(buttonCounter == 0)
			{
				// Button 0 is the top-left corner: left and up are reported, right is button 1,
				// and down is button columns if it exists.
				thisButton.SendMessage("ReportMenuLeft");
				thisButton.SendMessage("SetMenuRight", buttons[buttonCounter + 1]);
					
				if(buttonCounter + columns < buttons.Count)
				{
					thisButton.SendMessage("SetMenuDown", buttons[buttonCounter + columns]);
				}
				
				if(initialHighlight)
				{
					Messenger<GameObject>.Broadcast("Set Menu Target", thisButton);
				}
				
				thisButton.SendMessage("ReportMenuUp");
			}
			// bottom right corner
			else if(buttonCounter == buttons.Count - 1)
			{
				// The last button is treated as bottom-right whatever column it falls in; e.g.
				// with 7 buttons in 5 columns, index 6 gets left 5 and up 1 and reports right and
				// down.
				thisButton.SendMessage("SetMenuLeft", buttons[buttonCounter - 1]);
				
				if(buttonCounter - columns >= 0)
				{
					thisButton.SendMessage("SetMenuUp", buttons[buttonCounter - columns]);
				}
				
				thisButton.SendMessage("ReportMenuRight");
				thisButton.SendMessage("ReportMenuDown");
			}
			// others
			else
			{	
				// final column
				if((buttonCounter + 1) % columns == 0)
				{
					// (index + 1) % columns == 0 marks the last column, e.g. index 4 or 9 with 5
					// columns.
					thisButton.SendMessage("ReportMenuRight");
				}
				else
				{
					thisButton.SendMessage("SetMenuRight", buttons[buttonCounter + 1]);
				}
				
				// first column
				if((buttonCounter - columns) % columns == 0)
				{
					// (index - columns) % columns is zero only for multiples of columns; below
					// columns the C# remainder is negative, e.g. (1 - 5) % 5 = -4, so only 5, 10
					// and so on report left here.
					thisButton.SendMessage("ReportMenuLeft");
				}
				else
				{
					thisButton.SendMessage("SetMenuLeft", buttons[buttonCounter - 1]);
				}
				
				// first row
				if(buttonCounter < columns)
				{
					// Indices below columns are in the top row.
					thisButton.SendMessage("ReportMenuUp");
				}
				else if(buttonCounter - columns >= 0)
				{
					thisButton.SendMessage("SetMenuUp", buttons[buttonCounter - columns]);
				}
				
				// last row				
				if(buttonCounter + columns < buttons.Count)
				{
					// Down exists while index + columns is in range; otherwise, as in a short last
					// row, down is reported.
					thisButton.SendMessage("SetMenuDown", buttons[buttonCounter + columns]);
				}
				else
				{
					thisButton.SendMessage("ReportMenuDown");
				}
			}
		}
	}

	/// <summary>
	/// The base version only logs the index; MenuLevelGrid overrides it.
	/// </summary>
	public virtual void ButtonSelected(int theIndex)
	{
		Debug.Log(theIndex);
	}

	/// <summary>
	/// Reached when a button set to report up moves up; if menuUp is set the highlight passes
	/// there, otherwise the button at theIndex is highlighted again, so the highlight stays put.
	/// </summary>
	public override void MenuDirectUp(int theIndex)
	{
		if(menuUp)
		{
			// send it to the menu above this one
			menuUp.SendMessage("Highlight");
		}
		else
		{
			// take care of it ourself
			MenuNavigatableItem selectedButton = buttons[theIndex].GetComponent<MenuNavigatableItem>();
			
			if(selectedButton)
			{
				selectedButton.Highlight();
			}
		}
	}
	
	/// <summary>
	/// Same pattern as MenuDirectUp, for the bottom edge.
	/// </summary>
	public override void MenuDirectDown(int theIndex)
	{
		if(menuDown)
		{
			// send it to the menu below this one
			menuDown.SendMessage("Highlight");
		}
		else
		{
			// take care of it ourself
			MenuNavigatableItem selectedButton = buttons[theIndex].GetComponent<MenuNavigatableItem>();
			
			if(selectedButton)
			{
				selectedButton.Highlight();
			}
		}
	}
	
	/// <summary>
	/// The row goes to the director before menuLeft is highlighted, so MenuSlideController can set
	/// the previous grid's highlightIndex first; e.g. index 7 with 5 columns is row 2.
	/// </summary>
	public override void MenuDirectLeft(int theIndex)
	{
		if(menuLeft)
		{
			// let the menu control object deal with adjusting the highlight
			if(director)
			{
				director.SendMessage("MenuDirectLeft", GetRowNumber(theIndex));
			}
			
			menuLeft.SendMessage("Highlight");
		}
		else
		{
			// take care of it ourself
			MenuNavigatableItem selectedButton = buttons[theIndex].GetComponent<MenuNavigatableItem>();
			
			if(selectedButton)
			{
				selectedButton.Highlight();
			}
		}
	}
	
	/// <summary>
	/// Same as MenuDirectLeft, for the right edge; the director uses the row to pick the first
	/// button in that row of the next grid.
	/// </summary>
	public override void MenuDirectRight(int theIndex)
	{
		if(menuRight)
		{
			// let the menu control object deal with adjusting the highlight
			if(director)
			{
				director.SendMessage("MenuDirectRight", GetRowNumber(theIndex));
			}
			
			menuRight.SendMessage("Highlight");
		}
		else
		{
			// take care of it ourself
			MenuNavigatableItem selectedButton = buttons[theIndex].GetComponent<MenuNavigatableItem>();
			
			if(selectedButton)
			{
				selectedButton.Highlight();
			}
		}
	}
	
	/// <summary>
	/// Goes through MenuNavigatableItem.Highlight, which takes effect only while the navigator is
	/// on.
	/// </summary>
	public override void Highlight()
	{
		buttons[highlightIndex].SendMessage("Highlight");
	}
	
	public void SetDirector(GameObject theDirector)
	{
		director = theDirector;
	}

	protected int GetRowNumber(int theButtonIndex)
	{
		// Rows are 1-based: with 5 columns, indices 0-4 are row 1 and 5-9 are row 2.
		return ((theButtonIndex / columns) + 1);
	}

	public int GetHighlightIndexFromRowRight(int theRow)
	{
		// Last index in theRow: row 2 with 5 columns gives 9; this is clamped to the last button,
		// so a short final row lands on its last button.
		int newHighlightIndex = (theRow * columns) - 1;
		
		// options
		if(newHighlightIndex >= buttons.Count)
		{
			newHighlightIndex = buttons.Count - 1;
		}
		
		return newHighlightIndex;
	}
	
	public int GetHighlightIndexFromRowLeft(int theRow)
	{
		// First index in theRow: row 2 with 5 columns gives 5; row 0 or below clamps to 0.
		int newHighlightIndex = (theRow * columns) - columns;
		
		// options
		if(newHighlightIndex < 0)
		{
			newHighlightIndex = 0;
		}
		
		return newHighlightIndex;
	}
}
