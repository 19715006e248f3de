using UnityEngine;

public static partial class Scenes
{
	static void RegisterMenus()
	{
		Engine.RegisterScene("Main Menu", MainMenuScene);
		// GameDirector.LevelComplete names the menu in lower case after the last level.
		Engine.RegisterScene("main menu", MainMenuScene);
	}

	/// <summary>Badge totals, the play, mode and audio buttons, and the level-select pages.</summary>
	static void MainMenuScene()
	{
		Persistent();
		MainCamera(0, 0, "UI Camera");
		// Slower axes than the default, to step through the menus
		foreach (InputDirector.Axis axis in Inputs("Select", "Horizontal", "Vertical").axes)
		{
			axis.attack = 3;
			axis.delay = 6;
			axis.snap = true;
		}
		Navigator();

		MainMenu mainMenu = Add<MainMenu>(Make("Main Menu"));
		mainMenu.diamondDisplayObject = Text("Gems", mainMenu.gameObject).gameObject;
		mainMenu.coinDisplayObject = Text("Coins", mainMenu.gameObject).gameObject;
		mainMenu.clockDisplayObject = Text("Clocks", mainMenu.gameObject).gameObject;

		MenuDirector director = Add<MenuDirector>(Make("Menu Director"));
		director.nextLevel = "World 1 Level 1";
		director.homeLevel = "Main Menu";
		director.currentLevel = "Main Menu";
		Fade(null);

		// The bottom row: Play, a button for each mode, then audio; left and right move along it.
		string[] modes = { "Endless", "Ball Arena", "Jumper" };
		MenuNavigatableItem[] row = new MenuNavigatableItem[modes.Length + 2];
		row[0] = UIButton<PlayButton>("Play Button", -6, -3.5f, null, 2.4f, 1.2f).GetComponent<MenuNavigatableItem>();
		for (int m = 0; m < modes.Length; m++)
		{
			LevelLoadButton mode = UIButton<LevelLoadButton>(modes[m] + " Button", -3 + 3 * m, -3.5f, null, 2.4f, 1.2f);
			mode.levelToLoad = modes[m];
			row[m + 1] = mode.GetComponent<MenuNavigatableItem>();
		}
		AudioButton audio = UIButton<AudioButton>("Audio Button", 6, -3.5f, null, 2.4f, 1.2f);
		audio.offSprite = Make("Audio Off", 0, 0, 0, audio.gameObject);
		row[row.Length - 1] = audio.GetComponent<MenuNavigatableItem>();

		// Pages of 12 level buttons (3 rows of 4), 20 units apart; the first holds the starting highlight.
		MenuSlideController slider = Add<MenuSlideController>(Make("Level Pages"));
		slider.spacing = 20;
		slider.sliderIndicatorPrefab = Make("Page Dot");
		Add<MenuStateIndicator>(slider.sliderIndicatorPrefab).selectedImage = Make("On", 0, 0, 0, slider.sliderIndicatorPrefab);
		Prefab(slider.sliderIndicatorPrefab);
		GameObject levelButton = LevelButtonPrefab();
		slider.menus = new GameObject[k.WORLD_ONE_LEVELS / 12];
		for (int p = 0; p < slider.menus.Length; p++)
		{
			MenuLevelGrid grid = Add<MenuLevelGrid>(Make("Page " + (p + 1), 0, 0, 0, slider.gameObject));
			grid.id = p;
			grid.world = 1;
			grid.firstLevel = 1 + 12 * p;
			grid.numberOfButtons = 12;
			grid.rows = 3;
			grid.columns = 4;
			grid.width = 9;
			grid.height = 4;
			grid.yOffset = 0.5f;
			grid.buttonPrefab = levelButton;
			grid.initialHighlight = p == 0;
			grid.menuDown = row[0].gameObject;
			slider.menus[p] = grid.gameObject;
			if (p > 0)
			{
				grid.menuLeft = slider.menus[p - 1];
				slider.menus[p - 1].GetComponent<MenuGrid>().menuRight = grid.gameObject;
			}
		}
		for (int i = 0; i < row.Length; i++)
		{
			row[i].menuUp = slider.gameObject;
			row[i].menuLeft = i > 0 ? row[i - 1].gameObject : null;
			row[i].menuRight = i + 1 < row.Length ? row[i + 1].gameObject : null;
		}
	}

	/// <summary>A level button: its number, a lock, and a badge display for each collectible.</summary>
	static GameObject LevelButtonPrefab()
	{
		MenuLevelButton button = UIButton<MenuLevelButton>("Level Button", 0, -3.5f, null, 2, 1.5f);
		GameObject go = button.gameObject;
		// A drag that starts on a button swipes the pages; only a release on it selects.
		button.selectOnTouchDown = false;
		button.selectOnTouchUp = true;
		button.levelNumberDisplay = Text("Level Number", go).gameObject;
		Add<LevelNumberDisplay>(button.levelNumberDisplay);
		button.lockedSprite = Make("Lock", 0, 0, 0, go);
		GameObject[] badges = new GameObject[5];
		string[] names = { "Diamond", "Emerald", "Ruby", "Coin", "Clock" };
		for (int b = 0; b < badges.Length; b++)
		{
			badges[b] = Make(names[b], 0, 0, 0, go);
			Add<CoinCollectedDisplay>(badges[b]).selectedImage = Make("On", 0, 0, 0, badges[b]);
		}
		button.diamondDisplay = badges[0];
		button.emeraldDisplay = badges[1];
		button.rubyDisplay = badges[2];
		button.coinDisplay = badges[3];
		button.clockDisplay = badges[4];
		return Prefab(go);
	}
}
