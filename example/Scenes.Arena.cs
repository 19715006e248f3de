using UnityEngine;

public static partial class Scenes
{
	static void RegisterArena()
	{
		Engine.RegisterScene("Ball Arena", BallArena);
	}

	/// <summary>The arena: a floor between walls, a net on the right, a bumper under the third ball spawn point.</summary>
	static void BallArena()
	{
		Persistent();
		ArenaHud();
		ModeBasics();
		LevelDirector director = Add<LevelDirector>(Make("Level Director"));
		director.isIndividualLevel = true;
		director.nextLevel = "Ball Arena";
		director.homeLevel = "Main Menu";
		director.deathSound = Clip("Death");
		Add<AudioSource>(director.gameObject);

		Block("Floor", 0, -4.5f, 17, 1);
		Block("Left Wall", -8, 0, 1, 10);
		Block("Right Wall", 8, 0, 1, 10);
		ArenaMark("Bounds", 0, 0, 20, 16, "Bounds");
		Add<Net>(ArenaMark("Net", 7, -3, 1, 2, "Net"));
		ArenaMark("Left Boundry", -7.25f, -3, 0.5f, 2, "left boundry");
		ArenaMark("Right Boundry", 6.25f, -3, 0.5f, 2, "right boundry");
		Add<Bumper>(Block("Bumper", 3, -1, 2, 0.5f)).bumpAnimation = ArenaEffect("Bump", 0.3f);

		CharacterSpawn spawn = Add<CharacterSpawn>(Make("Player Spawn", -6.5f, -4.25f));
		spawn.characterPrefab = ArenaPlayer();
		spawn.isPlayer = true;
		spawn.lookLeft = false;

		Make("Name Min", -5, 2);
		Make("Name Max", 5, 4);
		BallManager balls = Add<BallManager>(Make("Ball Manager"));
		balls.ballNameSpawn = Make("Ball Name Spawn", 0, 4.5f);
		GameObject label = Make("Ball Name");
		Add<exSpriteFont>(label);
		Add<BallNameDisplay>(label);
		balls.ballNamePrefab = Prefab(label);
		balls.ballPrefabs = new[] { ArenaBall("Ball", false), ArenaBall("Bomb", true) };
		balls.spawnPoints = new[] { Make("Ball Spawn 1", 0, 2).transform, Make("Ball Spawn 2", -3, 2).transform, Make("Ball Spawn 3", 3, 2).transform };

		EnemyManager enemies = Add<EnemyManager>(Make("Enemy Manager"));
		enemies.smallEnemyPrefab = ArenaEnemy("Small Enemy", 1, 2);
		enemies.fastSmallEnemyPrefab = ArenaEnemy("Fast Small Enemy", 1, 4);
		enemies.largeEnemyPrefab = ArenaEnemy("Large Enemy", 1.5f, 1.5f);
		enemies.fastLargeEnemyPrefab = ArenaEnemy("Fast Large Enemy", 1.5f, 3);
		enemies.flyingEnemyPrefab = ArenaFlyer();
		EnemyManager.SpawnPoint point = new EnemyManager.SpawnPoint();
		point.transform = Make("Enemy Spawn", 4.5f, 1).transform;
		point.lookLeft = true;
		enemies.spawnPoints = new[] { point };
		enemies.flyingSpawnPoints = new[] { Make("Flying Spawn", 0, 4).transform };
		enemies.difficultyLevels = new[] { ArenaWave(1, 3, 4, 1, 0, 0), ArenaWave(3, 2, 3, 2, 1, 0.3f), ArenaWave(10, 1, 2, 3, 2, 0.5f) };
	}

	/// <summary>The main camera, Screen Resolution and an Input Director with its on-screen buttons (the arena and the jumper).</summary>
	static void ModeBasics()
	{
		Add<Camera>(Make("Main Camera", 0, 0, -10)).tag = "MainCamera";
		Add<ScreenResolution>(Make("Screen Resolution"));
		InputDirector input = Add<InputDirector>(Make("Input Director"));
		input.axes = new[] { ArenaAxis("Horizontal"), ArenaAxis("Vertical") };
		input.buttonAxes = new[] { new InputDirector.ButtonAxis() };
		input.buttonAxes[0].name = "Jump";
		input.buttonAxes[0].button = ArenaButton("Jump Button");
	}

	static InputDirector.Axis ArenaAxis(string name)
	{
		InputDirector.Axis axis = new InputDirector.Axis();
		axis.name = name;
		axis.positive = ArenaButton(name + " Positive");
		axis.negative = ArenaButton(name + " Negative");
		return axis;
	}

	/// <summary>An on-screen button the Input Director turns on and off; the keys are read instead.</summary>
	static GameObject ArenaButton(string name)
	{
		GameObject go = Make(name);
		Add<Button>(go);
		return go;
	}

	/// <summary>The displays and menus of a level, its Game Over menu reloading in reset mode, and the goal count.</summary>
	static void ArenaHud()
	{
		LevelUI(LevelCameras(), true);
		Add<GoalDisplay>(Text("Goal Display").gameObject);
		MenuNavigator navigator = Add<MenuNavigator>(Make("Menu Navigator"));
		navigator.navigatorIsOn = true;
		navigator.useOnlyPauseMenu = true;
	}

	/// <summary>A tagged trigger box.</summary>
	static GameObject ArenaMark(string name, float x, float y, float width, float height, string tag)
	{
		GameObject go = LevelZone(name, x, y, width, height);
		go.tag = tag;
		return go;
	}

