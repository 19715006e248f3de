using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 and 12: the ball arena and the jumper.</summary>
public class ArenaTests : Game
{
	readonly List<string> spawned = new List<string>();
	readonly HashSet<int> seen = new HashSet<int>();

	// Runs frames one at a time, noting each enemy that appears.
	void Frames(int theCount, string theInput = "")
	{
		for (int i = 0; i < theCount; i++)
		{
			Play("1 " + theInput);
			foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			{
				if (go.name.EndsWith("Enemy(Clone)") && seen.Add(go.GetInstanceID()))
				{
					spawned.Add(go.name);
				}
			}
		}
	}

	// The player walks right from its spawn and pushes the first ball into the net.
	void ScoreAGoal()
	{
		Start("Ball Arena");
		Frames(60);
		Frames(200, "Horizontal=1");
	}

	static GameObject Find(string theName)
	{
		return GameObject.Find(theName);
	}

	[Fact]
	public void ABallInTheNetCountsAGoalAndBringsANewBallWithItsName()
	{
		Start("Ball Arena");
		GameObject ball = Find("Ball(Clone)");
		Assert.Equal(0, ball.transform.position.x);
		Frames(60);
		Frames(200, "Horizontal=1");
		Assert.False(ball);
		Assert.Equal(1, Find("Goal Display").GetComponent<GoalDisplay>().numberOfGoals);
		Assert.Contains("Goal Display: 1\nBall Name(Clone): Bomb\n", Output);
		Assert.NotNull(Find("Goal Burst(Clone)"));
		Assert.Equal(-3, Find("Bomb(Clone)").transform.position.x);
		// A ball rolled at the standing player stops against it, not passing through
		Transform bomb = Find("Bomb(Clone)").transform;
		Transform player = Find("Player(Clone)").transform;
		Frames(60);
		bomb.rigidbody.velocity = new Vector3(20, 0, 0);
		Frames(60);
		Assert.True(bomb.position.x < player.position.x - 0.9f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BombsHissThenExplodeAndBumpersPush()
	{
		ScoreAGoal();
		GameObject bomb = Find("Bomb(Clone)");
		Frames(200);
		Assert.DoesNotContain("Sound: Hiss", Output);
		Frames(60);
		Assert.Contains("Sound: Hiss", Output);
		Assert.True(bomb);
		Frames(40);
		Assert.False(bomb);
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.Matches("Sound: Hiss\n(.*\n)*Ball Name\\(Clone\\): Ball\n", Output);
		// The new ball falls on the bumper below its spawn point and is pushed off to the left.
		Transform ball = Find("Ball(Clone)").transform;
		Assert.Equal(3, ball.position.x);
		Frames(80);
		Assert.NotNull(Find("Bump(Clone)"));
		Assert.True(ball.position.x < 2.5f && ball.rigidbody.velocity.x < 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WavesGrowWithTheGoalsAndBallsKillEnemies()
	{
		int kills = 0;
		Messenger.AddListener("Enemy Killed", () => kills++);
		ScoreAGoal();
		Frames(240);
		// Two waves of one small enemy; the bomb lying in the way kills the first.
		Assert.Equal(new[] { "Small Enemy(Clone)", "Small Enemy(Clone)" }, spawned);
		Assert.Equal(1, kills);
		// The goal raises the next wave to two small enemies and a large one.
		Frames(90);
		Assert.Equal(5, spawned.Count);
		Assert.Contains("Large Enemy(Clone)", spawned[3]);
		Assert.True(kills >= 2);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOverShowsGoalsTimeAndKillsAndResetStartsOverInPlace()
	{
		int kills = 0;
		Messenger.AddListener("Enemy Killed", () => kills++);
		ScoreAGoal();
		Frames(120);
		Frames(300, "Horizontal=-1");
		Assert.Null(Find("Player(Clone)"));
		Assert.Equal(0, Time.timeScale);
		GameObject menu = Find("Game Over Menu");
		Assert.True(menu.active);
		string time = Output.Split("Time Display: ").Last().Split('\n')[0];
		Assert.Contains("Game Over Goals: 1\n", Output);
		Assert.Contains("Game Over Time: " + time + "\n", Output);
		Assert.Contains("Game Over Kills: " + kills + "\n", Output);
		Assert.True(kills > 0);

		// Reload, in reset mode: the arena starts over without a scene load
		Frames(1, "Select");
		Frames(40);
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.active);
		Assert.EndsWith("Goal Display: 0\n", Output);
		Assert.Equal(Output.IndexOf("Loaded level: Ball Arena"), Output.LastIndexOf("Loaded level: Ball Arena"));
		Assert.Equal(-6, Find("Player(Clone)").transform.position.x, 3);
		Assert.Equal(0, Find("Ball(Clone)").transform.position.x, 3);
		Assert.Empty(Object.FindObjectsOfType(typeof(BasicEnemyLogic)));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void JumperBouncesToThreeHeightsByPlatformStrafesAndFires()
	{
		Start("Jumper");
		Transform player = Find("Player").transform;
		List<float> ys = new List<float>();
		foreach (string line in new[] { "150", "36 Horizontal=1", "150", "36 Horizontal=1", "150" })
		{
			string[] words = line.Split(' ');
			for (int i = int.Parse(words[0]); i > 0; i--)
			{
				Play("1 " + (words.Length > 1 ? words[1] : ""));
				ys.Add(player.position.y);
			}
		}
		// Each bounce turns a fall into a rise; its height runs from there to the top before the next.
		List<int> bounces = Enumerable.Range(2, ys.Count - 2).Where(i => ys[i] > ys[i - 1] && ys[i - 1] < ys[i - 2]).ToList();
		IEnumerable<double> heights = bounces.Zip(bounces.Skip(1), (from, to) => Math.Round(ys.Skip(from).Take(to - from).Max() - ys[from - 1]));
		// A bounce rises 20 from "Platform", 10 from "Platform 2" and 5 from "Platform 3".
		Assert.Equal(new[] { 20.0, 10, 5 }, heights.Distinct());
		Assert.Equal(12, player.position.x, 3);

		Play("1 Fire");
		Transform bullet = ((Bullet)Assert.Single(Object.FindObjectsOfType(typeof(Bullet)))).transform;
		Play("10");
		Assert.Equal(12 + 10 * 10 / 60f, bullet.position.x, 3);
		Play("1 touch=240,160", "1");
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Bullet)).Length);
		// The wall hands the first bullet back to the gun's pool.
		Play("40");
		Assert.False(bullet.gameObject.active);
		Assert.Empty(Engine.Exceptions);
	}
}
