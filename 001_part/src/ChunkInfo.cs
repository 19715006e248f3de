using UnityEngine;

/// <summary>
/// Holds one chunk's size in tiles and its non-empty tiles; ChunkParser fills both.
/// </summary>
[ExecuteInEditMode]
public class ChunkInfo : MonoBehaviour {

    [System.Serializable]
    public class TileInfo
    {
        public int x;
        public int y;

        public int gid;
    }

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// TileInfo is a class, so each entry of the new array gets its own empty TileInfo for
    /// SetTileInfo to fill.
    /// </summary>
    public void SetNumberOfTiles(int theNumberOfTiles)
    {
        tiles = new TileInfo[theNumberOfTiles];
        for (int i = 0; i < theNumberOfTiles; i++)
        {
            tiles[i] = new TileInfo();
        }
    }

    public void SetTileInfo(int theIndex, int theXValue, int theYValue, int theGID)
    {
        tiles[theIndex].x = theXValue;
        tiles[theIndex].y = theYValue;
        tiles[theIndex].gid = theGID;
    }

    public TileInfo[] tiles;

    public int width = 16;
    public int height = 12;
}
