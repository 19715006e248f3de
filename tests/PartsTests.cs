/*
 * Plays the "Parts Test" scene through the input script and checks each kind of level part by what
 * it does: positions that move, objects that turn active, sounds printed to the output, and
 * messages caught by small components added at run time. TouchCounter and MoveRecorder are
 * attached to scene objects so that the messages those objects get by name are counted or kept.
 * Objects are found by name, and X gives horizontal positions relative to x 56, the scale that
 * every X threshold uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The platforms, scenery, inputs, enemies and hazards of a platformer level, in the "Parts Test" scene.</summary>
public class PartsTests : Game
{
	// Counts the TouchDown messages a button sends itself.
	class TouchCounter : MonoBehaviour
	{
		public int downs;

		void TouchDown()
		{
			downs++;
		}
	}

	// Keeps the horizontal moves an enemy's logic sends its body.
	class MoveRecorder : MonoBehaviour
	{
		/// <summary>
		/// Every value is kept in order, repeats included, so a test can look for one direction
		/// among many moves.
		/// </summary>
		public List<float> moves = new List<float>();

		void NPCMoveHorizontal(float theInput)
		{
			moves.Add(theInput);
		}
	}

	static Vector3 At(string theName)
	{
		return GameObject.Find(theName).transform.position;
	}

	static float X(string theName)
	{
		// All thresholds checked with X use this shifted scale, not world x.
		return At(theName).x - 56;
	}

	int Count(string theText)
	{
		// Splitting gives one more piece than there are matches: two "Sound: spike" lines give
		// three pieces, so the count is 2.
		return Output.Split(theText).Length - 1;
	}

	[Fact]
	public void PlatformsMoveAndTheWindPushes()
	{
		Start("Parts Test");
		string[] platforms = { "Moving Platform", "Shuttle Platform", "Path Platform", "Jumping Hazard" };
		// Starting positions are taken before any steps so each part can be checked for having
		// moved.
		Vector3[] before = Array.ConvertAll(platforms, At);
		Play("20", "100 Horizontal=1", "15");
		for (int i = 0; i < platforms.Length; i++)
		{
			Assert.NotEqual(before[i], At(platforms[i]));
		}
		float idle = X("Player");
		// No input is given for these 8 steps, so the player's rise of more than 0.4 in X comes
		// from the scene, not from walking.
		Play("8");
		Assert.True(X("Player") > idle + 0.4f);
		Play("60 Horizontal=1");
		Assert.Contains("Sound: crumble", Output);
		Assert.True(At("Crumbling Platform").y < 3);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SceneryIsDrawnAndCurtainsAndTweensPlay()
	{
		Start("Parts Test");
		GameObject shape = GameObject.Find("Scenery Shape");
		// Each drawn line is found as a GameObject named "Vector " plus its line name, one of them
		// built from the shape's instance id.
		foreach (string line in new[] { "Vector " + shape.GetInstanceID(), "Vector durrr", "Vector Points", "Vector hi" })
		{
			Assert.NotNull(GameObject.Find(line));
		}
		Assert.Equal("Background", GameObject.Find("Vector Background Vector").transform.parent.name);
		Vector3 ufo = At("UFO");
		Vector3 sign = At("Tween Sign");
		Play("20", "60 Horizontal=1");
		Assert.True(At("Curtain Tile 1").z < 0);
		Assert.True(At("Curtain Water").y < -2);
		Assert.NotEqual(ufo, At("UFO"));
		Assert.NotEqual(sign, At("Tween Sign"));
		// Left within half a second of opening, the curtain closes whole
		GameObject curtain = GameObject.Find("Curtain");
		curtain.SendMessage("TurnOn");
		Play("90");
		curtain.SendMessage("TurnOff");
		// The curtain is turned on again after only 6 steps off; the 120 steps that follow must
		// leave both tiles back at z 0.
		Play("6");
		curtain.SendMessage("TurnOn");
		Play("120");
		Assert.Equal(0, At("Curtain Tile 1").z);
		Assert.Equal(0, At("Curtain Tile 2").z);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OnScreenButtonsPressWithTheMouse()
	{
		Start("Parts Test");
		GUITexture jump = GameObject.Find("Jump Touch").guiTexture;
		Texture released = jump.texture;
		TouchCounter jumps = jump.gameObject.AddComponent<TouchCounter>();
		ButtonDummy dummy = GameObject.Find("Up Dummy").GetComponent<ButtonDummy>();
		TouchCounter dummies = dummy.gameObject.AddComponent<TouchCounter>();
		TouchCounter fires = GameObject.Find("Fire Button").AddComponent<TouchCounter>();
		// Five steps holding the mouse on Jump send TouchDown once and show the enabled texture;
		// the empty step after releases it.
		Play("5 mouse=400,30");
		Assert.Same(jump.GetComponent<ButtonGUITexture>().enabledTexture, jump.texture);
		Assert.Equal(1, jumps.downs);
		Play("1");
		Assert.Same(released, jump.texture);
		Play("5 mouse=260,30", "1");
		// The dummy button sends itself no TouchDown when pressed.
		Assert.Equal(0, dummies.downs);
		Play("5 mouse=32,288", "1");
		Assert.Equal(1, fires.downs);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ICadeMessagesAndController2DMove()
	{
		Start("Parts Test");
		// A jump starts the level; then a flying player rises with Vertical
		Play("20", "1 Jump", "60");
		GameObject player = GameObject.Find("Player");
		player.SendMessage("FlightBegin");
		float y = player.transform.position.y;
		Play("30 Vertical=1");
		Assert.True(player.transform.position.y > y + 0.2f);
		player.SendMessage("FlightEnd");
		// "iCade Right" with true keeps the player moving right with no keyboard input; with false
		// it lets go before the runner is driven left by Horizontal.
		Messenger.Broadcast("iCade On");
		Messenger<bool>.Broadcast("iCade Right", true);
		Play("30");
		Assert.True(X("Player") > 1);
		float runner = X("Controller2D Runner");
		Messenger<bool>.Broadcast("iCade Right", false);
		Play("30 Horizontal=-1");
		Assert.True(X("Controller2D Runner") < runner - 1);
		// A copy of a tuned Controller2D keeps its settings
		Controller2D tuned = GameObject.Find("Controller2D Runner").GetComponent<Controller2D>();
		tuned.movement.runSpeed = 4;
		// The copy is made after runSpeed is set, so 4 shows the setting travels with Instantiate.
		Assert.Equal(4, ((GameObject)UnityEngine.Object.Instantiate(tuned.gameObject)).GetComponent<Controller2D>().movement.runSpeed);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EnemiesWalkTurnRespawnAndChase()
	{
		Start("Parts Test");
		Play("20", "10 Horizontal=-1");
		// A flyer out of the player's range entering a left boundary is sent back right
		GameObject flying = GameObject.Find("Flying Enemy(Clone)");
		MoveRecorder recorder = flying.AddComponent<MoveRecorder>();
		GameObject boundary = new GameObject("Test Boundary");
		// The trigger is placed on the flyer itself, so it is entered on the next steps; a
		// recorded move of 1 is the push to the right.
		boundary.transform.position = flying.transform.position;
		boundary.tag = "left boundry";
		boundary.AddComponent<BoxCollider>().isTrigger = true;
		Play("2");
		Assert.Contains(1f, recorder.moves);
		float dumb = X("Dumb Enemy");
		List<float> walk = new List<float>();
		// The ground enemy is sampled every 30 steps until it is gone or 12 samples are taken;
		// fewer than 12 shows it died, and the samples show it walked right and then back left.
		for (int i = 0; i < 12 && GameObject.Find("Ground Enemy(Clone)"); i++)
		{
			walk.Add(X("Ground Enemy(Clone)"));
			Play("30");
		}
		Assert.True(walk.Count < 12 && walk[2] > walk[0] && walk[walk.Count - 1] < walk[2]);
		Assert.NotNull(GameObject.Find("Enemy Death(Clone)"));
		Assert.True(X("Dumb Enemy") > dumb + 1);
		Play("240");
		Assert.Null(GameObject.Find("Ground Enemy(Clone)"));
		// It is gone after 240 more steps and back within 60 more, which is the respawn.
		Play("60");
		Assert.NotNull(GameObject.Find("Ground Enemy(Clone)"));

		float flyer = X("Flying Enemy(Clone)");
		Play("40 Horizontal=-1", "1");
		// While the player is still out of range the flyer stays where it was; after 40 more steps
		// left and 30 idle it has moved right.
		Assert.Equal(flyer, X("Flying Enemy(Clone)"));
		Play("40 Horizontal=-1", "30");
		Assert.True(X("Flying Enemy(Clone)") > flyer + 0.5f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASpawnerNearTheScreenAtTheStartSpawnsOnce()
	{
		Start("Parts Test");
		Play("10");
		int before = UnityEngine.Object.FindObjectsOfType(typeof(FlyingEnemyLogic)).Length;
		// Viewport x 1.35 is just past the screen's right edge, the near-screen case the spawner
		// must still spawn for exactly once.
		Vector3 near = Camera.main.ViewportToWorldPoint(new Vector3(1.35f, 0.5f, 10));
		GameObject go = new GameObject("Near Spawn");
		// The object stays inactive while its spawn fields are set, so CharacterSpawn starts only
		// once they are in place.
		go.active = false;
		go.transform.position = new Vector3(near.x, near.y, 0);
		CharacterSpawn spawn = go.AddComponent<CharacterSpawn>();
		spawn.characterPrefab = GameObject.Find("Flying Enemy Spawn").GetComponent<CharacterSpawn>().characterPrefab;
		spawn.respawnWhileOffScreen = true;
		go.active = true;
		Play("10");
		Assert.Equal(before + 1, UnityEngine.Object.FindObjectsOfType(typeof(FlyingEnemyLogic)).Length);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HazardsDropFlameAndScroll()
	{
		Start("Parts Test");
		// The flame's collider object cycles: off after 20 steps, on after 40, off again after
		// 100.
		GameObject flame = GameObject.Find("Flame").GetComponent<Flame>().collider;
		Material lava = GameObject.Find("Lava").renderer.material;
		Play("20");
		Assert.False(flame.active);
		Play("20");
		Assert.True(flame.active);
		Play("60");
		Assert.False(flame.active);
		// Over these 100 steps the lava material's texture offset has scrolled past 0.5.
		Assert.True(lava.mainTextureOffset.x > 0.5f);
		Play("200 Horizontal=1");
		// Exactly one spike sound: the falling spike drops once.
		Assert.Equal(1, Count("Sound: spike"));
		Assert.True(At("Falling Spike").y < 6);
		Play("50 Horizontal=1");
		Assert.True(X("Flying Skull") < 21);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShooterChargesAndFiresPooledBullets()
	{
		Start("Parts Test");
		HashSet<Bullet> bullets = new HashSet<Bullet>();
		float highest = 0;
		for (int i = 0; i < 360; i++)
		{
			Play("1");
			foreach (Bullet b in UnityEngine.Object.FindObjectsOfType(typeof(Bullet)))
			{
				bullets.Add(b);
				highest = Mathf.Max(highest, b.transform.position.y);
			}
		}
		Assert.True(Count("Sound: fire") >= 3);
		// Bullets are counted by distinct component over 360 steps; at least three shots with at
		// most two bullets ever seen means the same bullets are fired again.
		Assert.True(bullets.Count <= 2);
		Assert.True(highest > 4);
		Assert.Empty(Engine.Exceptions);
	}
}
