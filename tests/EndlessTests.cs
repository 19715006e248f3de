using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

public class EndlessTests : Game
{
	static object Field(object theObject, string theName)
	{
		return theObject.GetType().GetField(theName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(theObject);
	}

	static bool IsHall(RoomType theType)
	{
		return theType.ToString().StartsWith("Hall");
	}

	static bool IsRoom(RoomType theType)
	{
		return theType.ToString().StartsWith("One");
	}

	// Job 10 and issue 7: the map is built, the wall chases, and a death 30 units out reaches the result
	// scene with the pickups; a shorter run later keeps the 30 m record.
	[Fact]
	public void RunEndsAtTheWallAndTheResultKeepsTheLongest()
	{
		Start("Endless");
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(ChunkTile)));
		Transform wall = GameObject.Find("Wall").transform;
		Transform player = GameObject.Find("Player").transform;
		Play("30", "366 Horizontal=1");
		Assert.True(wall.position.x > -15 && player.position.x - wall.position.x <= 15.01f);
		Play("400");
		Assert.Contains("Loaded level: Endless Result", Output);
		Assert.Equal(30, PlayerPrefs.GetInt("Hi Player Distance"));
		foreach (string text in new[] { "Coin Count: x 3", "Diamond Count: x 1", "Ruby Count: x 0", "Longest Run Display: 30m", "Hi Score Display: 000000", "Score Display: : 000000" })
		{
			Assert.Contains(text, Output);
		}

