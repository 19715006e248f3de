/*
 * Routes broadcast menu input to whichever GameObject is the current target: Up, Down, Left and
 * Right become MenuMove messages, and Select becomes MenuSelect. Items set the target by
 * broadcasting "Set Menu Target" when highlighted, and navigatorIsOn gates both movement and item
 * highlighting. With useOnlyPauseMenu, input is acted on only between "Pause" (or "Game Over Menu
 * On") and the matching unpause, and no initial highlight is started. At most one move is sent
 * between runs of Update.
 */
using UnityEngine;
using System.Collections;

public class MenuNavigator : MonoBehaviour 
{
	/// <summary>
	/// Read by MenuNavigatableItem.Highlight, so while this is false, items ignore Highlight
	/// requests.
	/// </summary>
	public bool navigatorIsOn = false;
	
	/// <summary>
	/// The currently highlighted item; it receives every MenuMove, MenuSelect and highlight message
	/// sent here.
	/// </summary>
	public GameObject target;
	
	public bool useOnlyPauseMenu = false;
	
	private bool isPaused = false;
	
	private bool highlightNextFrame = false;
	
	/// <summary>
	/// Set after a move and cleared at the top of Update, so extra direction broadcasts before the
	/// next Update are dropped.
	/// </summary>
	private bool hasMovedThisFrame = false;
	
	private bool firstFrame = true;
	
	// OnEnable events
	void OnEnable()
	{
		// menu actions
		Messenger.AddListener("Menu Up", MenuUp);
		Messenger.AddListener("Menu Down", MenuDown);
		Messenger.AddListener("Menu Left", MenuLeft);
		Messenger.AddListener("Menu Right", MenuRight);
		Messenger.AddListener("Menu Select", MenuSelect);
		
		// toggle menu
		Messenger<GameObject>.AddListener("Set Menu Target", SetMenuTarget);
		Messenger.AddListener("Menu Navigator On", TurnOn);
		Messenger.AddListener("Menu Navigator On Interrupt", TurnOnInterrupt);
		Messenger.AddListener("Menu Navigator Off", TurnOff);
		
		Messenger.AddListener("Pause", Pause);
		Messenger.AddListener("Unpause", Unpause);
		// Game-over messages share the pause handlers, so a game-over menu is navigable in
		// pause-menu mode.
		Messenger.AddListener("Game Over Menu On", Pause);
		Messenger.AddListener("Game Over Menu Off", Unpause);
	}
	
	// OnDisable events
	void OnDisable()
	{
		// Each listener added in OnEnable is removed here with the same delegate, so a disabled
		// navigator reacts to nothing.
		Messenger.RemoveListener("Menu Up", MenuUp);
		Messenger.RemoveListener("Menu Down", MenuDown);
		Messenger.RemoveListener("Menu Left", MenuLeft);
		Messenger.RemoveListener("Menu Right", MenuRight);
		Messenger.RemoveListener("Menu Select", MenuSelect);
		
		Messenger<GameObject>.RemoveListener("Set Menu Target", SetMenuTarget);
		Messenger.RemoveListener("Menu Navigator On", TurnOn);
		Messenger.RemoveListener("Menu Navigator On Interrupt", TurnOnInterrupt);
		Messenger.RemoveListener("Menu Navigator Off", TurnOff);
		
		Messenger.RemoveListener("Pause", Pause);
		Messenger.RemoveListener("Unpause", Unpause);
		Messenger.RemoveListener("Game Over Menu On", Pause);
		Messenger.RemoveListener("Game Over Menu Off", Unpause);
	}
	
	void TurnOn()
	{
		navigatorIsOn = true;	
	}
	
	/// <summary>
	/// Also removes the visible highlight from the current target.
	/// </summary>
	void TurnOff()
	{
		navigatorIsOn = false;
		
		if(target)
		{
			target.SendMessage("HighlightOff");
		}
	}
	
