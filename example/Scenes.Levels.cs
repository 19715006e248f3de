/*
 * Registers and builds one scene per level of world one, plus the shared level result scene. A
 * level is built in order: persistent objects and cameras, then the UI and a LevelDirector, then
 * the ground, hazards, coins, checkpoints and goal, and finally a player prefab at its spawn.
 * Levels above 1 also get a third checkpoint and the parts area from LevelParts. Helpers in this
 * file wire menu buttons to each other for navigation and give every piece of art empty vector
 * data.
 */
using UnityEngine;

public static partial class Scenes
{
	public const string LevelResultScene = "Level Result";
	const string HomeScene = "Main Menu";

	static void RegisterLevels()
	{
		for (int n = 1; n <= k.WORLD_ONE_LEVELS; n++)
		{
			// The copy gives each lambda its own level number; capturing n itself would hand every
			// scene the loop's final value, WORLD_ONE_LEVELS + 1.
			int level = n;
			Engine.RegisterScene("World 1 Level " + n, () => Level(1, level));
		}
		Engine.RegisterScene(LevelResultScene, ResultScene);
	}

	/// <summary>A platformer level. Level 3's reload button uses reset mode (no scene load).</summary>
	static void Level(int theWorld, int theLevel)
	{
		Persistent();
		// The displays come first: LevelDirector.Start writes to the Time Display, which must have started
		Add<Camera2DPlatformer>(MainCamera());
		LevelUI(UI(), theLevel == 3);
		LevelDirector ld = Director(LevelResultScene, HomeScene);
		ld.world = theWorld;
		ld.level = theLevel;
		ld.isIndividualLevel = true;
		// Matches the three coins placed below.
		ld.numberOfCoinsInLevel = 3;
		ld.timeGoal = 20;
		ld.goalSound = Clip("goal");
		GameObject audio = Make("Audio Manager");
		Add<AudioSource>(audio);
		AudioManager am = Add<AudioManager>(audio);
		am.coinSound = Clip("coin");
		am.gemSound = Clip("gem");
		am.goalSound = Clip("goal");
		Add<DynamicObjectManager>(Make("Dynamic Object Manager"));
		Navigator().useOnlyPauseMenu = true;

		// The ground (top at y -1), a wall to jump off at the left, a pit of insta-death below, spikes on the
		// ground and above the start
		Block("Ground", 30, -1.5f, 80, 1);
		Block("Wall", -6, 4, 1, 12);
		Zone("Pit", 30, -13, 100, 2).layer = k.LAYER_INSTADEATH;
		Zone("Spikes", 26, -0.75f, 1, 0.5f).layer = k.LAYER_HAZARDS;
		Zone("Ceiling Spikes", 2, 3, 1, 0.5f).layer = k.LAYER_HAZARDS;
		for (int i = 0; i < 3; i++)
		{
			// Coins sit at x 4, 6 and 8. The first two are at y -0.25, just above the ground top
			// at -1; the third is raised to y 2.
			Add<Coin>(Zone("Coin " + (i + 1), 4 + 2 * i, i == 2 ? 2 : -0.25f, 0.5f, 0.5f));
		}
		Add<Star>(Zone("Star", 14, -0.25f, 0.5f, 0.5f));
		CheckpointAt(1, 18);
		CameraShiftZone shift = Add<CameraShiftZone>(Zone("Camera Shift Zone", 22, 1, 4, 4));
		shift.useY = true;
		shift.yTarget = -1;
		// Later levels hold the parts before their goal
		float goalX = theLevel > 1 ? PartsX + 35 : 34;
		// With PartsX 56, a later level's goal stands at x 91, on the parts ground just short of
		// the parts wall at 92.5. Level 1's goal at 34 stays on this level's own ground, which
		// runs from x -10 to 70.
		Add<Goal>(Zone("Goal", goalX, 0.5f, 1, 3));
		Add<exSpriteAnimation>(Make("Goal Empty", goalX, 0.5f));
		Add<exSpriteAnimation>(Make("Goal BG Empty", goalX, 0.5f));

		// This spawn is made before LevelParts(null) below, and that call, given no player, looks
		// up a CharacterSpawn to find the player prefab.
		PlayerSpawn(-0.5f, -1, LevelPlayer());
		if (theLevel > 1)
		{
			// and, before them, the third checkpoint
			CheckpointAt(3, 30);
			LevelParts(null);
		}
		// Passing false gives the Input Director only Horizontal and Jump. The Up and Down dummies
		// it would otherwise look up are made only inside LevelParts.
		TouchInputs(false);
	}

