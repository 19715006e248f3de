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
	public static void RegisterAll(string firstScene)
	{
		Engine.RegisterScene("preload", () => Preload(firstScene));
		RegisterMenus();
		RegisterLevels();
		RegisterParts();
		RegisterEndless();
		RegisterArena();
		RegisterJumper();
		RegisterImport();
	}

	static void Preload(string firstScene)
	{
		Persistent();
		Add<Preload>(Make("Preload")).firstLevel = firstScene;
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
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
		}
		else
		{
			go.transform.position = new Vector3(x, y, z);
		}
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>A box collider of a size, solid or a trigger.</summary>
	public static BoxCollider Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Takes an object tree out of the scene so that it serves as a prefab.</summary>
	public static GameObject Prefab(GameObject go)
	{
		return Engine.MakePrefab(go);
	}

	/// <summary>A solid block of the environment.</summary>
	static GameObject Block(string name, float x, float y, float width, float height, GameObject parent = null)
	{
		GameObject go = Make(name, x, y, 0, parent);
		go.layer = k.LAYER_ENVIRONMENT;
		Box(go, width, height, false);
		return go;
	}

	/// <summary>A trigger box.</summary>
	static GameObject Zone(string name, float x, float y, float width, float height, GameObject parent = null)
	{
		GameObject go = Make(name, x, y, 0, parent);
		Box(go, width, height, true);
		return go;
	}

	/// <summary>A tagged trigger box.</summary>
	static GameObject Mark(string name, float x, float y, float width, float height, string tag, GameObject parent = null)
	{
		GameObject go = Zone(name, x, y, width, height, parent);
		go.tag = tag;
		return go;
	}

	/// <summary>A display: an object with an exSpriteFont, whose text changes show in the output.</summary>
	public static exSpriteFont Text(string name, GameObject parent = null)
	{
		return Add<exSpriteFont>(Make(name, 0, 0, 0, parent));
	}

	/// <summary>The main camera, 10 in front of a point, and the Screen Resolution that the scripts check.</summary>
	static GameObject MainCamera(float x = 0, float y = 0, string name = "Main Camera")
	{
		GameObject cam = Make(name, x, y, -10);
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
	static void Fade(GameObject parent)
	{
		GameObject fade = Make("Screen Fade", 0, 0, 0, parent);
		GameObject sprite = Make("Fade Sprite", 0, 0, 0, fade);
		Add<GUITexture>(sprite).color = Color.black;
		Add<ScreenFade>(fade).fadeSprite = sprite;
	}

	/// <summary>A menu button with its navigation item, a box to click and its selected and highlighted looks.</summary>
	static T UIButton<T>(string name, float x, float y, GameObject parent, float width = 1.5f, float height = 1) where T : MenuButton
	{
		GameObject go = Zone(name, x, y, width, height, parent);
		T button = Add<T>(go);
		Add<MenuNavigatableItem>(go);
		button.selectedObject = Make(name + " Selected", 0, 0, 0, go);
		button.highlightedObject = Make(name + " Highlighted", 0, 0, 0, go);
		return button;
	}

	static MenuNavigator Navigator()
	{
		MenuNavigator navigator = Add<MenuNavigator>(Make("Menu Navigator"));
		navigator.navigatorIsOn = true;
		return navigator;
	}

	/// <summary>The Level Director with its audio: the scenes it goes on and home to, and its death sound.</summary>
	static LevelDirector Director(string next, string home, string death = "death")
	{
		GameObject go = Make("Level Director");
		Add<AudioSource>(go);
		LevelDirector director = Add<LevelDirector>(go);
		director.nextLevel = next;
		director.homeLevel = home;
		director.deathSound = Clip(death);
		return director;
	}

	/// <summary>An Input Director with a Button under it for each end of the axes named and one for the button axis.</summary>
	static InputDirector Inputs(string button, params string[] axes)
	{
		GameObject go = Make("Input Director");
		InputDirector input = Add<InputDirector>(go);
		input.axes = new InputDirector.Axis[axes.Length];
		for (int a = 0; a < axes.Length; a++)
		{
			input.axes[a] = Axis(axes[a], InputButton(axes[a] + " Positive", go), InputButton(axes[a] + " Negative", go));
		}
		input.buttonAxes = ButtonAxes(button, InputButton(button + " Button", go));
		return input;
	}

	/// <summary>An on-screen button the Input Director turns on and off; the keys are read instead.</summary>
	static GameObject InputButton(string name, GameObject parent)
	{
		return Add<Button>(Make(name, 0, 0, 0, parent)).gameObject;
	}

	static InputDirector.Axis Axis(string name, GameObject positive, GameObject negative)
	{
		InputDirector.Axis axis = new InputDirector.Axis();
		axis.name = name;
		axis.positive = positive;
		axis.negative = negative;
		return axis;
	}

	/// <summary>The button axes of an Input Director: the one named, read from a button.</summary>
	static InputDirector.ButtonAxis[] ButtonAxes(string name, GameObject button)
	{
		InputDirector.ButtonAxis axis = new InputDirector.ButtonAxis();
		axis.name = name;
		axis.button = button;
		return new[] { axis };
	}

	/// <summary>Where the player prefab comes into the level, looking right.</summary>
	static void PlayerSpawn(float x, float y, GameObject prefab)
	{
		CharacterSpawn spawn = Add<CharacterSpawn>(Make("Player Spawn", x, y));
		spawn.characterPrefab = prefab;
		spawn.isPlayer = true;
		spawn.lookLeft = false;
	}

	/// <summary>A player of a width and height: a CharacterController walking by Platformer2D, the Player Trigger
	/// through which it is hurt, and a Death Animation.</summary>
	static PlayerActions Player(GameObject go, float width, float height, bool doubleJump, bool wallJump)
	{
		go.tag = "Player";
		go.layer = k.LAYER_PLAYER;
		CharacterController controller = Add<CharacterController>(go);
		controller.height = height;
		controller.radius = width / 2;
		Add<Rigidbody>(go).isKinematic = true;
		Platformer2D platformer = Add<Platformer2D>(go);
		platformer.useDoubleJump = doubleJump;
		platformer.useWallJump = wallJump;
		PlayerActions actions = Add<PlayerActions>(go);
		GameObject trigger = Zone("Player Trigger", 0, 0, width, height, go);
		trigger.tag = "player trigger";
		trigger.layer = k.LAYER_PLAYER;
		Add<PlayerTrigger>(trigger);
		actions.deathAnimation = Make("Death Animation", 0, 0, 0, go);
		Add<DeathAnimation>(actions.deathAnimation).characterObjects = new GameObject[0];
		return actions;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>A file of data/ as a TextAsset.</summary>
	public static TextAsset Data(string file)
	{
		return TextAsset.FromBytes(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(Path.Combine(DataFolder(), file)));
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
