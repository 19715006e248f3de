/*
 * Extends the grid with one LevelInfo per button, named from world and firstLevel, and fills each
 * from saved PlayerPrefsExtended flags right after the buttons are built. Shortly after the first
 * Update, a coroutine pushes the level number, item markers and lock state to each button by
 * SendMessage. Selecting an unlocked button broadcasts its level name for loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuLevelGrid : MenuGrid 
{
	public int world;

	/// <summary>
	/// Level number of button 0; button i is level firstLevel + i.
	/// </summary>
	public int firstLevel;

	public class LevelInfo
	{
		public string levelName;
		public int levelNumber;
		public bool unlocked;
		public bool diamond;
		public bool emerald;
		public bool ruby;
		public bool clock;
		public bool coin;
	}

	/// <summary>
	/// Parallel to buttons: both are numberOfButtons long and in the same index order.
	/// </summary>
	protected List<LevelInfo> levelInfo = new List<LevelInfo>();

	// Use this for initialization
	void Start () 
	{
		// Calls CreateGrid directly instead of going through CustomStart.
		CreateGrid();
	}

	bool firstFrame = true;
	
	// Update is called once per frame
	void Update () 
	{
		if(firstFrame)
		{
			// Starts a coroutine on the first Update that sets up the buttons 0.05 seconds later,
			// once, rather than during Start.
			StartCoroutine(FirstFrame());
			firstFrame = false;
		}
		
		base.Update();
	}

	IEnumerator FirstFrame()
	{
		yield return new WaitForSeconds(0.05f);
		
		SetUpButtons();
	}

	protected override void CreateGrid()
	{
		base.CreateGrid();

		Debug.Log("Create Grid");
		
		// fill out levelInfo
		for(int levelCounter = 0; levelCounter < numberOfButtons; ++levelCounter)
		{
			// set it up
			LevelInfo thisLevelInfo = new LevelInfo();
			// e.g. world 2, firstLevel 11 and index 3 give level 14, named "World 2 Level 14"; the
			// name is also the key prefix for the saved flags.
			thisLevelInfo.levelNumber = levelCounter + firstLevel;
			thisLevelInfo.levelName = "World " + world.ToString() + " Level " + thisLevelInfo.levelNumber.ToString();
			
			// add it to the susbture
			levelInfo.Add(thisLevelInfo);
		}

		InitializePlayerPrefs();
	}

	void InitializePlayerPrefs()
	{
		for(int levelCounter = 0; levelCounter < numberOfButtons; ++levelCounter)
		{
			// World 1 level 1 is unlocked regardless of saved data; every other level reads the
			// key "<levelName> Unlocked".
			LevelInfo thisLevelInfo = levelInfo[levelCounter];
			
			// first level should always be unlocked
			if(world == 1 && levelCounter + firstLevel == 1)
			{
				thisLevelInfo.unlocked = true;
			}
			else
			{
				string levelUnlockedPref = thisLevelInfo.levelName + " " + "Unlocked";
				thisLevelInfo.unlocked = PlayerPrefsExtended.GetBool(levelUnlockedPref);
			}
			
			// Item flags use the same pattern, e.g. "World 2 Level 14 Diamond".
			string levelDiamondPref = thisLevelInfo.levelName + " " + "Diamond";
			thisLevelInfo.diamond = PlayerPrefsExtended.GetBool(levelDiamondPref);
			
			string levelEmeraldPref = thisLevelInfo.levelName + " " + "Emerald";
			thisLevelInfo.emerald = PlayerPrefsExtended.GetBool(levelEmeraldPref);
			
			string levelRubyPref = thisLevelInfo.levelName + " " + "Ruby";
			thisLevelInfo.ruby = PlayerPrefsExtended.GetBool(levelRubyPref);
			
			string levelClockPref = thisLevelInfo.levelName + " " + "Clock";
			thisLevelInfo.clock = PlayerPrefsExtended.GetBool(levelClockPref);
			
			string levelCoinPref = thisLevelInfo.levelName + " " + "Coin";
			thisLevelInfo.coin = PlayerPrefsExtended.GetBool(levelCoinPref);
		}
	}

	void SetUpButtons()
	{
		for(int levelCounter = 0; levelCounter < numberOfButtons; ++levelCounter)
		{
			LevelInfo thisLevelInfo = levelInfo[levelCounter];
			
			GameObject thisButton = buttons[levelCounter];
			
			// These sends use the default option, so the button prefab needs receivers such as
			// MenuLevelButton's.
			thisButton.SendMessage("SetLevelNumber", thisLevelInfo.levelNumber);
			
			if(thisLevelInfo.diamond)
			{
				thisButton.SendMessage("TurnOnDiamond");
			}
			
			if(thisLevelInfo.emerald)
			{
				thisButton.SendMessage("TurnOnEmerald");
			}
			
			if(thisLevelInfo.ruby)
			{
				thisButton.SendMessage("TurnOnRuby");
			}
			
			if(thisLevelInfo.coin)
			{
				thisButton.SendMessage("TurnOnCoin");
			}
			
			if(thisLevelInfo.clock)
			{
				thisButton.SendMessage("TurnOnClock");
			}
			
			// canBeSelected follows the lock state, so MenuNavigatableItem.MenuSelect skips locked
			// levels.
			MenuNavigatableItem menuNavigatableItem = thisButton.GetComponent<MenuNavigatableItem>();
			
			if(thisLevelInfo.unlocked)
			{
				thisButton.SendMessage("SetUnlocked");
				
				if(menuNavigatableItem)
				{
					menuNavigatableItem.canBeSelected = true;
				}
			}
			else
			{
				thisButton.SendMessage("SetLocked");
				
				if(menuNavigatableItem)
				{
					menuNavigatableItem.canBeSelected = false;
				}
			}
		}
	}

	public override void ButtonSelected(int theIndex)
	{
		// Only unlocked levels broadcast; the payload is the same name used as the saved-flag
		// prefix.
		if(levelInfo[theIndex].unlocked)
		{
			Debug.Log(levelInfo[theIndex].levelName);
			
			// load up the level
			Messenger<string>.Broadcast("Load Specific Level", levelInfo[theIndex].levelName);
		}
	}
}
