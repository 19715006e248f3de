/*
 * Drives the menu scenes through the host's input script and checks what they print and show:
 * start-up and the persistent objects, badge totals and the audio switch, level buttons chosen by
 * keyboard, mouse and swipe, input smoothing, the GameDirector's badge counts and level keys, and
 * the MenuGrid's neighbour links. StartWith writes a prefs file and starts the host with it, so
 * each scenario begins from chosen saved records on top of the reset that Game's constructor does.
 * The helpers find objects by their scene names and assume twelve level buttons to a page.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 3: start the game, the main menu, choosing a level; then the rules under them.</summary>
public class MenuTests : Game
{
	// Starts with saved prefs, as the host's prefs file holds them.
	void StartWith(string theScene, params object[] thePrefs)
	{
		// The file has a fixed name in the temp folder and is rewritten on every call, so a second
		// StartWith in one test begins with only its own pairs, or none.
		string file = Path.Combine(Path.GetTempPath(), "MenuTests.prefs");
		// The arguments are read two at a time as key and value, one "key<tab>value" line per
		// pair; ("Hi Score", 1200, "Hi Player Distance", 340) gives two lines, and an odd last
		// item is dropped by the integer division.
		File.WriteAllLines(file, Enumerable.Range(0, thePrefs.Length / 2).Select(i => thePrefs[2 * i] + "\t" + thePrefs[2 * i + 1]));
		Host.Start(theScene, file);
		// Two runs take the engine through preload and into the named scene, as the first test's
		// "Loaded level" lines show.
		Engine.Run(2);
	}

	static Transform LevelButton(int theLevel)
	{
		// Level 13 gives (13 - 1) / 12 + 1 = 2 and (13 - 1) % 12 = 0, the first child of "Page 2";
		// level 12 is the last child of "Page 1".
		return GameObject.Find("Page " + ((theLevel - 1) / 12 + 1)).transform.GetChild((theLevel - 1) % 12);
	}

	static bool Shown(Transform theButton, string thePart)
	{
		return theButton.Find(thePart).gameObject.active;
	}

	// The level number of the button the keyboard is on.
	static string Target()
	{
		// This works only while the target is a level button with a "Level Number" child; once it
		// is the Play Button, the tests compare the target's name instead.
		return GameObject.Find("Menu Navigator").GetComponent<MenuNavigator>().target.transform.Find("Level Number").GetComponent<exSpriteFont>().text;
	}

	static float Slide()
	{
		// The pages slide as one parent, so this x is 0 on the first page and about -20 on the
		// second.
		return GameObject.Find("Level Pages").transform.position.x;
	}

	[Fact]
	public void StartLoadsTheNamedSceneKeepsOneOfEachPersistentAndReadsRecords()
	{
		StartWith("Main Menu", "Hi Score", 1200, "Hi Player Distance", 340);
		// Carriage returns are stripped, so the multi-line match holds whichever line ending the
		// output uses.
		Assert.Contains("Loaded level: preload\nLoaded level: Main Menu", Output.Replace("\r", ""));
		GameDirector first = GameDirector.Instance;
		Assert.Equal(1200, first.GetHiScore());
		Assert.Equal(340, first.GetHiPlayerDistance());
		// The lowercase name still loads the menu, and the same GameDirector instance survives the
		// load.
		Application.LoadLevel("main menu");
		Engine.Run(2);
		Assert.Equal("main menu", Application.loadedLevelName);
		Assert.Same(first, GameDirector.Instance);
		foreach (System.Type type in new[] { typeof(GameDirector), typeof(MusicPlayer), typeof(iCadeManager) })
		{
			// Single fails on none as well as on two, so each persistent type must exist exactly
			// once after the second load.
			Assert.Single(Object.FindObjectsOfType(type));
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MainMenuShowsBadgeTotalsPlaysAfterTheFadeAndRemembersAudio()
	{
		StartWith("Main Menu", "World 1 Level 1 Diamond", 1, "World 1 Level 2 Emerald", 1, "World 1 Level 2 Ruby", 1, "World 1 Level 3 Coin", 1, "World 1 Level 24 Clock", 1);
		// Diamond, Emerald and Ruby each count as a gem, giving 3; the Level 24 clock is counted
		// too.
		Assert.Contains("Gems: x 3\nCoins: x 1\nClocks: x 1", Output.Replace("\r", ""));

		// A click at this point flips the audio setting; the same click again flips it back, and
		// the pref and listener volume follow each time.
		Play("1 mouse=432,48", "1");
		Assert.Equal(0, PlayerPrefs.GetInt("Use Audio"));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(GameObject.Find("Audio Off").active);
		Play("1 mouse=432,48", "1");
		Assert.Equal(1, PlayerPrefs.GetInt("Use Audio"));
		Assert.Equal(1, AudioListener.volume);

		GUITexture fade = GameObject.Find("Fade Sprite").GetComponent<GUITexture>();
		int heard = 0;
		Messenger.AddListener("Fade Out Finished", () => heard++);
		Play("1 mouse=48,48", "20");
		// Twenty steps after Play is clicked the fade has not finished and the scene has not
		// changed; the load waits for "Fade Out Finished".
		Assert.Equal(0, heard);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
		Play("20");
		Assert.Equal(1, heard);
		Assert.Equal(0.99f, fade.color.a, 3);
		Assert.Contains("Loaded level: World 1 Level 1", Output);

		// The saved setting holds at the next start.
		StartWith("Main Menu", "Use Audio", 0);
		Assert.True(GameObject.Find("Audio Off").active);
		Assert.Equal(0, AudioListener.volume);
		// The volume is put back to 1 so the touch checks below do not start muted.
		AudioListener.volume = 1;

		// A touch that grows Play's collider and slides off before it ends puts the collider back
		PlayButton play = GameObject.Find("Play Button").GetComponent<PlayButton>();
		play.useTouchInput = play.increaseColliderSizeOnTouchDown = true;
		play.selectOnTouchDown = false;
		Vector3 size = play.GetComponent<BoxCollider>().size;
		// The touch starts on Play and grows its collider; the next step moves it off the button,
		// and the collider must be back to its old size once it ends.
		Play("1 touch=48,48");
		Assert.NotEqual(size, play.GetComponent<BoxCollider>().size);
		Play("1 touch=300,150", "1");
		Assert.Equal(size, play.GetComponent<BoxCollider>().size);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LevelButtonsShowProgressAndTheKeyboardMouseAndLoadButtonsChooseLevels()
	{
		StartWith("Main Menu", "World 1 Level 2 Unlocked", 1, "World 1 Level 2 Diamond", 1, "World 1 Level 2 Clock", 1);
		Play("10");
		Assert.Contains("Level Number: 24", Output);
		Assert.False(Shown(LevelButton(1), "Lock"));
		Assert.False(Shown(LevelButton(2), "Lock"));
		Assert.True(Shown(LevelButton(3), "Lock"));
		Assert.True(Shown(LevelButton(2), "Diamond/On") && Shown(LevelButton(2), "Clock/On"));
		Assert.False(Shown(LevelButton(2), "Emerald/On") || Shown(LevelButton(1), "Diamond/On"));

		// Right along the top row, then over to the next page's top row.
		Assert.Equal("1", Target());
		// An empty step after each press releases the axis, so each press counts as a new move
		// along the row.
		Play("1 Horizontal=1", "1", "1 Horizontal=1", "1", "1 Horizontal=1", "1");
		Assert.Equal("4", Target());
		// Right from level 4, the end of the top row, goes to level 13 on the next page, and the
		// pages slide over the 30 steps.
		Play("1 Horizontal=1", "30");
		Assert.Equal("13", Target());
		Assert.Equal(-20, Slide(), 1);

		// A locked level does nothing, by keyboard or mouse.
		Play("1 Select", "1 mouse=96,240", "1", "40");
		Assert.DoesNotContain("World 1 Level 13", Output);

		// Back to the first page's top row end, then left along it.
		Play("1 Horizontal=-1", "30", "1 Horizontal=-1", "1", "1 Horizontal=-1", "1");
		Assert.Equal("2", Target());
		Assert.Equal(0, Slide(), 1);

		// A mouse drag from between the buttons swipes a page over, and back.
		Play("1 mouse=300,150", "1 mouse=280,150", "1 mouse=200,150", "1 mouse=100,150", "30");
		Assert.Equal(-20, Slide(), 1);
		Play("1 mouse=100,150", "1 mouse=120,150", "1 mouse=200,150", "1 mouse=300,150", "30");
		Assert.Equal(0, Slide(), 1);
		Assert.Empty(Engine.Exceptions);

		Play("1 Select", "40");
		Assert.Contains("World 1 Level 2\n", Output.Replace("\r", ""));
		Assert.Contains("Loaded level: World 1 Level 2", Output);

		// A load button loads the level it names.
		StartWith("Main Menu");
		// This click hits a load button, which loads the level it names without the level-button
		// path.
		Play("1 mouse=240,48", "40");
		Assert.Contains("Loaded level: Ball Arena", Output);
	}

	[Fact]
	public void InputDirectorSmoothsAxesAndSendsEdgesOnce()
	{
		StartWith("Main Menu");
		InputDirector input = GameObject.Find("Input Director").GetComponent<InputDirector>();
		int rights = 0;
		Messenger.AddListener("Menu Right", () => rights++);

		// Attack 3 and delay 6 a second; snap drops to zero on a turn.
		Play("10 Horizontal=1");
		// At 3 a second, 10 steps reach 0.5, so each step here is 1/60 s; 3 idle steps at 6 a
		// second take 0.3 off, leaving 0.2, and 3 more clamp at 0.
		Assert.Equal(0.5f, input.GetAxis("Horizontal"), 3);
		Assert.Equal(1, input.GetAxisRaw("Horizontal"));
		Play("3");
		Assert.Equal(0.2f, input.GetAxis("Horizontal"), 3);
		Play("3");
		Assert.Equal(0, input.GetAxis("Horizontal"));
		Play("10 Horizontal=1", "1 Horizontal=-1");
		// The turn snaps the axis to 0 first, then one step of attack at 3 a second gives -0.05.
		Assert.Equal(-0.05f, input.GetAxis("Horizontal"), 3);
		Assert.Equal(2, rights);
		Play("5 Horizontal=0.9");
		Assert.Equal(2, rights);

		Play("1 Select");
		// Holding Select for two steps: the down edge is reported only on the first step, the held
		// state on both, and neither once released.
		Assert.True(input.GetButtonDown("Select") && input.GetButton("Select"));
		Play("1 Select");
		Assert.False(input.GetButtonDown("Select"));
		Assert.True(input.GetButton("Select"));
		Play("1");
		Assert.False(input.GetButton("Select") || input.GetButtonDown("Select"));
	}

	[Fact]
	public void GameDirectorCountsBadgesOverItsLevelsAndWritesLevelKeys()
	{
		// Only World 1 levels 1 to 24 with a value of 1 count, so the Level 3 zero, Level 25 and
		// World 2 keys are left out: 2 gems, of which 1 is a diamond.
		StartWith("Main Menu", "World 1 Level 1 Diamond", 1, "World 1 Level 24 Ruby", 1, "World 1 Level 3 Emerald", 0, "World 1 Level 25 Diamond", 1, "World 2 Level 1 Diamond", 1);
		GameDirector director = GameDirector.Instance;
		Assert.Equal(2, director.NumberOfGemBadgesCollected());
		Assert.Equal(1, director.NumberOfDiamondBadgesCollected());

		// These flags lift the gem total from 2 to 4 and the coin total to 1, and the next level's
		// unlock key is written.
		director.LevelComplete(1, 3, true, true, false, true, false, 30, 40, 5, 5);
		Assert.Equal("World 1 Level 3", director.currentLevel);
		Assert.Equal("World 1 Level 4", director.nextLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("World 1 Level 4 Unlocked"));
		Assert.Equal(4, director.NumberOfGemBadgesCollected());
		Assert.Equal(1, director.NumberOfCoinBadgesCollected());
		Assert.Equal(0, director.NumberOfClockBadgesCollected());

		// After level 24 the next level is "main menu", yet a "Level 25 Unlocked" key is still
		// written.
		director.LevelComplete(1, 24, false, false, false, false, true, 30, 40, 1, 5);
		Assert.False(director.diamondBadge || director.emeraldBadge);
		Assert.Equal("main menu", director.nextLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("World 1 Level 25 Unlocked"));
		Assert.Equal(1, director.NumberOfClockBadgesCollected());
		Application.LoadLevel(director.nextLevel);
		Engine.Run(2);
		Assert.Contains("Loaded level: main menu\n", Output.Replace("\r", ""));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MenuGridLinksNeighboursAndMapsRows()
	{
		StartWith("Main Menu");
		Play("10");
		MenuNavigatableItem[] items = Enumerable.Range(1, 12).Select(n => LevelButton(n).GetComponent<MenuNavigatableItem>()).ToArray();
		GameObject Item(int theIndex) => items[theIndex].gameObject;
		// The page is a grid of 4 columns and 3 rows: edges have no neighbour on their open side,
		// and down from index 0 is index 4.
		Assert.True(items[0].menuRight == Item(1) && items[0].menuDown == Item(4) && !items[0].menuLeft && !items[0].menuUp);
		Assert.True(items[3].menuLeft == Item(2) && items[3].menuDown == Item(7) && !items[3].menuRight);
		Assert.True(items[4].menuUp == Item(0) && items[4].menuRight == Item(5) && !items[4].menuLeft);
		Assert.True(items[8].menuUp == Item(4) && !items[8].menuDown);
		Assert.True(items[11].menuLeft == Item(10) && items[11].menuUp == Item(7) && !items[11].menuRight && !items[11].menuDown);
		// Buttons sit 3 units apart, from (-4.5, 2.5) at the top left to (4.5, -1.5) at the bottom
		// right.
		Assert.Equal(new Vector3(-4.5f, 2.5f, 0), LevelButton(1).localPosition);
		Assert.Equal(new Vector3(4.5f, -1.5f, 0), LevelButton(12).localPosition);

		MenuGrid grid = GameObject.Find("Page 2").GetComponent<MenuGrid>();
		Assert.Equal(4, grid.GetHighlightIndexFromRowLeft(2));
		Assert.Equal(0, grid.GetHighlightIndexFromRowLeft(0));
		Assert.Equal(7, grid.GetHighlightIndexFromRowRight(2));
		Assert.Equal(11, grid.GetHighlightIndexFromRowRight(4));

		// Down a row and along it; off the last row to Play.
		Play("1 Vertical=-1", "1", "1 Horizontal=1", "1", "1 Horizontal=1", "1", "1 Horizontal=1", "1");
		Assert.Equal("8", Target());
		// Down from 8 reaches 12, and down off that bottom row reaches Play.
		Play("1 Vertical=-1", "1", "1 Vertical=-1", "1");
		Assert.Equal("Play Button", GameObject.Find("Menu Navigator").GetComponent<MenuNavigator>().target.name);

		// Down off the last row from another of its buttons reaches Play too
		StartWith("Main Menu");
		// Two moves down from level 1 land on 9, in the bottom row, and down again still reaches
		// Play.
		Play("10", "1 Vertical=-1", "1", "1 Vertical=-1", "1");
		Assert.Equal("9", Target());
		Play("1 Vertical=-1", "1");
		Assert.Equal("Play Button", GameObject.Find("Menu Navigator").GetComponent<MenuNavigator>().target.name);
		Assert.Empty(Engine.Exceptions);
	}
}
