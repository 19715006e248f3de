/*
 * Builds a chunk of tiles from an XML list of tile types and reusable prefab instances. Start
 * reads each tile element into a ProceduralTile, and Preload then creates instances: static types
 * get preloadAmount copies kept in tileObjects, and other types get an ObjectRecycler. Generate
 * queues a ChunkInfo so that Update places a few tiles per frame, while GenerateAtOnce places them
 * all at once. Both go through GenerateTile, which resolves door tiles against ChunkGenerationInfo
 * and positions instances relative to xPosition and yPosition. FreeAllBlocks parks or returns
 * every instance so the chunk can be rebuilt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class Chunk : MonoBehaviour {
	
	/// <summary>
	/// Every tile element must carry path, gid, preload, static, xoffset and yoffset attributes,
	/// otherwise ReadTileInfo throws when it reads or parses them.
	/// </summary>
	public TextAsset tileInfo;
	List<ProceduralTile> proceduralTiles = new List<ProceduralTile>();
	
	public int xPosition;
	public int yPosition;

	public bool autoGenerateBackground = true;

	public int width = 15;
	public int height = 10;

	ChunkInfo currentChunkInfo;
	ChunkGenerationInfo currentChunkGenerationInfo;
	/// <summary>
	/// Controls how many tile entries each Update call consumes once Generate has queued a chunk.
	/// </summary>
	int numberOfTilesPerFrame = 3;
	int currentTileIndex;

	public GameObject destroyer;
	private Chunk self;

	void Start () {
		ReadTileInfo();
		Preload();

		self = gameObject.GetComponent<Chunk>();
	}
	
	/// <summary>
	/// Walks the tile array from the end to the start. With 7 tiles and 3 per frame, frame one
	/// places indices 6, 5 and 4, frame two places 3, 2 and 1, and frame three places 0. After that
	/// the index goes negative and every later step is skipped.
	/// </summary>
	void Update () {
		if(currentChunkInfo) {
			for(int i = 0; i < numberOfTilesPerFrame; i++) {
				if(currentTileIndex >=0 ) {
					GenerateTile(currentChunkInfo.tiles[currentTileIndex]);
				} 
				currentTileIndex--;
			}
		}
	}

	/// <summary>
	/// The listener exists only while the component is enabled, so a disabled chunk does not
	/// receive destroyer updates.
	/// </summary>
	void OnEnable() {
		Messenger<GameObject>.AddListener("Set Destroyer", SetDestroyer);
	}
	
	void OnDisable() {
		Messenger<GameObject>.RemoveListener("Set Destroyer", SetDestroyer);
	}
	
	void SetDestroyer(GameObject theDestroyer) {
		destroyer = theDestroyer;
	}

	void ReadTileInfo() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(tileInfo.text);
		
		XmlNodeList tiles = doc.GetElementsByTagName("tile");
		
		foreach(XmlNode tile in tiles) {
			ProceduralTile proceduralTile = new ProceduralTile();
			proceduralTile.path = tile.Attributes["path"].Value;
			proceduralTile.gid = int.Parse(tile.Attributes["gid"].Value);
			proceduralTile.preloadAmount = int.Parse(tile.Attributes["preload"].Value);
			proceduralTile.isStatic = bool.Parse(tile.Attributes["static"].Value);
			// Invariant culture makes "0.5" parse the same whatever the machine locale is.
			proceduralTile.xOffset = float.Parse(tile.Attributes["xoffset"].Value, CultureInfo.InvariantCulture);
			proceduralTile.yOffset = float.Parse(tile.Attributes["yoffset"].Value, CultureInfo.InvariantCulture);

			proceduralTiles.Add(proceduralTile);
		}
	}

	void Preload() {
		foreach(ProceduralTile proceduralTile in proceduralTiles) {
			if(proceduralTile.isStatic) {
				for(int i = 0; i < proceduralTile.preloadAmount; i++) {
					// Preloaded static copies are turned 180 degrees on y, the same rotation
					// nextFree gives to copies it creates later.
					GameObject tileGameObject = Instantiate(Resources.Load(proceduralTile.path)) as GameObject;
					TileInstance tileInstance = new TileInstance();
					tileInstance.gameObject = tileGameObject;
					tileInstance.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
					proceduralTile.tileObjects.Add(tileInstance);
				}

			} else { 
				proceduralTile.recycler = new ObjectRecycler(Resources.Load(proceduralTile.path) as GameObject, proceduralTile.preloadAmount);
			}
		}

		if(autoGenerateBackground) {
		}

		// Marks every static instance unused and parks it at the origin.
		TurnOffAllInstances();
	}

	void TurnOffAllInstances() {
		foreach(ProceduralTile proceduralTile in proceduralTiles) {
			if(proceduralTile.isStatic) {
				foreach(TileInstance tileInstance in proceduralTile.tileObjects) {
					tileInstance.inUse = false;
					tileInstance.gameObject.transform.position = Vector3.zero;
				}
			} else { 
				foreach(TileInstance tileInstance in proceduralTile.tileObjects) {
					tileInstance.inUse = false;
				}
			}
		}
	}

	public void Generate(ChunkInfo theChunkInfo, ChunkGenerationInfo theChunkGenerationInfo) {
		currentChunkGenerationInfo = theChunkGenerationInfo;
		// The index is set to the last tile because Update counts downward.
		currentTileIndex = theChunkInfo.tiles.Length - 1;
		currentChunkInfo = theChunkInfo;
	}

	/// <summary>
	/// Places tiles in array order and leaves currentChunkInfo untouched, so a chunk already queued
	/// by Generate keeps being placed by Update.
	/// </summary>
	public void GenerateAtOnce(ChunkInfo theChunkInfo, ChunkGenerationInfo theChunkGenerationInfo) {
		currentChunkGenerationInfo = theChunkGenerationInfo;
		foreach(ChunkInfo.TileInfo tileInfo in theChunkInfo.tiles) {
			GenerateTile(tileInfo);
		}
	}

	void GenerateTile(ChunkInfo.TileInfo tile) {
		int gid = tile.gid;
		// For each door direction, the tile becomes k.TILE_BLOCK when its flag is on. When the
		// flag is off nothing is placed, which leaves a gap.
		if(gid == k.TILE_LEFT_DOOR) {
			if(currentChunkGenerationInfo.leftDoorOn) {
				gid = k.TILE_BLOCK;
			} else {
				return;
			}
		} else if (gid == k.TILE_RIGHT_DOOR) {
			if(currentChunkGenerationInfo.rightDoorOn) {
				gid = k.TILE_BLOCK;
			} else {
				return;
			}
		} else if (gid == k.TILE_UP_DOOR) {
			if(currentChunkGenerationInfo.upDoorOn) {
				gid = k.TILE_BLOCK;
			} else {
				return;
			}
		} else if (gid == k.TILE_DOWN_DOOR) {
			if(currentChunkGenerationInfo.downDoorOn) {
				gid = k.TILE_BLOCK;
			} else {
				return;
			}
		}

		// Every ProceduralTile whose gid matches places its own instance, so duplicate gids in the
		// XML place several objects.
		foreach (ProceduralTile proceduralTile in proceduralTiles) {
			if(gid == proceduralTile.gid) {
				if(proceduralTile.isStatic) {
					// With tile (2,3), zero offsets and the chunk at (30,20), the static block
					// lands at (32,23).
					AddStaticBlock(proceduralTile.nextFree, tile.x+proceduralTile.xOffset, tile.y+proceduralTile.yOffset);
				} else {
					AddDynamicBlock(proceduralTile, tile.x, tile.y);
				}
			}
		}
	}

	/// <summary>
	/// Random.value lies in the range 0 to 1, so a probability of 1 or more always succeeds.
	/// </summary>
	bool CanGenerateRandom(float theProbability){
		if(UnityEngine.Random.value <= theProbability) {
			return true;
		}
		return false;
	}

	void AddStaticBlock(TileInstance theTileInstance, float theXposition, float theYPosition) {
		Vector3 blockLocation = Vector3.zero;

		blockLocation.x = theXposition + xPosition;
		blockLocation.y = theYPosition + yPosition;

		theTileInstance.gameObject.transform.position = blockLocation;
		theTileInstance.inUse = true;
		theTileInstance.gameObject.SendMessage("SetChunk", self);
	}

	void AddDynamicBlock(ProceduralTile theProceduralTile, int theXposition, int theYPosition) {
		TileInstance tileInstance = new TileInstance();
		tileInstance.inUse = true;
		tileInstance.gameObject = theProceduralTile.recycler.nextFree;
		
		Vector3 blockLocation = Vector3.zero;
		blockLocation.x = theXposition + theProceduralTile.xOffset + xPosition;
		// Dynamic blocks get an extra +1 on y: the same tile (2,3) with the chunk at (30,20) lands
		// at (32,24).
		blockLocation.y = theYPosition + 1 + theProceduralTile.yOffset + yPosition;

		tileInstance.gameObject.transform.position = blockLocation;
		theProceduralTile.tileObjects.Add(tileInstance);
		tileInstance.gameObject.SendMessage("SetChunk", self);
		tileInstance.gameObject.SendMessage("SetGID", theProceduralTile.gid);
	}

	/// <summary>
	/// Counts the instances marked inUse across all tile types and logs the total.
	/// </summary>
	void DebugUsedObjects() {
		int usedObjects = 0;

		foreach(ProceduralTile proceduralTile in proceduralTiles) {
			foreach(TileInstance tileInstance in proceduralTile.tileObjects) {
				if(tileInstance.inUse) {
					usedObjects++;
				}
			}
		}
		Debug.Log(usedObjects);
	}

	public void FreeAllBlocks() {
		foreach(ProceduralTile proceduralTile in proceduralTiles) {
			// Static instances stay in tileObjects and are only parked, so nextFree can hand them
			// out again.
			if(proceduralTile.isStatic) {
				foreach(TileInstance tileInstance in proceduralTile.tileObjects) {
					tileInstance.inUse = false;
					tileInstance.gameObject.transform.position = Vector3.zero;
				}
			} else { 
				foreach(TileInstance tileInstance in proceduralTile.tileObjects) {
					tileInstance.inUse = false;
					// Dynamic instances go back to the recycler and leave tileObjects.
					proceduralTile.recycler.freeObject(tileInstance.gameObject);
				}
				proceduralTile.tileObjects.Clear();
			}
		}
	}

	/// <summary>
	/// Passes the object back to the recycler of each tile type whose gid matches.
	/// </summary>
	public void FreeObject(int theGID, GameObject theObject) {
		foreach(ProceduralTile proceduralTile in proceduralTiles) {
			if(theGID == proceduralTile.gid) {
				proceduralTile.recycler.freeObject(theObject);
			}
		}
	}

	public class ProceduralTile {
		public string path;
		public int gid;
		public int preloadAmount;
		public bool isStatic;
		public ObjectRecycler recycler;
		public List<TileInstance> tileObjects = new List<TileInstance>();
		public float xOffset;
		public float yOffset;

		/// <summary>
		/// Returns the first unused instance. If there is none, it instantiates a new one from path
		/// and appends it. Either way the instance is marked inUse before it is returned, so
		/// consecutive calls give distinct instances.
		/// </summary>
		public TileInstance nextFree{
			get { 
				TileInstance tileInstance;
				int tileInstanceIndex = -1;
				for (int i = 0; i < tileObjects.Count; i++) {
					if(!tileObjects[i].inUse) {
						tileInstanceIndex = i;
						break;
					}
				}
				
				if(tileInstanceIndex == -1) {
					tileInstance = new TileInstance();
					tileInstance.gameObject = Instantiate(Resources.Load(path)) as GameObject;
					tileInstance.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
					tileObjects.Add(tileInstance);
				} else {
					tileInstance = tileObjects[tileInstanceIndex];
				} 
				tileInstance.inUse = true;
				return tileInstance;
			}
		}
	}

	public class TileInstance {
		public bool inUse;
		public GameObject gameObject;
	}

}

/// <summary>
/// With all flags on by default, every door tile is placed as a block.
/// </summary>
public class ChunkGenerationInfo {
	public bool leftDoorOn = true;
	public bool rightDoorOn = true;
	public bool upDoorOn = true;
	public bool downDoorOn = true;
}
