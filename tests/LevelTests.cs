using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 (movement, animation and camera), 5, 6, 8 and 9: playing a platformer level; then the rules under them.</summary>
public class LevelTests : Game
{
	// Walk right, jump for the high coin, pass the star and the checkpoint, jump the spikes, reach the goal.
	static readonly string[] Win = { "30", "90 Horizontal=1", "1 Horizontal=1 Jump", "180 Horizontal=1", "18 Horizontal=1", "1 Horizontal=1 Jump", "120 Horizontal=1", "60" };
	// Walk right past the checkpoint into the spikes, and wait for the game over menu.
	static readonly string[] Die = { "30", "360 Horizontal=1", "60" };

	static GameObject Player
	{
		get { return GameObject.Find("Player(Clone)"); }
	}

	static Vector3 Pos(string theName)
	{
		return GameObject.Find(theName).transform.position;
	}

	static bool Shown(string theName)
	{
		GameObject go = GameObject.Find(theName);
		return go != null && go.active;
	}

	// The clip the player's body plays.
	static string Clip()
	{
		VectorAnimation body = Player.transform.Find("Body").GetComponent<VectorAnimation>();
		return body.animations[(int)typeof(VectorAnimation).GetField("currentAnimation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(body)].name;
	}

	[Fact]
	public void PlayerStartsAtFirstInputWalksWithMomentumJumpsTwiceWallJumpsAndLands()
	{
		Start("World 1 Level 1");
		Play("5 Horizontal=1", "30");
		LevelDirector director = GameObject.Find("Level Director").GetComponent<LevelDirector>();
		Assert.True(director.CanLevelStart());
		Assert.False(director.HasLevelStarted());
		Assert.Equal(0, Player.transform.position.x, 1);
		Play("10 Horizontal=-1");
		Assert.True(director.HasLevelStarted());
		float early = -Player.transform.position.x;
		Play("10 Horizontal=-1");
		Assert.True(-Player.transform.position.x - early > early);
		float released = Player.transform.position.x;
		Play("5");
		Assert.True(Player.transform.position.x < released);
		// Jump, then jump again in the air
		int mark = Output.Length;
		Play("1 Jump", "25");
		float apex = Player.transform.position.y;
		Assert.True(apex > 3);
		Play("1 Jump", "10");
		Assert.True(Player.transform.position.y > apex);
		Play("90");
		Assert.Equal(-0.5f, Player.transform.position.y, 1);
		Assert.Matches("Sound: jump\n(.*\n)?Sound: double jump\n(.*\n)*Sound: land\n", Output.Substring(mark));
		// Against the wall at the left: jump, slide, and jump off it (no double jump)
		Play("60 Horizontal=-1", "1 Horizontal=-1 Jump", "20 Horizontal=-1");
		Assert.Equal(-5.2f, Player.transform.position.x, 1);
		float slide = Player.transform.position.y;
		mark = Output.Length;
		Play("1 Horizontal=-1 Jump", "10 Horizontal=-1");
		Assert.True(Player.transform.position.y > slide + 1);
		Assert.DoesNotContain("Sound:", Output.Substring(mark));
		// Off the wall, still sliding, jump again: past that wall jump's top it falls in the air
		Play("12 Horizontal=1", "1 Horizontal=1 Jump", "30 Horizontal=1");
		Assert.Equal("Fall", Clip());
		// Made immobile and mobile again, it collides again
		Player.SendMessage("SetImmobile");
		Player.SendMessage("SetMobile");
		Assert.True(Player.GetComponent<CharacterController>().detectCollisions);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StateMessagesAnimateThePlayerAndTheCameraFollowsAndShifts()
	{
		Start("World 1 Level 1");
		Play("30");
		Assert.Equal("Idle", Clip());
		Play("60 Horizontal=1");
		Assert.Equal("Walk", Clip());
		Play("1 Horizontal=1 Jump");
		Assert.Equal("Jump", Clip());
		Play("40 Horizontal=1");
		Assert.Equal("Fall", Clip());
		Play("30 Horizontal=1");
		Assert.Equal("Walk", Clip());
		// The camera leads the walker by 2.9 and stands 1.75 above
		Assert.Equal(2.9f, Pos("Main Camera").x - Player.transform.position.x, 1);
		Assert.Equal(1.75f, Pos("Main Camera").y - Player.transform.position.y, 1);
		// In the shift zone (x 20 to 24) the camera sinks to 1 below, and rises again after it
		Play("160 Horizontal=1");
		Assert.InRange(Player.transform.position.x, 20, 24);
		Assert.Equal(-1, Pos("Main Camera").y - Player.transform.position.y, 1);
		Play("1 Horizontal=1 Jump", "60 Horizontal=1");
		Assert.Equal(1.75f, Pos("Main Camera").y - Player.transform.position.y, 1);
		// A line hidden while its clip plays stops the clip
		Play("60");
		Player.transform.Find("Body").GetComponent<VectorAnimation>().DontShowLine();
		Play("30");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CoinsCountTheGemLightsTheStarDisplayWithSoundsAndTheTimeCounts()
	{
		Start("World 1 Level 1");
		Play(Win[0], Win[1], Win[2], "60 Horizontal=1");
		Assert.Contains("Coin Display: 0/3\nCoin Display: 1/3\nSound: coin\nTime Display: 0:01\nCoin Display: 2/3\nSound: coin\nSound: jump\nCoin Display: 3/3\nSound: coin\n", Output);
		Assert.False(Shown("Coin 1"));
		Assert.False(Shown("Star Display On"));
		Play("30 Horizontal=1");
		Assert.Contains("Sound: gem", Output);
		Assert.False(Shown("Star"));
		Assert.True(Shown("Star Display On"));
		Assert.Equal("star-flash", GameObject.Find("Star Display On").GetComponent<exSpriteAnimation>().currentClip);
		Assert.Equal("0:02", GameObject.Find("Time Display").GetComponent<exSpriteFont>().text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void DeathSendsDistanceThenKilledShowsGameOverAndReloadStartsOver()
	{
		Start("World 1 Level 1");
		List<string> heard = new List<string>();
		Messenger<int>.AddListener("Player Distance", d => heard.Add("distance " + d));
		Messenger.AddListener("Player Killed", () => heard.Add("killed"));
		Play(Die);
		Assert.Equal(new[] { "distance 25", "killed" }, heard);
		Assert.Null(Player);
		Assert.Contains("Sound: death\nGame Over Title: ", Output);
		Assert.Contains("Game Over Time: 0:05\nExternalCall kongregate.stats.submit(Longest Survival, 5)", Output);
		Assert.Contains("Game Over Kills: 0", Output);
		Assert.True(Shown("Game Over Reload Highlighted"));
		Assert.False(Shown("Pause Button"));
		Assert.Equal(0, Time.timeScale);
		// Reload, the highlighted button, loads the level again from the start, with no coins
		Play("1 Select", "60");
		Assert.Contains("Loaded level: World 1 Level 1\nTime Goal Display: 0:20\nTime Display: 0:00\nCoin Display: 0/3\n", Output);
		Assert.Equal(0, Player.transform.position.x, 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AReachedCheckpointChangesColourAndTheNextLoadRespawnsThereWithTimeCoinsAndGem()
	{
		Start("World 1 Level 1");
		VectorObject middle = GameObject.Find("Middle").GetComponent<VectorObject>();
		Assert.Equal(Color.red, middle.GetColor());
		// A line drawn with the shared material takes its own copy when its colour changes
		middle.useInstantiatedMaterial = false;
		Play(Die);
		Assert.Contains("Sound: checkpoint", Output);
		Assert.Equal(new Color(0.25f, 1, 1, 1), middle.GetColor());
		Assert.Equal(new Color(0.25f, 1, 1, 1), middle.GetMaterial().color);
		// Home from the game over menu, then the level again
		Play("1 Horizontal=1", "1 Select", "40");
		Assert.Contains("Loaded level: Main Menu", Output);
		Application.LoadLevel("World 1 Level 1");
		Play("30");
		Assert.Equal(18.5f, Player.transform.position.x, 1);
		Assert.Equal("0:05", GameObject.Find("Time Display").GetComponent<exSpriteFont>().text);
		Assert.Equal("2/3", GameObject.Find("Coin Display").GetComponent<exSpriteFont>().text);
		Assert.True(Shown("Star Display On"));
		// The coins and the star taken before the death stay gone, and walking back over their places counts nothing
		Assert.Null(GameObject.Find("Coin 1"));
		Assert.Null(GameObject.Find("Star"));
		int mark = Output.Length;
		Play("240 Horizontal=-1");
		Assert.True(Player.transform.position.x < 3);
		Assert.DoesNotContain("Sound: gem", Output.Substring(mark));
		Assert.Equal("2/3", GameObject.Find("Coin Display").GetComponent<exSpriteFont>().text);
		// A later level's third checkpoint: the next load respawns there
		Application.LoadLevel("World 1 Level 2");
		Play("2");
		Messenger<int>.Broadcast("Checkpoint", 3);
		Application.LoadLevel("World 1 Level 2");
		Play("30");
		Assert.Equal(30.5f, Player.transform.position.x, 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ResetModeBringsBackThePlayerWithoutALoad()
	{
		Start("World 1 Level 3");
		// Walk right, come back and jump into the spikes above the start
		Play("30", "90 Horizontal=1", "70 Horizontal=-1", "10", "1 Jump", "60");
		Assert.False(Shown("Coin 1"));
		Assert.Null(Player);
		// The camera stays near the player through the reset, not snapping to an enemy's spawn point
		Play("1 Select");
		for (int i = 0; i < 60; i++)
		{
			Play("1");
			Assert.InRange(Pos("Main Camera").x, -4, 4);
		}
		Assert.Equal(2, Output.Split("Loaded level: World 1 Level 3").Length);
		Assert.False(Shown("Game Over Menu"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Player.transform.position.x, 1);
		// The coins kept show again, and the camera follows the new player
		Assert.Equal("2/3", GameObject.Find("Coin Display").GetComponent<exSpriteFont>().text);
		float camera = Pos("Main Camera").x;
		Play("20 Horizontal=1");
		Assert.True(Player.transform.position.x > 1);
		Assert.True(Pos("Main Camera").x > camera + 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseStopsTimeShowsTheMenuWithBackHighlightedAndBackResumes()
	{
		Start("World 1 Level 1");
		Play("30", "60 Horizontal=1", "1 Horizontal=1 Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Pause Menu"));
		Assert.True(Shown("Reload Button(Clone)"));
		Assert.True(Shown("Home Button(Clone)"));
		Assert.True(Shown("Back Button Highlighted"));
		Assert.False(Shown("Reload Button Highlighted"));
		float x = Player.transform.position.x;
		Play("60 Horizontal=1");
		Assert.Equal(x, Player.transform.position.x);
		Play("1 Select", "10 Horizontal=1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Pause Menu"));
		Assert.True(Player.transform.position.x > x);
		// The on-screen pause button, then back by mouse
		Play("1 mouse=432,288", "10");
		Assert.Equal(0, Time.timeScale);
		Play("1 mouse=350,160", "1");
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheGoalSavesBadgesUnlocksTheNextLevelAndTheResultShowsTimeCoinsAndGems()
	{
		Start("World 1 Level 1");
		Play(Win);
		Assert.Contains("Sound: goal\nLoaded level: Level Result\nResult Time: : 0:06\nResult Goal Time: : 0:20\nResult Coins: : 3/3\n", Output);
		foreach (string key in new[] { "World 1 Level 2 Unlocked", "World 1 Level 1 Diamond", "World 1 Level 1 Coin", "World 1 Level 1 Clock" })
		{
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		}
		Assert.False(PlayerPrefs.HasKey("World 1 Level 1 Emerald"));
		Assert.True(Shown("Diamond Display On"));
		Assert.False(Shown("Ruby Display On"));
		Assert.Equal(Color.white, GameObject.Find("Result Time").GetComponent<exSpriteFont>().topColor);
		// Next Level is the keyboard's first target; the next level starts afresh, not at this one's checkpoint
		Play("1 Select", "40");
		Assert.Contains("Loaded level: World 1 Level 2\nTime Goal Display: 0:20\nTime Display: 0:00\nCoin Display: 0/3\n", Output.Substring(Output.IndexOf("Result Coins")));
		Assert.Equal(0, Player.transform.position.x, 1);
		Assert.False(Shown("Star Display On"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ResultShowsTimeOverGoalAndMissingCoinsInRedAndPlayAndHomeLoad()
	{
		Start("World 1 Level 2");
		GameDirector.Instance.LevelComplete(1, 2, false, true, false, false, false, 75, 60, 2, 3);
		Application.LoadLevel(Scenes.LevelResultScene);
		Play("2");
		Assert.Contains("Result Time: : 1:15\nResult Goal Time: : 1:00\nResult Coins: : 2/3\n", Output);
		Assert.Equal(255f, GameObject.Find("Result Time").GetComponent<exSpriteFont>().topColor.r);
		Assert.Equal(255f, GameObject.Find("Result Coins").GetComponent<exSpriteFont>().topColor.r);
		Assert.True(Shown("Emerald Display On"));
		// Play (mouse) replays the level; Home goes to the main menu
		Play("1 mouse=240,64", "40");
		Assert.Contains("Loaded level: World 1 Level 2", Output.Substring(Output.LastIndexOf("Result Coins")));
		Application.LoadLevel(Scenes.LevelResultScene);
		Play("2", "1 mouse=112,64", "40");
		Assert.Contains("Loaded level: Main Menu", Output.Substring(Output.LastIndexOf("Result Coins")));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TimesFormatAsMinutesAndPaddedSeconds()
	{
		Assert.Equal("0:09", StringExtended.SecondsToTimeFormattedString(9));
		Assert.Equal("61:40", StringExtended.SecondsToTimeFormattedString(3700));
		Start("World 1 Level 1");
		TimeDisplay display = GameObject.Find("Time Display").GetComponent<TimeDisplay>();
		display.SetTime(59.99f);
		Assert.EndsWith("Time Display: 0:59\n", Output);
		display.SetTime(600);
		Assert.EndsWith("Time Display: 10:00\n", Output);
	}

	[Fact]
	public void CameraShiftsTakeTheHighestPriorityPerAxisAndTheFirstOnATie()
	{
		Start("World 1 Level 1");
		Play("30");
		Vector3 player = Player.transform.position;
		// Y: 50 beats 20 and PlayerActions' 1; X: the first of two at 50 wins
		Messenger<float, float, int>.Broadcast("Camera Shift Y", -3, 1000, 50);
		Messenger<float, float, int>.Broadcast("Camera Shift Y", 6, 1000, 20);
		Messenger<float, float, int>.Broadcast("Camera Shift X", 0, 1000, 50);
		Messenger<float, float, int>.Broadcast("Camera Shift X", 4, 1000, 50);
		Play("1");
		Assert.Equal(player.y - 3, Pos("Main Camera").y, 2);
		Assert.Equal(player.x, Pos("Main Camera").x, 2);
		// A constant request below a shift's priority is dropped; above it, it holds the camera at a point
		Messenger<float, float, int>.Broadcast("Camera Shift X", 1, 1000, 100);
		Messenger<float, float, int>.Broadcast("Camera Constant X", 50, 100000, 50);
		Play("1");
		Assert.Equal(player.x + 1, Pos("Main Camera").x, 2);
		Messenger<float, float, int>.Broadcast("Camera Shift X", 1, 1000, 100);
		Messenger<float, float, int>.Broadcast("Camera Constant X", 50, 100000, 200);
		Play("1");
		Assert.Equal(50, Pos("Main Camera").x, 2);
		Assert.Empty(Engine.Exceptions);
	}
}