	/// <summary>An effect prefab that removes itself after a delay.</summary>
	static GameObject ArenaEffect(string name, float delay)
	{
		GameObject go = Make(name);
		Add<TimedDestroy>(go).delay = delay;
		return Prefab(go);
	}

	/// <summary>A blank vector drawing under a parent.</summary>
	static GameObject ArenaVector(GameObject parent)
	{
		GameObject go = Make("Vector", 0, 0, 0, parent);
		Add<VectorObject>(go).lineData = Blank();
		return go;
	}

	/// <summary>A ball prefab: a plain ball, or a bomb that hisses and explodes.</summary>
	static BallManager.BallInfo ArenaBall(string name, bool bomb)
	{
		GameObject go = Make(name);
		go.tag = "Ball";
		go.layer = k.LAYER_BALLS;
		Box(go, 1, 1, false);
		Add<Rigidbody>(go).drag = 1;
		Ball ball;
		if (bomb)
		{
			Bomb b = Add<Bomb>(go);
			Add<AudioSource>(go);
			b.hissAudio = Clip("Hiss");
			b.vector = ArenaVector(go);
			GameObject blast = Make("Explosion");
			blast.tag = "Explosion";
			blast.layer = k.LAYER_HAZARDS;
			Box(blast, 3, 3, true);
			Add<TimedDestroy>(blast).delay = 0.5f;
			b.explosionObject = Prefab(blast);
			ball = b;
		}
		else
		{
			ball = Add<Ball>(go);
		}
		ball.goalAnimationPrefab = ArenaEffect("Goal Burst", 1);
		BallManager.BallInfo info = new BallManager.BallInfo();
		info.name = name;
		info.prefab = Prefab(go);
		return info;
	}

	/// <summary>The player: a CharacterController walking by Platformer2D, killed through its PlayerTrigger.</summary>
	static GameObject ArenaPlayer()
	{
		GameObject go = Make("Player");
		go.tag = "Player";
		go.layer = k.LAYER_PLAYER;
		CharacterController controller = Add<CharacterController>(go);
		controller.height = 1;
		Add<Rigidbody>(go).isKinematic = true;
		Add<Platformer2D>(go);
		PlayerActions actions = Add<PlayerActions>(go);
		actions.pushPower = 6;
		GameObject trigger = Make("Player Trigger", 0, 0, 0, go);
		Box(trigger, 0.8f, 0.8f, true).size = Vector3.one * 0.8f;
		Add<PlayerTrigger>(trigger);
		GameObject death = Make("Death Animation", 0, 0, 0, go);
		Add<DeathAnimation>(death).characterObjects = new GameObject[0];
		actions.deathAnimation = death;
		return Prefab(go);
	}

	/// <summary>A walking enemy that a ball kills through its EnemyTrigger.</summary>
	static GameObject ArenaEnemy(string name, float size, float speed)
	{
		GameObject go = ArenaEnemyBody(name, size);
		Platformer2D body = Add<Platformer2D>(go);
		body.userControlled = false;
		body.walkSpeed = speed;
		BasicEnemyLogic logic = Add<BasicEnemyLogic>(go);
		logic.vector = ArenaVector(go);
		logic.deathAnimation = ArenaEffect("Enemy Death", 0.5f);
		return Prefab(go);
	}

	/// <summary>A flying enemy that chases a player coming within its range.</summary>
	static GameObject ArenaFlyer()
	{
		GameObject go = ArenaEnemyBody("Flying Enemy", 1);
		Platformer2D body = Add<Platformer2D>(go);
		body.userControlled = false;
		body.useFlight = true;
		body.flightSpeed = new Vector3(2, 2, 0);
		FlyingEnemyLogic logic = Add<FlyingEnemyLogic>(go);
		logic.vector = ArenaVector(go);
		logic.deathAnimation = ArenaEffect("Enemy Death", 0.5f);
		GameObject range = Make("Chase Range", 0, 0, 0, go);
		Box(range, 0, 0, true).size = Vector3.one * 24;
		Add<FlyingEnemyTrigger>(range);
		return Prefab(go);
	}

	/// <summary>An enemy's body: a kinematic CharacterController with the trigger through which balls kill it.</summary>
	static GameObject ArenaEnemyBody(string name, float size)
	{
		GameObject go = Make(name);
		go.layer = k.LAYER_ENEMIES;
		CharacterController controller = Add<CharacterController>(go);
		controller.height = size;
		controller.radius = size / 2;
		Add<Rigidbody>(go).isKinematic = true;
		GameObject trigger = Make("Enemy Trigger", 0, 0, 0, go);
		// A cube, so that it still reaches past the body when Platformer2D turns the enemy
		Box(trigger, 0, 0, true).size = Vector3.one * (size + 0.4f);
		Add<EnemyTrigger>(trigger).enemy = go;
		return go;
	}

	/// <summary>A difficulty level: its spawn times, fixed numbers of small and large enemies, and one chance for the rest.</summary>
	static EnemyManager.DifficultyLevel ArenaWave(int goalsToNextLevel, float minTime, float maxTime, int small, int large, float chance)
	{
		EnemyManager.DifficultyLevel wave = new EnemyManager.DifficultyLevel();
		wave.goalsToNextLevel = goalsToNextLevel;
		wave.spawnMinTime = minTime;
		wave.spawnMaxTime = maxTime;
		wave.minSmallEnemies = wave.maxSmallEnemies = small;
		wave.minLargeEnemies = wave.maxLargeEnemies = large;
		wave.flyingEnemyChance = wave.fastSmallChance = wave.fastLargeChance = chance;
		return wave;
	}
}