	/// <summary>
	/// theUseReset reaches only the Game Over reload button; the pause menu's reload prefab keeps
	/// its default.
	/// </summary>
	static void LevelUI(GameObject theUi, bool theUseReset)
	{
		Add<CoinDisplay>(Text("Coin Display", theUi).gameObject);
		Add<TimeDisplay>(Text("Time Display", theUi).gameObject);
		Add<TimeGoalDisplay>(Text("Time Goal Display", theUi).gameObject);
		GameObject star = Make("Star Display", 0, 4, 0, theUi);
		GameObject lit = Make("Star Display On", 0, 0, 0, star);
		Add<exSpriteAnimation>(lit);
		Add<StarDisplay>(star).selectedImage = lit;
		UIButton<PauseButton>("Pause Button", 6, 4, theUi);

		// The pause menu lays its buttons out in pixels (220 wide); a scale of 1/32 fits that to this camera
		GameObject pause = Make("Pause Menu", 0, 0, 0, theUi);
		pause.transform.localScale = new Vector3(1 / 32f, 1 / 32f, 1);
		PauseMenu pm = Add<PauseMenu>(pause);
		// These buttons have no parent and become prefabs that the pause menu holds, rather than
		// objects placed in the UI.
		pm.refreshButton = Prefab(UIButton<ReloadButton>("Reload Button", 0, 0, null).gameObject);
		pm.homeButton = Prefab(UIButton<HomeButton>("Home Button", 0, 0, null).gameObject);
		AudioButton sound = UIButton<AudioButton>("Audio Button", 0, 0, null);
		sound.offSprite = Make("Audio Off", 0, 0, 0, sound.gameObject);
		pm.audioButton = Prefab(sound.gameObject);
		pm.backButton = Prefab(UIButton<UnpauseButton>("Back Button", 0, 0, null).gameObject);

		GameObject over = Make("Game Over Menu", 0, -2, 0, theUi);
		GameOverMenu gom = Add<GameOverMenu>(over);
		gom.titleObject = Text("Game Over Title", over).gameObject;
		gom.goalObject = Text("Game Over Goals", over).gameObject;
		gom.timeObject = Text("Game Over Time", over).gameObject;
		gom.enemyObject = Text("Game Over Kills", over).gameObject;
		ReloadButton reload = UIButton<ReloadButton>("Game Over Reload", -2, 0, over);
		reload.useReset = theUseReset;
		gom.reloadButton = reload.gameObject;
		gom.homeButton = UIButton<HomeButton>("Game Over Home", 2, 0, over).gameObject;
		// Links the two Game Over buttons both ways, so right from Reload reaches Home and left
		// from Home returns to Reload.
		reload.GetComponent<MenuNavigatableItem>().menuRight = gom.homeButton;
		gom.homeButton.GetComponent<MenuNavigatableItem>().menuLeft = gom.reloadButton;
	}

	/// <summary>A checkpoint as the level import leaves it, a clone named "Checkpoint N(Clone)". Its lines are made
	/// first, so that they have started when the checkpoint reads their colours.</summary>
	static void CheckpointAt(int theId, float theX)
	{
		GameObject[] lines = { CheckpointLine("Check", theX), CheckpointLine("Inner", theX), CheckpointLine("Middle", theX), CheckpointLine("Outer", theX), CheckpointLine("Far Out", theX) };
		// The id goes into the clone-style name; for example, id 3 gives "Checkpoint 3(Clone)".
		GameObject go = Zone("Checkpoint " + theId + "(Clone)", theX, 0, 1, 2);
		foreach (GameObject line in lines)
		{
			line.transform.parent = go.transform;
		}
		Add<AudioSource>(go);
		Checkpoint cp = Add<Checkpoint>(go);
		cp.id = theId;
		cp.checkpointAudio = Clip("checkpoint");
		cp.checkObject = lines[0];
		cp.innerObject = lines[1];
		cp.middleObject = lines[2];
		cp.outerObject = lines[3];
		cp.farOutObject = lines[4];
		cp.animationObject = Make("Checkpoint Animation", 0, 0, 0, go);
		// An empty frame list, so this animator has no frames to play.
		Add<TweenAnimator>(cp.animationObject).frames = new TweenAnimator.Frame[0];
	}

