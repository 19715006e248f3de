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

	/// <summary>A display: an object with an exSpriteFont, whose text changes show in the output.</summary>
	public static exSpriteFont Text(string name, GameObject parent = null)
	{
		return Add<exSpriteFont>(Make(name, 0, 0, 0, parent));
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
