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
		// The displays and menus of a level, its Game Over menu reloading in reset mode, and the goal count
		LevelUI(UI(), true);
		Add<GoalDisplay>(Text("Goal Display").gameObject);
		Navigator().useOnlyPauseMenu = true;
		MainCamera();
		Inputs("Jump", "Horizontal", "Vertical");
		Director("Ball Arena", "Main Menu", "Death").isIndividualLevel = true;

		Block("Floor", 0, -4.5f, 17, 1);
		Block("Left Wall", -8, 0, 1, 10);
		Block("Right Wall", 8, 0, 1, 10);
		Mark("Bounds", 0, 0, 20, 16, "Bounds");
		Add<Net>(Mark("Net", 7, -3, 1, 2, "Net"));
		Mark("Left Boundry", -7.25f, -3, 0.5f, 2, "left boundry");
		Mark("Right Boundry", 6.25f, -3, 0.5f, 2, "right boundry");
		Add<Bumper>(Block("Bumper", 3, -1, 2, 0.5f)).bumpAnimation = ArenaEffect("Bump", 0.3f);

		// The player pushes balls harder, and its trigger is smaller than its body
		PlayerActions player = Player(Make("Player"), 1, 1, false, false);
		player.pushPower = 6;
		player.transform.Find("Player Trigger").GetComponent<BoxCollider>().size = Vector3.one * 0.8f;
		PlayerSpawn(-6.5f, -4.25f, Prefab(player.gameObject));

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

	/// <summary>An effect prefab that removes itself after a delay.</summary>
	static GameObject ArenaEffect(string theName, float theDelay)
	{
		GameObject go = Make(theName);
		Add<TimedDestroy>(go).delay = theDelay;
		return Prefab(go);
	}

	/// <summary>A ball prefab: a plain ball, or a bomb that hisses and explodes.</summary>
	static BallManager.BallInfo ArenaBall(string theName, bool theBomb)
	{
		GameObject go = Make(theName);
		go.tag = "Ball";
		go.layer = k.LAYER_BALLS;
		Box(go, 1, 1, false);
		Add<Rigidbody>(go).drag = 1;
		Ball ball;
		if (theBomb)
		{
			Bomb b = Add<Bomb>(go);
			Add<AudioSource>(go);
			b.hissAudio = Clip("Hiss");
			b.vector = Shape(Make("Vector", 0, 0, 0, go));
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
		info.name = theName;
		info.prefab = Prefab(go);
		return info;
	}

	/// <summary>A walking enemy that a ball kills through its EnemyTrigger.</summary>
	static GameObject ArenaEnemy(string theName, float theSize, float theSpeed)
	{
		GameObject go = ArenaEnemyBody(theName, theSize);
		Platformer2D body = Add<Platformer2D>(go);
		body.userControlled = false;
		body.walkSpeed = theSpeed;
		BasicEnemyLogic logic = Add<BasicEnemyLogic>(go);
		logic.vector = Shape(Make("Vector", 0, 0, 0, go));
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
		logic.vector = Shape(Make("Vector", 0, 0, 0, go));
		logic.deathAnimation = ArenaEffect("Enemy Death", 0.5f);
		GameObject range = Make("Chase Range", 0, 0, 0, go);
		Box(range, 0, 0, true).size = Vector3.one * 24;
		Add<FlyingEnemyTrigger>(range);
		return Prefab(go);
	}

	/// <summary>An enemy's body: a kinematic CharacterController with the trigger through which balls kill it.</summary>
	static GameObject ArenaEnemyBody(string theName, float theSize)
	{
		GameObject go = Make(theName);
		go.layer = k.LAYER_ENEMIES;
		CharacterController controller = Add<CharacterController>(go);
		controller.height = theSize;
		controller.radius = theSize / 2;
		Add<Rigidbody>(go).isKinematic = true;
		GameObject trigger = Make("Enemy Trigger", 0, 0, 0, go);
		// A cube, so that it still reaches past the body when Platformer2D turns the enemy
		Box(trigger, 0, 0, true).size = Vector3.one * (theSize + 0.4f);
		Add<EnemyTrigger>(trigger).enemy = go;
		return go;
	}

	/// <summary>A difficulty level: its spawn times, fixed numbers of small and large enemies, and one chance for the rest.</summary>
	static EnemyManager.DifficultyLevel ArenaWave(int theGoalsToNextLevel, float theMinTime, float theMaxTime, int theSmall, int theLarge, float theChance)
	{
		EnemyManager.DifficultyLevel wave = new EnemyManager.DifficultyLevel();
		wave.goalsToNextLevel = theGoalsToNextLevel;
		wave.spawnMinTime = theMinTime;
		wave.spawnMaxTime = theMaxTime;
		wave.minSmallEnemies = wave.maxSmallEnemies = theSmall;
		wave.minLargeEnemies = wave.maxLargeEnemies = theLarge;
		wave.flyingEnemyChance = wave.fastSmallChance = wave.fastLargeChance = theChance;
		return wave;
	}
}
