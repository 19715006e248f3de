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
		LevelDirector director = Add<LevelDirector>(Make("Level Director"));
		Add<AudioSource>(director.gameObject);
		director.nextLevel = "Endless Result";
		director.homeLevel = "Main Menu";
		director.deathSound = Clip("death");
		EndlessInput();
		Add<ScreenResolution>(Make("Screen Resolution"));
		GameObject fade = Make("Screen Fade");
		Add<ScreenFade>(fade).fadeSprite = Add<GUITexture>(Make("Fade Sprite", 0, 0, 0, fade)).gameObject;
		Add<CoinDisplay>(Text("Coin Display").gameObject);
		Add<ScoreDisplay>(Text("Score Display").gameObject);
		Make("Pause Menu");
		Make("Game Over Menu");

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

		GameObject player = EndlessPlayer();
		GameObject camera = Make("Main Camera", 0, 0, -10);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<Camera2DPlatformer>(camera).target = player.transform;

		GameObject start = Make("Starting Environment");
		Add<StartingEnvironment>(start);
		Box(Make("Floor", 20, -1.5f, 0, start), 80, 1, false).gameObject.layer = k.LAYER_ENVIRONMENT;
		for (int i = 0; i < 3; i++)
		{
			Add<Coin>(Box(Make("Coin " + (i + 1), 8 + 4 * i, 0, 0, start), 1, 1, true).gameObject);
		}
		Add<Star>(Box(Make("Star", 24, 0, 0, start), 1, 1, true).gameObject);

		// Past the starting floor the run falls into this pit.
		Box(Make("Death Zone", 0, -30, 0), 4000, 1, true).gameObject.layer = k.LAYER_INSTADEATH;

		GameObject wall = Make("Wall", -15, 0, 0);
		Add<Wall>(wall).player = player;
		Box(wall, 2, 1000, true);
		wall.layer = k.LAYER_INSTADEATH;
	}

	/// <summary>The keyboard axes and the jump button, each with its on-screen button.</summary>
	static void EndlessInput()
	{
		GameObject input = Make("Input Director");
		InputDirector director = Add<InputDirector>(input);
		InputDirector.Axis horizontal = new InputDirector.Axis();
		horizontal.name = "Horizontal";
		horizontal.positive = Add<Button>(Make("Right Button", 0, 0, 0, input)).gameObject;
		horizontal.negative = Add<Button>(Make("Left Button", 0, 0, 0, input)).gameObject;
		InputDirector.ButtonAxis jump = new InputDirector.ButtonAxis();
		jump.name = "Jump";
		jump.button = Add<Button>(Make("Jump Button", 0, 0, 0, input)).gameObject;
		director.axes = new[] { horizontal };
		director.buttonAxes = new[] { jump };
		Add<Camera>(Make("UI Camera"));
	}

	static GameObject EndlessPlayer()
	{
		GameObject player = Make("Player");
		player.layer = k.LAYER_PLAYER;
		Add<CharacterController>(player);
		Add<Rigidbody>(player).isKinematic = true;
		Platformer2D platformer = Add<Platformer2D>(player);
		platformer.useDoubleJump = true;
		PlayerActions actions = Add<PlayerActions>(player);
		GameObject death = Make("Death Animation", 0, 0, 0, player);
		Add<DeathAnimation>(death).characterObjects = new GameObject[0];
		actions.deathAnimation = death;
		GameObject trigger = Make("Player Trigger", 0, 0, 0, player);
		trigger.tag = "player trigger";
		Box(trigger, 1, 2, true);
		Add<PlayerTrigger>(trigger);
		return player;
	}

	/// <summary>A pooled block: a solid box that goes back to its chunk when it falls behind the destroyer.</summary>
	static GameObject ChunkBlock()
	{
		GameObject block = Make("Block");
		block.layer = k.LAYER_ENVIRONMENT;
		Box(block, 1, 1, false);
		Add<ChunkTile>(block);
		return Prefab(block);
	}

	/// <summary>A chunk kind: ChunkInfo filled from a Tiled map, sized by one parser and filled by a second.</summary>
	static GameObject ChunkObject(string name, string map)
	{
		GameObject go = Make(name);
		Add<ChunkInfo>(go);
		ChunkParser size = Add<ChunkParser>(go);
		size.tileMap = Data(map);
		size.createSpace = true;
		ChunkParser fill = Add<ChunkParser>(go);
		fill.tileMap = size.tileMap;
		fill.fillOutInfo = true;
		return go;
	}

	static ChunkDirector.Room[] ChunkRooms(GameObject chunk)
	{
		ChunkDirector.Room room = new ChunkDirector.Room();
		room.chunkObject = chunk;
		room.chunkInfo = chunk.GetComponent<ChunkInfo>();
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