		Application.LoadLevel("Endless");
		Play("30", "1 Jump", "450");
		Assert.Equal(2, Output.Split("Longest Run Display: 30m").Length - 1);
		Assert.Equal(30, PlayerPrefs.GetInt("Hi Player Distance"));
		Assert.Empty(Engine.Exceptions);
	}

	// Issue 9 and ChunkParser's layers: one TileInfo per non-zero cell with the first row at the top,
	// gids of up to three digits, and the meta layer's tiles after the main layer's.
	[Fact]
	public void ParsingAChunkMapGivesItsSizeAndTiles()
	{
		string map = "<map width=\"3\" height=\"2\"><layer name=\"main\"><data encoding=\"csv\">\n1,0,123,\n0,0,5\n</data></layer>"
			+ "<layer name=\"meta\"><data encoding=\"csv\">\n0,6,0,\n0,0,0\n</data></layer></map>";
		GameObject go = new GameObject("Chunk Map");
		ChunkInfo info = go.AddComponent<ChunkInfo>();
		foreach (bool fill in new[] { false, true })
		{
			ChunkParser parser = go.AddComponent<ChunkParser>();
			parser.tileMap = TextAsset.FromBytes("map", Encoding.UTF8.GetBytes(map));
			parser.createSpace = !fill;
			parser.fillOutInfo = fill;
		}
		Engine.Run(1);
		Assert.Equal(new[] { 3, 2 }, new[] { info.width, info.height });
		Assert.Equal(new[] { "0,1,1", "2,1,123", "2,0,5", "1,1,6" }, info.tiles.Select(t => t.x + "," + t.y + "," + t.gid));
		Assert.Empty(Engine.Exceptions);
	}

	// Chunk: tile offsets read the same in any locale, and freeing all blocks empties its lists, so a
	// chunk generated and freed again and again holds only its current blocks.
	[Fact]
	public void AChunkReadsOffsetsInAnyLocaleAndFreesEveryBlock()
	{
		Start("Endless");
		ChunkInfo room = GameObject.Find("Room Chunk").GetComponent<ChunkInfo>();
		Chunk chunk = new GameObject("Offset Chunk").AddComponent<Chunk>();
		chunk.tileInfo = TextAsset.FromBytes("tiles", Encoding.UTF8.GetBytes("<tiles><tile path=\"Chunks/Block\" gid=\"1\" preload=\"4\" static=\"false\" xoffset=\"0.5\" yoffset=\"0\"/></tiles>"));
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Play("1");
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		List<Chunk.TileInstance> blocks = ((List<Chunk.ProceduralTile>)Field(chunk, "proceduralTiles"))[0].tileObjects;
		for (int i = 0; i < 3; i++)
		{
			chunk.GenerateAtOnce(room, new ChunkGenerationInfo());
			Assert.Equal(room.tiles.Length, blocks.Count);
			Assert.Equal(room.tiles[0].x + 0.5f, blocks[0].gameObject.transform.position.x);
			chunk.FreeAllBlocks();
			Assert.Empty(blocks);
		}
		Assert.Empty(Engine.Exceptions);
	}

	// ChunkDirector's map: one start cell near the middle, its shafts of halls, rooms named by their row
	// neighbours, and one block for each tile of each cell's chunk.
	[Fact]
	public void TheMapHasAStartWithItsShaftsAndEachCellIsBuilt()
	{
		Start("Endless");
		ChunkDirector director = GameObject.Find("Chunk Director").GetComponent<ChunkDirector>();
		RoomType[,] map = (RoomType[,])Field(director, "roomTypes");
		Vector2 start = (Vector2)Field(director, "startPosition");
		int sx = (int)start.x, sy = (int)start.y;
		Assert.Single(map.Cast<RoomType>(), t => t == RoomType.Start);
		Assert.Equal(RoomType.Start, map[sx, sy]);
		Assert.InRange(sx, 5, 7);
		Assert.InRange(sy, 9, 11);
		for (int d = 1; d <= 6; d++)
		{
			Assert.True(IsHall(map[sx, sy + d]) && IsHall(map[sx, sy - d]));
		}
		Assert.True(IsHall(map[sx - 1, sy]) && IsHall(map[sx + 1, sy]) && IsRoom(map[sx - 2, sy]) && IsRoom(map[sx + 2, sy]));
		for (int i = 0; i < 12; i++)
		{
			for (int j = 0; j < 20; j++)
			{
				bool left = i > 0 && IsRoom(map[i - 1, j]), right = i < 11 && IsRoom(map[i + 1, j]);
				if (IsRoom(map[i, j]))
				{
					Assert.Equal(left && right ? RoomType.One_Middle : right ? RoomType.One_Left : left ? RoomType.One_Right : RoomType.One, map[i, j]);
				}
			}
		}
		int room = GameObject.Find("Room Chunk").GetComponent<ChunkInfo>().tiles.Length;
		int hall = GameObject.Find("Hall Chunk").GetComponent<ChunkInfo>().tiles.Length;
		int tiles = map.Cast<RoomType>().Sum(t => IsHall(t) ? hall : t == RoomType.None || t == RoomType.Child ? 0 : room);
		Assert.Equal(tiles, Object.FindObjectsOfType(typeof(ChunkTile)).Length);
		Assert.Empty(Engine.Exceptions);
	}

	// ChunkDirector's conversions: halls take the variant of their enterable neighbours (plain rooms count,
	// an entrance only once it is a hall), and rooms in a row become its ends and middle.
	[Fact]
	public void HallsAndRoomsTakeTheVariantsOfTheirNeighbours()
	{
		ChunkDirector director = new GameObject("Chunk Director").AddComponent<ChunkDirector>();
		RoomType[,] map = new RoomType[12, 20];
		foreach (int[] xy in new[] { new[] { 1, 0 }, new[] { 1, 1 }, new[] { 1, 2 }, new[] { 0, 1 }, new[] { 2, 1 }, new[] { 6, 0 }, new[] { 10, 5 }, new[] { 10, 6 }, new[] { 11, 5 }, new[] { 3, 10 }, new[] { 4, 10 }, new[] { 5, 10 } })
		{
			map[xy[0], xy[1]] = RoomType.Hall;
		}
		map[1, 3] = RoomType.Entrance;
		map[5, 1] = map[6, 1] = map[7, 1] = map[9, 1] = RoomType.One;
		director.GetType().GetField("roomTypes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(director, map);
		foreach (string step in new[] { "ConvertHallways", "ConvertEntrancesToHalls", "ConvertHallways", "ConvertRooms" })
		{
			director.GetType().GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(director, null);
		}
		Assert.Equal(new[] { RoomType.Hall_Cross, RoomType.Hall_Up, RoomType.Hall_Vertical, RoomType.Hall_Down, RoomType.Hall, RoomType.Hall, RoomType.Hall_Up }, new[] { map[1, 1], map[1, 0], map[1, 2], map[1, 3], map[0, 1], map[2, 1], map[6, 0] });
		Assert.Equal(new[] { RoomType.Hall_Up_Right, RoomType.Hall_Down, RoomType.Hall, RoomType.Hall_Horizontal, RoomType.Hall }, new[] { map[10, 5], map[10, 6], map[11, 5], map[4, 10], map[5, 10] });
		Assert.Equal(new[] { RoomType.One_Left, RoomType.One_Middle, RoomType.One_Right, RoomType.One }, new[] { map[5, 1], map[6, 1], map[7, 1], map[9, 1] });
	}
}
