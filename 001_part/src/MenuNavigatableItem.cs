using UnityEngine;

/// <summary>
/// One focusable menu element. It moves focus to linked neighbours, or reports edge moves to its
/// director by index.
/// </summary>
public class MenuNavigatableItem : MonoBehaviour 
{
	public GameObject menuUp;
	public GameObject menuDown;
	public GameObject menuLeft;
	public GameObject menuRight;
	
	private GameObject director;
	private bool reportMoveUpToDirector = false;
	private bool reportMoveDownToDirector = false;
	private bool reportMoveLeftToDirector = false;
	private bool reportMoveRightToDirector = false;
	
	private int index = -1;
	
	protected bool highlight = false;
	
	public bool canBeSelected = true;
	
	
	// reference to menu navigator
	protected MenuNavigator menuNavigator;

	// Use this for initialization
	void Start () 
	{
		// reference to menu navigator
		GameObject menuNavigatorObject = GameObject.Find("Menu Navigator");
		
		if(menuNavigatorObject)
        {
			menuNavigator = menuNavigatorObject.GetComponent<MenuNavigator>();
        }
	}

	/// <summary>
	/// The highlight is applied in LateUpdate, so that a move and the new target's highlight do not
	/// resolve within the same input message.
	/// </summary>
	void LateUpdate()
	{
		if(highlight)
		{
			Messenger<GameObject>.Broadcast("Set Menu Target", gameObject);
			
			gameObject.SendMessage("HighlightOn");
			
			highlight = false;
		}
	}
	
	public virtual void SetIndex(int theIndex)
	{
		index = theIndex;	
	}
	
	public virtual void SetDirector(GameObject theDirector)
	{
		director = theDirector;
	}
	
	public virtual void ReportMenuUp()
	{
		reportMoveUpToDirector = true;	
	}
	
	public virtual void ReportMenuDown()
	{
		reportMoveDownToDirector = true;	
	}
	
	public virtual void ReportMenuLeft()
	{
		reportMoveLeftToDirector = true;	
	}
	
	public virtual void ReportMenuRight()
	{
		reportMoveRightToDirector = true;	
	}
	
	public virtual void MenuMoveUp()
	{
		// send a message to the director
		if(reportMoveUpToDirector)
		{
			// Requires a director. Only grids call SetDirector, so report flags on a button with
			// no director throw an exception here.
			director.SendMessage("MenuDirectUp", index);		
			
			gameObject.SendMessage("HighlightOff");
		}
		// move ourselves
		else if(menuUp)
		{
			// send this to the menu up
			menuUp.SendMessage("Highlight");
			
			// turn off highlight
			gameObject.SendMessage("HighlightOff");
		}
	}
	
	public virtual void MenuMoveDown()
	{
		// send a message to the director
		if(reportMoveDownToDirector)
		{
			director.SendMessage("MenuDirectDown", index);
			
			gameObject.SendMessage("HighlightOff");
		}
		// move ourselves
		else if(menuDown)
		{
			// send this to the menu down
			menuDown.SendMessage("Highlight");
			
			// turn off highlight
			gameObject.SendMessage("HighlightOff");
		}
	}
	
	public virtual void MenuMoveLeft()
	{
		// send a message to the director
		if(reportMoveLeftToDirector)
		{
			director.SendMessage("MenuDirectLeft", index);
			
			gameObject.SendMessage("HighlightOff");
		}
		// move ourselves
		else if(menuLeft)
		{
			// send this to the menu left
			menuLeft.SendMessage("Highlight");
			
			// turn off highlight
			gameObject.SendMessage("HighlightOff");
		}
	}
	
	public virtual void MenuMoveRight()
	{
		// send a message to the director
		if(reportMoveRightToDirector)
		{
			director.SendMessage("MenuDirectRight", index);
			
			gameObject.SendMessage("HighlightOff");
		}
		// move ourselves
		else if(menuRight)
		{
			// send this to the menu right
			menuRight.SendMessage("Highlight");
			
			// turn off highlight
			gameObject.SendMessage("HighlightOff");
		}
	}
	
	public void SetMenuUp(GameObject theMenuObject)
	{
		menuUp = theMenuObject;	
	}
	
	public void SetMenuDown(GameObject theMenuObject)
	{
		menuDown = theMenuObject;	
	}
	
	public void SetMenuLeft(GameObject theMenuObject)
	{
		menuLeft = theMenuObject;	
	}
	
	public void SetMenuRight(GameObject theMenuObject)
	{
		menuRight = theMenuObject;	
	}
	
	/// <summary>
	/// This only queues the highlight. It is ignored unless the navigator exists and is on.
	/// </summary>
	public virtual void Highlight()
	{
		if(menuNavigator && menuNavigator.navigatorIsOn)
		{
			highlight = true;
		}
	}
	
	public virtual void MenuSelect()
	{
		if(canBeSelected)
        {
			gameObject.SendMessage("Selected");
        }
	}
	
	public virtual void InitialHighlight()
	{
		gameObject.SendMessage("HighlightOn");
	}
}
