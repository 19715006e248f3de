using UnityEngine;

public static partial class Scenes
{
	/// <summary>Where the parts begin: past the walkway of level 1's layout.</summary>
	const float PartsX = 56;

	static void RegisterParts()
	{
		Engine.RegisterScene("Parts Test", PartsTest);
	}

	/// <summary>A bare level to try the parts in: directors, cameras and a player at the start of the parts.</summary>
	static void PartsTest()
	{
		Persistent();
		MainCamera(PartsX, 3);
		UI();
		Director("Parts Test", "Parts Test");
		Add<CoinDisplay>(Text("Coin Display").gameObject);
		Make("Pause Menu");
		Make("Game Over Menu");
		Make("Pause Button");
		LevelParts(Player(At("Player", 0, 0.5f), 0.6f, 1, false, false).gameObject);
		TouchInputs(true);
	}

	/// <summary>The touch buttons and the Input Director reading them for Horizontal and Jump, and for Vertical
	/// the dummies when asked.</summary>
	static void TouchInputs(bool theVertical)
	{
		GameObject left = TouchButton("Left Touch", 0.02f);
		GameObject right = TouchButton("Right Touch", 0.18f);
		GameObject jump = TouchButton("Jump Touch", 0.8f);
		InputDirector input = Add<InputDirector>(Make("Input Director"));
		InputDirector.Axis horizontal = Axis("Horizontal", right, left);
		input.axes = theVertical ? new[] { horizontal, Axis("Vertical", GameObject.Find("Up Dummy"), GameObject.Find("Down Dummy")) } : new[] { horizontal };
		input.buttonAxes = ButtonAxes("Jump", jump);
	}

	/// <summary>An object at a point of the parts area, x counted from PartsX.</summary>
	static GameObject At(string theName, float theX, float theY, float theZ = 0)
	{
		return Make(theName, PartsX + theX, theY, theZ);
	}

