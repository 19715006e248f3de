using UnityEngine;

public static partial class Scenes
{
	static void RegisterImport()
	{
		Engine.RegisterScene("Level Import", LevelImport);
	}

	/// <summary>The level designer's scene: LevelGenerator builds data/level.tmx from the tiles of data/level-tiles.xml.</summary>
	static void LevelImport()
	{
		// The parents a previous import left, which LevelGenerator replaces
		foreach (string parent in new[] { "Grid Parent", "Export Parent", "Curtain Parent", "Collider Parent" })
		{
			Make(parent);
		}
		// The tile prefabs, at the paths the tileset info names
		GameObject block = Make("Block");
		Box(block, 1, 1, false);
		Engine.RegisterResource("Tiles/Block", Prefab(block));
		GameObject ledge = Make("Ledge");
		Make("Ledge Art", 0, 0, 0, ledge);
		Box(Make("collider", 0, 0, 0, ledge), 1, 0.25f, false);
		Engine.RegisterResource("Tiles/Ledge", Prefab(ledge));
		GameObject checkpoint = Make("Checkpoint 1");
		Box(checkpoint, 1, 2, true);
		Engine.RegisterResource("Tiles/Checkpoint 1", Prefab(checkpoint));
		LevelGenerator generator = Add<LevelGenerator>(Make("Level Generator"));
		generator.levelData = Data("level.tmx");
		generator.tileInfo = new TextAsset[] { Data("level-tiles.xml") };
		generator.exportColliders = true;
		generator.colliderMaterial = new Material();
		Add<RandomForCodes>(Make("Random For Codes"));
	}
}
