using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the editor's scenes would hold them: the objects the scripts find by
/// name, with their components and public fields set as an inspector would set them. No game logic.
/// Each part of the game registers its scenes from a file of its own.
/// </summary>
public static partial class Scenes
{
	/// <summary>Registers every scene; preload leads to firstScene.</summary>
	public static void RegisterAll(string theFirstScene)
	{
		Engine.RegisterScene("preload", () => Preload(theFirstScene));
		RegisterMenus();
		RegisterLevels();
		RegisterParts();
		RegisterEndless();
		RegisterArena();
		RegisterJumper();
		RegisterImport();
	}

	static void Preload(string theFirstScene)
	{
		Persistent();
		Add<Preload>(Make("Preload")).firstLevel = theFirstScene;
	}

	/// <summary>Game Director, Music Player and iCade Manager: each scene holds a copy, and only the first lives on.</summary>
	public static void Persistent()
	{
		GameDirector gameDirector = Add<GameDirector>(Make("Game Director"));
		gameDirector.levels = new int[] { k.WORLD_ONE_LEVELS };
		Add<MusicPlayer>(Make("Music Player"));
		Add<iCadeManager>(Make("iCade Manager"));
	}

	/// <summary>A new object at a position, under a parent when one is given.</summary>
	public static GameObject Make(string theName, float theX = 0, float theY = 0, float theZ = 0, GameObject theParent = null)
	{
		GameObject go = new GameObject(theName);
		if (theParent != null)
		{
			go.transform.parent = theParent.transform;
			go.transform.localPosition = new Vector3(theX, theY, theZ);
		}
		else
		{
			go.transform.position = new Vector3(theX, theY, theZ);
		}
		return go;
	}

	public static T Add<T>(GameObject theObject) where T : Component
	{
		return theObject.AddComponent<T>();
	}

	/// <summary>A box collider of a size, solid or a trigger.</summary>
	public static BoxCollider Box(GameObject theObject, float theWidth, float theHeight, bool theTrigger)
	{
		BoxCollider box = theObject.AddComponent<BoxCollider>();
		box.size = new Vector3(theWidth, theHeight, 1);
		box.isTrigger = theTrigger;
		return box;
	}

	/// <summary>Takes an object tree out of the scene so that it serves as a prefab.</summary>
	public static GameObject Prefab(GameObject theObject)
	{
		return Engine.MakePrefab(theObject);
	}

	/// <summary>A solid block of the environment.</summary>
	static GameObject Block(string theName, float theX, float theY, float theWidth, float theHeight, GameObject theParent = null)
	{
		GameObject go = Make(theName, theX, theY, 0, theParent);
		go.layer = k.LAYER_ENVIRONMENT;
		Box(go, theWidth, theHeight, false);
		return go;
	}

	/// <summary>A trigger box.</summary>
	static GameObject Zone(string theName, float theX, float theY, float theWidth, float theHeight, GameObject theParent = null)
	{
		GameObject go = Make(theName, theX, theY, 0, theParent);
		Box(go, theWidth, theHeight, true);
		return go;
	}

	/// <summary>A tagged trigger box.</summary>
	static GameObject Mark(string theName, float theX, float theY, float theWidth, float theHeight, string theTag, GameObject theParent = null)
	{
		GameObject go = Zone(theName, theX, theY, theWidth, theHeight, theParent);
		go.tag = theTag;
		return go;
	}

	/// <summary>A display: an object with an exSpriteFont, whose text changes show in the output.</summary>
	public static exSpriteFont Text(string theName, GameObject theParent = null)
	{
		return Add<exSpriteFont>(Make(theName, 0, 0, 0, theParent));
	}