	/// <summary>
	/// Unlike TurnOn, this shows the highlight at once when switching on; it does nothing if the
	/// navigator is already on.
	/// </summary>
	void TurnOnInterrupt()
	{
		if(!navigatorIsOn)
		{
			navigatorIsOn = true;
	
	        if(target)
	        {
	            // InitialHighlight sends HighlightOn directly, without the navigatorIsOn check and
	            // LateUpdate step that Highlight goes through.
	            target.SendMessage("InitialHighlight");
	        }
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		// reset this
		hasMovedThisFrame = false;
		
		// first frame
		if(firstFrame)
		{
			if(!useOnlyPauseMenu)
			{
				// Runs once, and only outside pause-menu mode.
				StartCoroutine(InitialHighlight());
			}
			
			firstFrame = false;
		}
		
		// highlight
		if(highlightNextFrame)
		{
			Highlight();
		}
	}

    IEnumerator InitialHighlight()
    {
        // Waits 0.05 seconds; nothing is highlighted if the navigator is off or the target is
        // inactive by then.
        yield return new WaitForSeconds(0.05f);
        
        if(navigatorIsOn)
        {
            if(target && target.active)
            {
                target.SendMessage("InitialHighlight"); 
            }
        }
    }
	
	void Highlight()
	{
		if(target)
		{
			// turn the target on
			target.active = true;
			// On an item, Highlight only sets a flag; its LateUpdate then rebroadcasts the item as
			// the target and turns HighlightOn.
			target.SendMessage("Highlight");
		}
	}
	
	/// <summary>
	/// In pause-menu mode a move is sent only while paused, otherwise whenever the navigator is on
	/// and has a target; MenuDown, MenuLeft and MenuRight follow the same pattern.
	/// </summary>
	void MenuUp()
	{
		if(navigatorIsOn)
		{
			if(hasMovedThisFrame == false)
			{
				if(target)
				{
					if(useOnlyPauseMenu)
					{
						if(isPaused)
						{
							target.SendMessage("MenuMoveUp");
							hasMovedThisFrame = true;
						}
					}
					else
					{
						target.SendMessage("MenuMoveUp");
						hasMovedThisFrame = true;
					}
				}
			}
		}
	}
	
	void MenuDown()
	{
		if(navigatorIsOn)
		{
			if(hasMovedThisFrame == false)
			{
				if(target)
				{
					if(useOnlyPauseMenu)
					{
						if(isPaused)
						{
							target.SendMessage("MenuMoveDown");
							hasMovedThisFrame = true;
						}
					}
					else
					{
						target.SendMessage("MenuMoveDown");
						hasMovedThisFrame = true;
					}
				}
			}
		}
	}
	
	void MenuLeft()
	{
		if(navigatorIsOn)
		{
			if(hasMovedThisFrame == false)
			{
				if(target)
				{
					if(useOnlyPauseMenu)
					{
						if(isPaused)
						{
							target.SendMessage("MenuMoveLeft");
							hasMovedThisFrame = true;
						}
					}
					else
					{
						target.SendMessage("MenuMoveLeft");
						hasMovedThisFrame = true;
					}
				}
			}
		}
	}
	
	void MenuRight()
	{
		if(navigatorIsOn)
		{
			if(hasMovedThisFrame == false)
			{
				if(target)
				{
					if(useOnlyPauseMenu)
					{
						if(isPaused)
						{
							target.SendMessage("MenuMoveRight");
							hasMovedThisFrame = true;
						}
					}
					else
					{
						target.SendMessage("MenuMoveRight");
						hasMovedThisFrame = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Select is not limited to one per frame, but in pause-menu mode it sets hasMovedThisFrame,
	/// blocking a move until the next Update; in the other mode it leaves the flag alone.
	/// </summary>
	void MenuSelect()
	{
		if(navigatorIsOn)
		{
			// only allow select if the game is paused
			if(target)
			{
				if(useOnlyPauseMenu)
				{
					if(isPaused)
					{
						target.SendMessage("MenuSelect");
						hasMovedThisFrame = true;
					}
				}
				else
				{
					target.SendMessage("MenuSelect");
				}
			}
		}
	}
	
	void SetMenuTarget(GameObject theTarget)
	{
		// The last broadcast wins; items broadcast from LateUpdate.
		target = theTarget;
	}
	
	void Pause()
	{
		isPaused = true;
	}
	
	void Unpause()
	{
		isPaused = false;
	}
}