	/// <summary>
	/// The platforms, scenery, enemies, hazards and other inputs of a platformer level, on ground of their own
	/// (top at y 0) from PartsX - 16 to PartsX + 36. A player walking right from PartsX meets the curtain,
	/// the UFO trigger, the wind, the crumbling platform, the spike and the skull; walking left, the flying
	/// enemy. The ground enemy patrols at PartsX + 27. The player (null when a CharacterSpawn makes it, and
	/// then its prefab) gets the ExternalMovement that the wind pushes.
	/// </summary>
	static void LevelParts(GameObject thePlayer)
	{
		CharacterSpawn spawn = (CharacterSpawn)Object.FindObjectOfType(typeof(CharacterSpawn));
		thePlayer = thePlayer ?? (spawn ? spawn.characterPrefab : null);
		if (thePlayer != null)
		{
			Add<ExternalMovement>(thePlayer);
		}
		Block("Parts Ground", PartsX + 10, -0.5f, 52, 1);

		// Platforms, above the walkway; the bobbing one's lowest point is within a double jump
		GameObject bobbing = Block("Moving Platform", PartsX + 1, 5, 2, 0.5f);
		bobbing.tag = "Moving Platform";
		Add<MovingPlatform>(bobbing).useMovement = true;
		Add<MovingPlatformInnerTrigger>(Zone("Inner Trigger", 0, 0.5f, 2, 0.5f, bobbing));
		MoveTwoTargets shuttle = Add<MoveTwoTargets>(Block("Shuttle Platform", PartsX + 3, 10, 2, 0.5f));
		shuttle.target1 = At("Shuttle Target 1", 3, 10).transform;
		shuttle.target2 = At("Shuttle Target 2", 7, 10).transform;
		shuttle.easeType = "";
		shuttle.target1Delay = shuttle.target2Delay = 0.5f;
		MoveAlongPath path = Add<MoveAlongPath>(Block("Path Platform", PartsX - 1, 11, 2, 0.5f));
		path.targets = new GameObject[] { At("Path Point 1", -1, 11), At("Path Point 2", -1, 13), At("Path Point 3", 1, 13) };
		path.speed = 3;
		JumpingHazard jumper = Add<JumpingHazard>(Block("Jumping Hazard", PartsX - 8, 9, 1, 0.5f));
		jumper.gameObject.layer = k.LAYER_HAZARDS;
		jumper.target1 = At("Jump Low", -8, 9).transform;
		jumper.target2 = At("Jump High", -8, 11).transform;
		GameObject crumbling = Block("Crumbling Platform", PartsX + 13, 3.5f, 2, 0.5f);
		Add<AudioSource>(crumbling);
		Add<PlatformCrumbling>(crumbling).fallAudio = Clip("crumble");
		Add<PlatformTrigger>(Zone("Crumble Trigger", PartsX + 13, 1, 1, 2)).platform = crumbling;
		Add<MoveTrigger>(Zone("Wind Zone", PartsX + 9, 1, 2, 2)).moveSpeed = new Vector3(4, 0, 0);

		// Scenery
		Shape(At("Scenery Shape", -2, 2));
		VectorParent blocks = Add<VectorParent>(At("Block Lines", 0, 0));
		blocks.objectTag = "Block";
		blocks.lineData = Blank();
		At("Block 1", -6, 0.5f).tag = "Block";
		At("Block 2", -7, 0.5f).tag = "Block";
		BackgroundVector background = Add<BackgroundVector>(At("Background", 0, 3, 10));
		background.lineData = Blank();
		background.topColor = Color.blue;
		background.bottomColor = Color.black;
		Add<StarField>(At("Star Field", 0, 0)).numberOfStars = 20;
		At("Star Min", -30, -5, 20);
		At("Star Max", 36, 20, 30);
		Add<Laser>(At("Laser", 0, 15));
		GameObject curtain = At("Curtain", 4.5f, 4);
		Make("Curtain Tile 1", -1, 0, 0, curtain);
		Make("Curtain Tile 2", 1, 0, 0, curtain);
		Add<Curtain>(curtain).water = At("Curtain Water", 4.5f, -2);
		Add<CurtainController>(Zone("Curtain Room", PartsX + 4.5f, 1, 5, 2)).curtain = curtain;
		UFOAnimation ufo = Add<UFOAnimation>(At("UFO", 3, 6));
		ufo.target1 = At("UFO Target 1", 3, 5).transform;
		ufo.target2 = At("UFO Target 2", 6, 5).transform;
		ufo.target3 = At("UFO Target 3", 6, 6).transform;
		ufo.target4 = At("UFO Target 4", 7, 6).transform;
		ufo.target5 = At("UFO Target 5", 20, 15).transform;
		Add<AnimationTrigger>(Zone("UFO Trigger", PartsX + 3.5f, 1, 1, 2)).target = ufo.gameObject;
		TweenAnimator tween = Add<TweenAnimator>(At("Tween Sign", -3, 7));
		tween.playOnStart = tween.loop = true;
		tween.frames = new TweenAnimator.Frame[] { new TweenAnimator.Frame(), new TweenAnimator.Frame(), new TweenAnimator.Frame() };
		foreach (TweenAnimator.Frame frame in tween.frames)
		{
			frame.useTarget = false;
			frame.moveTime = 0.5f;
		}
		tween.frames[1].positionDelta = new Vector3(0, 1, 0);
		tween.frames[2].positionDelta = new Vector3(1, 0, 0);

		// Enemies and hazards
		GameObject deathPrefab = Make("Enemy Death");
		Add<DeathAnimation>(deathPrefab).characterObjects = new GameObject[0];
		Prefab(deathPrefab);
		GameObject walker = Enemy("Ground Enemy", 0, 0, false);
		BasicEnemyLogic logic = Add<BasicEnemyLogic>(walker);
		logic.vector = walker.transform.Find("Enemy Shape").gameObject;
		logic.deathAnimation = deathPrefab;
		GameObject manager = At("Enemy Manager", 27, 1);
		Add<BasicEnemyManager>(manager).enemyPrefab = Prefab(walker);
		Add<EnemyGizmo>(manager);
		Mark("left boundry", -3.5f, 0, 0.5f, 2, "left boundry", manager).AddComponent<LeftGizmo>();
		Mark("right boundry", 3.5f, 0, 0.5f, 2, "right boundry", manager).AddComponent<RightGizmo>();
		GameObject lava = Zone("Lava", PartsX + 25, 0.25f, 1, 0.5f);
		lava.layer = k.LAYER_HAZARDS;
		Add<MeshRenderer>(lava);
		Add<Lava>(lava).speed = 0.5f;
		Add<DumbEnemyLogic>(Enemy("Dumb Enemy", 33, 1, false)).moveLeft = false;
		Block("Parts Wall", PartsX + 36.5f, 2, 1, 4);
		GameObject flyer = Enemy("Flying Enemy", 0, 0, true);
		FlyingEnemyLogic flying = Add<FlyingEnemyLogic>(flyer);
		flying.vector = flyer.transform.Find("Enemy Shape").gameObject;
		flying.deathAnimation = deathPrefab;
		GameObject range = Make("Flying Enemy Trigger", 0, 0, 0, flyer);
		SphereCollider sphere = Add<SphereCollider>(range);
		sphere.radius = 6;
		sphere.isTrigger = true;
		Add<FlyingEnemyTrigger>(range);
		// Its spawner makes it at (-11, 3) and replaces it on a reset
		Add<CharacterSpawn>(At("Flying Enemy Spawn", -11.5f, 2.25f)).characterPrefab = Prefab(flyer);
		FallingSpike spike = Add<FallingSpike>(Shape(At("Falling Spike", 16.5f, 6)));
		spike.fallSpeed = -10;
		spike.fallAudio = Clip("spike");
		Add<AudioSource>(spike.gameObject);
		Box(spike.gameObject, 1, 8, true).center = new Vector3(0, -4, 0);
		Hazard(Make("Spike Tip", 0, 0, 0, spike.gameObject), 1);
		FlyingSkull skull = Add<FlyingSkull>(Zone("Flying Skull", PartsX + 21, 1, 4, 4));
		skull.fallSpeed = -6;
		Hazard(Make("Skull Bones", 0, 0, 0, skull.gameObject), 1);
		Flame flame = Add<Flame>(At("Flame", -2.5f, 5));
		Add<AudioSource>(flame.gameObject);
		flame.flameAudio = Clip("flame");
		flame.inner = Animated(Make("Flame Inner", 0, 0, 0, flame.gameObject));
		flame.outer = Animated(Make("Flame Outer", 0, 0, 0, flame.gameObject));
		flame.collider = Hazard(Make("Flame Collider", 0, 0, 0, flame.gameObject), 1);
		flame.startDelay = 0.5f;
		Shooter shooter = Add<Shooter>(At("Shooter", -5, 3));
		Add<AudioSource>(shooter.gameObject);
		shooter.shotDirection = Vector3.up;
		shooter.chargeVectorObject = Shape(Make("Shooter Charge", 0, 0, 0, shooter.gameObject));
		shooter.chargeMaterial = new Material();
		shooter.unchargedMaterial = new Material();
		shooter.chargeSound = Clip("charge");
		shooter.fireSound = Clip("fire");
		GameObject bullet = Hazard(Shape(Make("Bullet")), 0.25f);
		Add<Rigidbody>(bullet).isKinematic = true;
		Add<Bullet>(bullet);
		Gun gun = Add<Gun>(Make("Gun", 0, 0, 0, shooter.gameObject));
		gun.bulletPrefab = Prefab(bullet);
		gun.numberOfBulletsToInstantiate = 2;
		shooter.weapon = gun.gameObject;
		Block("Shooter Ceiling", PartsX - 5, 6.5f, 2, 0.5f);

		// Other inputs: on-screen buttons, and a Controller2D character on a ledge of its own
		Add<ButtonDummy>(OnScreen("Up Dummy", 0.5f));
		Add<ButtonDummy>(OnScreen("Down Dummy", 0.35f));
		GameObject uiCamera = GameObject.Find("UI Camera");
		GameObject fire = Make("Fire Button", -6.5f, 4, 10, uiCamera);
		Box(fire, 1, 1, false);
		Button3d button3d = Add<Button3d>(fire);
		button3d.enabledObject = Make("Fire Pressed", 0, 0, 0, fire);
		button3d.disabledObject = Make("Fire Released", 0, 0, 0, fire);
		button3d.uiCamera = uiCamera ? uiCamera.GetComponent<Camera>() : null;
		Add<Controller2D>(At("Controller2D Runner", 0, 21));
		Block("Runner Ledge", PartsX, 19.5f, 10, 0.5f);
	}

