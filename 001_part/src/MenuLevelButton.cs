/*
 * Level button that receives its level number, collected-item markers and lock state as
 * SendMessage calls from MenuLevelGrid, and forwards each one to its display object.
 */
using UnityEngine;

public class MenuLevelButton : MenuButton 
{
	public GameObject diamondDisplay;
	public GameObject emeraldDisplay;
	public GameObject rubyDisplay;
	public GameObject coinDisplay;
	public GameObject clockDisplay;

	public GameObject levelNumberDisplay;
	public GameObject lockedSprite;

	public bool isLocked = false;

	private void TurnOnDiamond()
	{
		diamondDisplay.SendMessage("TurnOn");
	}

	private void TurnOnEmerald()
	{
		emeraldDisplay.SendMessage("TurnOn");
	}
	
	private void TurnOnRuby()
	{
		rubyDisplay.SendMessage("TurnOn");
	}
	
	private void TurnOnCoin()
	{
		coinDisplay.SendMessage("TurnOn");
	}
	
	private void TurnOnClock()
	{
		clockDisplay.SendMessage("TurnOn");
	}

	private void SetLevelNumber(int theNumber)
	{
		levelNumberDisplay.SendMessage("SetLevelNumber", theNumber);
	}
	
	private void SetUnlocked()
	{
		// Unlocking hides lockedSprite; SetLocked only sets the flag.
		lockedSprite.active = false;
		isLocked = false;
	}
	
	private void SetLocked()
	{
		isLocked = true;
	}

	protected override void Selected()
	{
		// Locked buttons ignore selection and skip MenuButton's handling.
		if(!isLocked)
		{
			base.Selected();
		}
	}
}
