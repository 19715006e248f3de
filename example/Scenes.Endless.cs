using UnityEngine;

public static partial class Scenes
{
	static void RegisterEndless()
	{
		Engine.RegisterScene("Endless", Endless);
		Engine.RegisterScene("Endless Result", EndlessResult);
	}

	/// <summary>The endless run: a starting floor under the chunk map, the wall behind the player.</summary>
	static void Endless()
	{
		Persistent();
		Director("Endless Result", "Main Menu");
		Inputs("Jump", "Horizontal");
		GameObject ui = UI();
		LevelUI(ui, false);
		Add<ScoreDisplay>(Text("Score Display", ui).gameObject);
		Navigator().useOnlyPauseMenu = true;

		// The chunks: each room and hall kind reads its tile map in two passes, then one Chunk lays out every cell.
		Engine.RegisterResource("Chunks/Block", ChunkBlock());
		GameObject room = ChunkObject("Room Chunk", "Chunk Room.tmx");
		GameObject hall = ChunkObject("Hall Chunk", "Chunk Hall.tmx");
		GameObject chunk = Make("Chunk");
		Add<Chunk>(chunk).tileInfo = Data("Chunk Tiles.xml");
		ChunkDirector chunks = Add<ChunkDirector>(Make("Chunk Director"));
		chunks.chunk1Object = chunk;
		chunks.finalRoom = room;
		chunks.room1 = chunks.room1Left = chunks.room1MiddleX = chunks.room1Right = ChunkRooms(room);
		chunks.hallCross = chunks.hallVertical = chunks.hallHorizontal = chunks.hallUDL = chunks.hallUDR = chunks.hallLRU = chunks.hallLRD = ChunkRooms(hall);
		chunks.hallUp = chunks.hallDown = chunks.hallUL = chunks.hallUR = chunks.hallDL = chunks.hallDR = ChunkRooms(hall);

		GameObject player = Player(Make("Player"), 1, 2, true, false).gameObject;
		Add<Camera2DPlatformer>(MainCamera()).target = player.transform;

		GameObject start = Make("Starting Environment");
		Add<StartingEnvironment>(start);
		Block("Floor", 20, -1.5f, 80, 1, start);
		for (int i = 0; i < 3; i++)
		{
			Add<Coin>(Zone("Coin " + (i + 1), 8 + 4 * i, 0, 1, 1, start));
		}
		Add<Star>(Zone("Star", 24, 0, 1, 1, start));

		// Past the starting floor the run falls into this pit.
		Zone("Death Zone", 0, -30, 4000, 1).layer = k.LAYER_INSTADEATH;

		GameObject wall = Zone("Wall", -15, 0, 2, 1000);
		wall.layer = k.LAYER_INSTADEATH;
		Add<Wall>(wall).player = player;
	}

	/// <summary>A pooled block: a solid box that goes back to its chunk when it falls behind the destroyer.</summary>
	static GameObject ChunkBlock()
	{
		GameObject block = Block("Block", 0, 0, 1, 1);
		Add<ChunkTile>(block);
		return Prefab(block);
	}

	/// <summary>A chunk kind: ChunkInfo filled from a Tiled map, sized by one parser and filled by a second.</summary>
	static GameObject ChunkObject(string theName, string theMap)
	{
		GameObject go = Make(theName);
		Add<ChunkInfo>(go);
		ChunkParser size = Add<ChunkParser>(go);
		size.tileMap = Data(theMap);
		size.createSpace = true;
		ChunkParser fill = Add<ChunkParser>(go);
		fill.tileMap = size.tileMap;
		fill.fillOutInfo = true;
		return go;
	}

	static ChunkDirector.Room[] ChunkRooms(GameObject theChunk)
	{
		ChunkDirector.Room room = new ChunkDirector.Room();
		room.chunkObject = theChunk;
		room.chunkInfo = theChunk.GetComponent<ChunkInfo>();
		return new[] { room };
	}

	/// <summary>The result of a run: the pickups, the longest run and the scores.</summary>
	static void EndlessResult()
	{
		Persistent();
		EndlessLevelResultMenu menu = Add<EndlessLevelResultMenu>(Make("Endless Result Menu"));
		menu.coinDisplayObject = Text("Coin Count", menu.gameObject).gameObject;
		menu.diamondDisplayObject = Text("Diamond Count", menu.gameObject).gameObject;
		menu.emeraldDisplayObject = Text("Emerald Count", menu.gameObject).gameObject;
		menu.rubyDisplayObject = Text("Ruby Count", menu.gameObject).gameObject;
		Add<LongestRunDisplay>(Text("Longest Run Display").gameObject);
		HiScoreDisplay hiScore = Add<HiScoreDisplay>(Text("Hi Score Display").gameObject);
		hiScore.newHiScoreDisplay = Make("New Hi Score", 0, 0, 0, hiScore.gameObject);
		Add<ScoreDisplay>(Text("Score Display").gameObject).isInMenu = true;
	}
}