	static GameObject CheckpointLine(string theName, float theX)
	{
		GameObject go = Make(theName, theX, 0);
		VectorObject v = Add<VectorObject>(go);
		v.lineData = Blank();
		v.lineMaterial = new Material();
		v.lineMaterial.color = Color.red;
		v.useInstantiatedMaterial = true;
		return go;
	}

	/// <summary>Blank art: a vector shape of no points.</summary>
	static TextAsset Blank()
	{
		return TextAsset.FromBytes("blank", new byte[0]);
	}

	/// <summary>The player prefab, jumping twice and off walls, with an animated body and death and its sounds.</summary>
	static GameObject LevelPlayer()
	{
		PlayerActions actions = Player(Make("Player"), 0.6f, 1, true, true);
		GameObject player = actions.gameObject;
		Add<AudioSource>(player);
		CharacterVectorAnimator animator = Add<CharacterVectorAnimator>(player);
		animator.characterObjects = new[] { LevelBody("Body", player, 0) };
		animator.jumpSound = Clip("jump");
		animator.doubleJumpSound = Clip("double jump");
		animator.landSound = Clip("land");
		// The death body defaults to clip index 5, which is "Kill" in clips.
		actions.deathAnimation.GetComponent<DeathAnimation>().characterObjects = new[] { LevelBody("Death Body", actions.deathAnimation, 5) };
		return Prefab(player);
	}

	/// <summary>
	/// Order matters: LevelBody sets loop only for indices 0 and 1 (Idle and Walk), and default
	/// clips are chosen by index.
	/// </summary>
	static readonly string[] clips = { "Idle", "Walk", "Jump", "Fall", "Double Jump", "Kill" };

	static GameObject LevelBody(string theName, GameObject theParent, int theDefaultClip)
	{
		GameObject go = Make(theName, 0, 0, 0, theParent);
		VectorAnimation va = Add<VectorAnimation>(go);
		va.defaultAnimation = theDefaultClip;
		va.animations = new VectorAnimation.Animation[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			va.animations[i] = new VectorAnimation.Animation();
			va.animations[i].name = clips[i];
			va.animations[i].loop = i < 2;
			va.animations[i].frames = new[] { Blank() };
		}
		return go;
	}

	/// <summary>The result of a finished level, and Next Level, Play and Home.</summary>
	static void ResultScene()
	{
		Persistent();
		MainCamera();
		GameObject ui = UI();
		InputDirector input = Add<InputDirector>(Make("Input Director"));
		input.axes = new InputDirector.Axis[0];
		input.buttonAxes = new InputDirector.ButtonAxis[0];
		MenuDirector md = Add<MenuDirector>(Make("Menu Director"));
		md.isIndividualLevel = true;
		md.homeLevel = HomeScene;

		LevelResultMenu menu = Add<LevelResultMenu>(Make("Level Result Menu", 0, 2, 0, ui));
		menu.diamondDisplay = ResultBadge("Diamond Display", menu.gameObject);
		menu.emeraldDisplay = ResultBadge("Emerald Display", menu.gameObject);
		menu.rubyDisplay = ResultBadge("Ruby Display", menu.gameObject);
		menu.timeDisplayObject = Text("Result Time", menu.gameObject).gameObject;
		menu.clockDisplayObject = Text("Result Goal Time", menu.gameObject).gameObject;
		menu.coinDisplayObject = Text("Result Coins", menu.gameObject).gameObject;

		GameObject next = UIButton<NextLevelButton>("Next Level Button", 4, -3, ui).gameObject;
		GameObject play = UIButton<PlayButton>("Play Button", 0, -3, ui).gameObject;
		GameObject home = UIButton<HomeButton>("Home Button", -4, -3, ui).gameObject;
		// Chains the buttons Home, Play and Next in a row for left and right navigation; the two
		// ends get no outer neighbour.
		home.GetComponent<MenuNavigatableItem>().menuRight = play;
		play.GetComponent<MenuNavigatableItem>().menuLeft = home;
		play.GetComponent<MenuNavigatableItem>().menuRight = next;
		next.GetComponent<MenuNavigatableItem>().menuLeft = play;
		// Selection starts on Next Level.
		Navigator().target = next;
	}

	static GameObject ResultBadge(string theName, GameObject theParent)
	{
		GameObject go = Make(theName, 0, 0, 0, theParent);
		// The child named "<name> On", such as "Ruby Display On", is the badge's selected image.
		Add<MenuStateIndicator>(go).selectedImage = Make(theName + " On", 0, 0, 0, go);
		return go;
	}
}