	/// <summary>The main camera, 10 in front of a point, and the Screen Resolution that the scripts check.</summary>
	static GameObject MainCamera(float theX = 0, float theY = 0, string theName = "Main Camera")
	{
		GameObject cam = Make(theName, theX, theY, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<ScreenResolution>(Make("Screen Resolution"));
		return cam;
	}

	/// <summary>The UI camera, far from the level so that its rays only meet the UI, and the UI it sees, with the Screen Fade.</summary>
	static GameObject UI()
	{
		Add<Camera>(Make("UI Camera", 1000, 0, -10)).depth = 1;
		GameObject ui = Make("UI", 1000, 0, 0);
		Fade(ui);
		return ui;
	}

	/// <summary>A Screen Fade and the black sprite it fades.</summary>
	static void Fade(GameObject theParent)
	{
		GameObject fade = Make("Screen Fade", 0, 0, 0, theParent);
		GameObject sprite = Make("Fade Sprite", 0, 0, 0, fade);
		Add<GUITexture>(sprite).color = Color.black;
		Add<ScreenFade>(fade).fadeSprite = sprite;
	}

	/// <summary>A menu button with its navigation item, a box to click and its selected and highlighted looks.</summary>
	static T UIButton<T>(string theName, float theX, float theY, GameObject theParent, float theWidth = 1.5f, float theHeight = 1) where T : MenuButton
	{
		GameObject go = Zone(theName, theX, theY, theWidth, theHeight, theParent);
		T button = Add<T>(go);
		Add<MenuNavigatableItem>(go);
		button.selectedObject = Make(theName + " Selected", 0, 0, 0, go);
		button.highlightedObject = Make(theName + " Highlighted", 0, 0, 0, go);
		return button;
	}

	static MenuNavigator Navigator()
	{
		MenuNavigator navigator = Add<MenuNavigator>(Make("Menu Navigator"));
		navigator.navigatorIsOn = true;
		return navigator;
	}

	/// <summary>The Level Director with its audio: the scenes it goes on and home to, and its death sound.</summary>
	static LevelDirector Director(string theNext, string theHome, string theDeath = "death")
	{
		GameObject go = Make("Level Director");
		Add<AudioSource>(go);
		LevelDirector director = Add<LevelDirector>(go);
		director.nextLevel = theNext;
		director.homeLevel = theHome;
		director.deathSound = Clip(theDeath);
		return director;
	}

	/// <summary>An Input Director with a Button under it for each end of the axes named and one for the button axis.</summary>
	static InputDirector Inputs(string theButton, params string[] theAxes)
	{
		GameObject go = Make("Input Director");
		InputDirector input = Add<InputDirector>(go);
		input.axes = new InputDirector.Axis[theAxes.Length];
		for (int a = 0; a < theAxes.Length; a++)
		{
			input.axes[a] = Axis(theAxes[a], InputButton(theAxes[a] + " Positive", go), InputButton(theAxes[a] + " Negative", go));
		}
		input.buttonAxes = ButtonAxes(theButton, InputButton(theButton + " Button", go));
		return input;
	}

	/// <summary>An on-screen button the Input Director turns on and off; the keys are read instead.</summary>
	static GameObject InputButton(string theName, GameObject theParent)
	{
		return Add<Button>(Make(theName, 0, 0, 0, theParent)).gameObject;
	}

	static InputDirector.Axis Axis(string theName, GameObject thePositive, GameObject theNegative)
	{
		InputDirector.Axis axis = new InputDirector.Axis();
		axis.name = theName;
		axis.positive = thePositive;
		axis.negative = theNegative;
		return axis;
	}

	/// <summary>The button axes of an Input Director: the one named, read from a button.</summary>
	static InputDirector.ButtonAxis[] ButtonAxes(string theName, GameObject theButton)
	{
		InputDirector.ButtonAxis axis = new InputDirector.ButtonAxis();
		axis.name = theName;
		axis.button = theButton;
		return new[] { axis };
	}

	/// <summary>Where the player prefab comes into the level, looking right.</summary>
	static void PlayerSpawn(float theX, float theY, GameObject thePrefab)
	{
		CharacterSpawn spawn = Add<CharacterSpawn>(Make("Player Spawn", theX, theY));
		spawn.characterPrefab = thePrefab;
		spawn.isPlayer = true;
		spawn.lookLeft = false;
	}

	/// <summary>A player of a width and height: a CharacterController walking by Platformer2D, the Player Trigger
	/// through which it is hurt, and a Death Animation.</summary>
	static PlayerActions Player(GameObject theObject, float theWidth, float theHeight, bool theDoubleJump, bool theWallJump)
	{
		theObject.tag = "Player";
		theObject.layer = k.LAYER_PLAYER;
		CharacterController controller = Add<CharacterController>(theObject);
		controller.height = theHeight;
		controller.radius = theWidth / 2;
		Add<Rigidbody>(theObject).isKinematic = true;
		Platformer2D platformer = Add<Platformer2D>(theObject);
		platformer.useDoubleJump = theDoubleJump;
		platformer.useWallJump = theWallJump;
		PlayerActions actions = Add<PlayerActions>(theObject);
		GameObject trigger = Zone("Player Trigger", 0, 0, theWidth, theHeight, theObject);
		trigger.tag = "player trigger";
		trigger.layer = k.LAYER_PLAYER;
		Add<PlayerTrigger>(trigger);
		actions.deathAnimation = Make("Death Animation", 0, 0, 0, theObject);
		Add<DeathAnimation>(actions.deathAnimation).characterObjects = new GameObject[0];
		return actions;
	}

	public static AudioClip Clip(string theName)
	{
		AudioClip clip = new AudioClip();
		clip.name = theName;
		return clip;
	}

	/// <summary>A file of data/ as a TextAsset.</summary>
	public static TextAsset Data(string theFile)
	{
		return TextAsset.FromBytes(Path.GetFileNameWithoutExtension(theFile), File.ReadAllBytes(Path.Combine(DataFolder(), theFile)));
	}

	static string DataFolder()
	{
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			if (File.Exists(Path.Combine(dir.FullName, "Assembly-CSharp.csproj")))
			{
				return Path.Combine(dir.FullName, "data");
			}
		}
		return "data";
	}
}
