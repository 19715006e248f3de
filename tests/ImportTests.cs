using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ImportTests : Game
{
	// "name (x, y, z)" of each child, in order
	static string[] Children(string theParent)
	{
		return GameObject.Find(theParent).transform.Cast<Transform>().Select(t => t.name + " " + t.localPosition).ToArray();
	}

	[Fact]
	public void ImportBuildsTheMapUnderItsParentsAndLogsCodes()
	{
		Start("Level Import");
		// data/level.tmx, 4 wide: main holds a Ledge at cell 6 and Blocks at 8-11, meta a checkpoint at 4
		Assert.Equal(new[] { "Ledge(Clone)1 (2.0, -1.0, 0.0)", "Block(Clone)2 (0.0, -2.0, 0.0)", "Block(Clone)3 (1.0, -2.0, 0.0)",
			"Block(Clone)4 (2.0, -2.0, 0.0)", "Block(Clone)5 (3.0, -2.0, 0.0)", "Checkpoint 1(Clone) (0.0, -1.0, 0.0)" }, Children("Grid Parent"));
		Assert.Equal(new[] { "Block(Clone)7 (3.0, 0.0, 0.0)", "Block(Clone)8 (3.0, -1.0, 0.0)" }, Children("Curtain Parent"));
		// The Ledge's art and collider move to holders at its cell
		Transform art = GameObject.Find("Export Parent").transform.GetChild(0);
		Assert.Equal("Ledge Art", art.GetChild(0).name);
		Assert.Equal(new Vector3(2, -1, 0), art.localPosition);
		Assert.Equal("collider", GameObject.Find("Collider Parent").transform.GetChild(0).GetChild(0).name);
		// RandomForCodes
		int[] codes = Output.Split('\n').Where(l => int.TryParse(l, out _)).Select(int.Parse).ToArray();
		Assert.Equal(23, codes.Length);
		Assert.All(codes, c => Assert.InRange(c, 2, 23));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ScoresKeepTheBestAsHiScoreWithTheNewRecordFlagAndReportAchievements()
	{
		Start("Level Import");
		GameDirector director = GameDirector.Instance;
		director.SetScore(60000);
		Assert.Equal(60000, PlayerPrefs.GetInt("Hi Score"));
		Assert.True(director.IsNewHighScore());
		// A lower score keeps the record and clears the flag
		director.SetScore(30000);
		Play("60");
		Assert.Equal(60000, PlayerPrefs.GetInt("Hi Score"));
		Assert.False(director.IsNewHighScore());
		// Every delayed achievement report ran clean
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LayerParsingReadsMultiDigitValuesAcrossRowsAtEachLayersDepth()
	{
		Start("Level Import");
		LevelGenerator generator = new GameObject("Generator").AddComponent<LevelGenerator>();
		// A second tile-info file adds a Block at position 4 to the tileset already read
		generator.tileInfo = new[] { Scenes.Data("level-tiles.xml"), TextAsset.FromBytes("more", Encoding.UTF8.GetBytes("<tilesets><tileset name=\"tiles\">"
			+ "<tile path=\"Tiles/Block\" position=\"4\" exportable=\"false\" height=\"1\" width=\"1\" flipped=\"false\"/></tileset></tilesets>")) };
		// GIDs from 1001: Block 1001 and 1004, Checkpoint 1003; a last value with no comma; an unknown layer is skipped
		generator.levelData = TextAsset.FromBytes("map", Encoding.UTF8.GetBytes("<map width=\"3\" height=\"2\"><tileset firstgid=\"1001\" name=\"tiles\"/>"
			+ "<layer name=\"bg1\"><data>\n1001,0,0,\n1004,0,1003\n</data></layer>"
			+ "<layer name=\"fg2\"><data>\n0,1003,0,\n0,0,0\n</data></layer>"
			+ "<layer name=\"notes\"><data>\n1001,1001,1001,\n1001,1001,1001\n</data></layer></map>"));
		Play("1");
		Assert.Equal(new[] { "Block(Clone)1 (0.0, 0.0, 1.0)", "Block(Clone)2 (0.0, -1.0, 1.0)", "Checkpoint 1(Clone) (2.0, -1.0, 1.0)", "Checkpoint 1(Clone) (1.0, 0.0, -2.0)" }, Children("Grid Parent"));
		Assert.Equal(new Vector3(0, 2, 0), GameObject.Find("Grid Parent").transform.position);
		// Generated again, the level is the same, the names counting on
		generator.SendMessage("Start");
		Assert.Equal(new[] { "Block(Clone)5 (0.0, 0.0, 1.0)", "Block(Clone)6 (0.0, -1.0, 1.0)", "Checkpoint 1(Clone) (2.0, -1.0, 1.0)", "Checkpoint 1(Clone) (1.0, 0.0, -2.0)" }, Children("Grid Parent"));
		// A map of 40000 cells, its one block in the last, read on a thread with a main thread's 1 MB stack
		generator.levelData = TextAsset.FromBytes("map", Encoding.UTF8.GetBytes("<map width=\"200\" height=\"200\"><tileset firstgid=\"1001\" name=\"tiles\"/>"
			+ "<layer name=\"main\"><data>\n" + string.Concat(Enumerable.Repeat("0,", 39999)) + "1001\n</data></layer></map>"));
		Thread thread = new Thread(() => generator.SendMessage("Start"), 1 << 20);
		thread.Start();
		thread.Join();
		Assert.Equal(new[] { "Block(Clone)9 (199.0, -199.0, 0.0)" }, Children("Grid Parent"));
		Assert.Empty(Engine.Exceptions);
	}
}