	/// <summary>An object drawn from a blank vector shape.</summary>
	static GameObject Shape(GameObject theObject)
	{
		Add<VectorObject>(theObject).lineData = Blank();
		return theObject;
	}

	static GameObject Animated(GameObject theObject)
	{
		VectorAnimation.Animation burn = new VectorAnimation.Animation();
		burn.name = "Burn";
		burn.loop = true;
		burn.frames = new TextAsset[] { Blank() };
		Add<VectorAnimation>(theObject).animations = new VectorAnimation.Animation[] { burn };
		return theObject;
	}

	static GameObject Hazard(GameObject theObject, float theSize)
	{
		Box(theObject, theSize, theSize, true);
		theObject.layer = k.LAYER_HAZARDS;
		return theObject;
	}

	/// <summary>A Platformer2D character steered by its logic; a flyer ignores gravity.</summary>
	static GameObject Enemy(string theName, float theX, float theY, bool theFlies)
	{
		GameObject enemy = At(theName, theX, theY);
		enemy.layer = k.LAYER_ENEMIES;
		Add<CharacterController>(enemy);
		Add<Rigidbody>(enemy).isKinematic = true;
		Platformer2D body = Add<Platformer2D>(enemy);
		body.userControlled = false;
		body.walkSpeed = 2;
		body.useFlight = theFlies;
		body.flightSpeed = new Vector3(3, 3, 0);
		Shape(Make("Enemy Shape", 0, 0, 0, enemy));
		return enemy;
	}

	/// <summary>A button that swaps to its pressed texture, on a 64 px GUI texture at a point of the screen's bottom edge.</summary>
	static GameObject TouchButton(string theName, float theX)
	{
		GameObject go = OnScreen(theName, theX);
		Add<ButtonGUITexture>(go).enabledTexture = new Texture2D();
		return go;
	}

	static GameObject OnScreen(string theName, float theX)
	{
		GameObject go = Make(theName, theX, 0.02f);
		GUITexture texture = Add<GUITexture>(go);
		texture.texture = new Texture2D();
		texture.pixelInset = new Rect(0, 0, 64, 64);
		return go;
	}
}
