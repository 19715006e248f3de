/*
 * Builds a level in the scene from a tile-map XML (map, tileset and layer elements with
 * comma-separated cell data) and from tile-info XML assets that map tileset positions to prefab
 * paths. Start runs three steps in a fixed order: ReadTileInfo builds tileSets3D, ReadLevelData
 * reads the map size and gives each known tile a global id, and GenerateLevel instantiates a
 * prefab for each non-zero cell of each recognised layer. Because of ExecuteInEditMode, Start also
 * runs in the editor, so GenerateLevel first destroys the previous output parents by name.
 * Regenerating therefore replaces the level instead of stacking a second copy.
 */
using UnityEngine;
using System.Xml;
using System.Text;

using System.Collections.Generic;

[ExecuteInEditMode()]
public class LevelGenerator : MonoBehaviour {
	
	/// <summary>
	/// When false, the "optional" layer is skipped and its parent is neither cleared nor created.
	/// </summary>
	public bool useOptionalLayer;
	
	/// <summary>
	/// World units per map cell; used for tile positions and for the height offset of the parents.
	/// </summary>
	public float tileSize = 1.0f;
	
	/// <summary>
	/// For exportable tiles, moves a child named "collider" under Collider Parent and gives it a
	/// MeshRenderer with colliderMaterial.
	/// </summary>
	public bool exportColliders;
	public Material colliderMaterial;
	
	public TextAsset levelData;
	/// <summary>
	/// Tilesets that share a name across these assets are merged into one TileSet3D.
	/// </summary>
	public TextAsset[] tileInfo;
	
	List<TileSet3D> tileSets3D = new List<TileSet3D> ();
	
	/// <summary>
	/// One list per layer, cleared and refilled by ParseLayerData each time that layer is read.
	/// </summary>
	List<int> mainLayerValues = new List<int> ();
	List<int> metaLayerValues = new List<int> ();
	List<int> bg1LayerValues = new List<int> ();
	List<int> bg2LayerValues = new List<int> ();
	List<int> fg1LayerValues = new List<int> ();
	List<int> fg2LayerValues = new List<int> ();
	List<int> curtainLayerValues = new List<int> ();
	
	List<int> optionalLayerValues = new List<int> ();
	
	XmlDocument xmlDocument;
	
	int width;
	int height;
	
	XmlNodeList tileSets;
	XmlNodeList layers;
	
	GameObject gridParent;
	GameObject exportParent;
	GameObject curtainParent;
	GameObject optionalParent;
	
	GameObject colliderParent;
	
	/// <summary>
	/// Chooses the parent for a tile: Curtain and Optional go to their own parents, and None goes
	/// to Grid Parent along with the export and collider handling.
	/// </summary>
	public enum TileType
	{
		None,
		Curtain,
		Optional
	}
	
	void Start () {
		ReadTileInfo();
		ReadLevelData();
		GenerateLevel();
	}
	
	/// <summary>
	/// For each tileset element, the tiles are appended to the existing entry with the same name,
	/// or a new entry is created for them.
	/// </summary>
	void ReadTileInfo()
	{
		foreach(TextAsset theTileInfo in tileInfo)
		{
			XmlDocument theXML = new XmlDocument();
			theXML.LoadXml(theTileInfo.text);
		
			XmlNodeList theNodes = theXML.GetElementsByTagName("tileset");
		
			foreach(XmlNode theNode in theNodes)
			{
				bool hasTileSet = false;
				
				string tileSetName = theNode.Attributes["name"].Value;
				
				for(int i = 0; i < tileSets3D.Count; i++)
				{
					if(tileSetName == tileSets3D[i].tileSetName)
					{
						AddTileSetToTileSets3D(theNode, i);
						hasTileSet = true;
						break;
					}
				}

				if(hasTileSet == false)
				{
					CreateTileSet3D(theNode);
				}
			}
		}
	}
	
	/// <summary>
	/// Every child node must carry path, position, exportable, height, width and flipped
	/// attributes; export-name is read only when exportable is true. int.Parse and bool.Parse throw
	/// on malformed text.
	/// </summary>
	void AddTileSetToTileSets3D(XmlNode theTileSet, int tileSet3DIndex)
	{
		XmlNodeList theTileNodes = theTileSet.ChildNodes;
		
		foreach(XmlNode theTileNode in theTileNodes)
		{
			Tile3D theTile3D = new Tile3D();
			theTile3D.prefabPath = theTileNode.Attributes["path"].Value;
			theTile3D.tileNumber = int.Parse(theTileNode.Attributes["position"].Value);
			theTile3D.exportable = bool.Parse(theTileNode.Attributes["exportable"].Value);
			theTile3D.height = int.Parse(theTileNode.Attributes["height"].Value);
			theTile3D.width = int.Parse(theTileNode.Attributes["width"].Value);
			theTile3D.flipped = bool.Parse(theTileNode.Attributes["flipped"].Value);
			
			if(theTile3D.exportable)
			{
				theTile3D.exportName = theTileNode.Attributes["export-name"].Value;
			}

			tileSets3D[tileSet3DIndex].tiles.Add(theTile3D);
		}
	}
	
	void CreateTileSet3D(XmlNode theTileSet)
	{
		TileSet3D theTileSet3D = new TileSet3D();
		theTileSet3D.tileSetName = theTileSet.Attributes["name"].Value;
		
		tileSets3D.Add(theTileSet3D);
		
		// The new set was just added, so its index is Count - 1.
		AddTileSetToTileSets3D(theTileSet, tileSets3D.Count - 1);
	}
	
	/// <summary>
	/// Reads only the first map element.
	/// </summary>
	void ReadLevelData()
	{	
		xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(levelData.text);
		
		XmlNodeList map = xmlDocument.GetElementsByTagName("map");
		
		XmlNode theMap = map.Item(0);
		
		width = int.Parse(theMap.Attributes["width"].Value);
		height = int.Parse(theMap.Attributes["height"].Value);
		
		tileSets = xmlDocument.GetElementsByTagName("tileset");
		layers = xmlDocument.GetElementsByTagName("layer");
		
		foreach(XmlNode theTileSet in tileSets)
		{
			string tileSetName = theTileSet.Attributes["name"].Value;
			int firstGID = int.Parse(theTileSet.Attributes["firstgid"].Value);
			
			foreach(TileSet3D theTileSet3D in tileSets3D)
			{
				if(tileSetName == theTileSet3D.tileSetName)
				{
					theTileSet3D.FirstGID = firstGID;
						
					foreach(Tile3D theTile3D in theTileSet3D.tiles)
					{
						// The position is 1-based within the tileset. For example, with firstgid
						// 33, position 1 gives GID 33 and position 5 gives 37. Tiles in tilesets
						// the map never names keep GID -1, which no positive cell value matches.
						theTile3D.GID = theTileSet3D.FirstGID - 1 + theTile3D.tileNumber;
					}
				}
			}
		}
	}
	
	void GenerateLevel()
	{
		// Old output is found by name. Optional Parent is cleared only when the optional layer is
		// in use.
		GameObject theGridParent = GameObject.Find("Grid Parent");
		
		if(theGridParent)
		{
			DestroyImmediate(theGridParent);
		}
		
		GameObject theExportParent = GameObject.Find("Export Parent");
		
		if(theExportParent)
		{
			DestroyImmediate(theExportParent);
		}
		
		GameObject theCurtainParent = GameObject.Find("Curtain Parent");
		
		if(theCurtainParent)
		{
			DestroyImmediate(theCurtainParent);
		}
		
		GameObject theColliderParent = GameObject.Find("Collider Parent");
		
		if(theColliderParent )
		{
			DestroyImmediate(theColliderParent);
		}
		
		if(useOptionalLayer)
		{
			GameObject theOptionalParent = GameObject.Find("Optional Parent");
		
			if(theOptionalParent)
			{
				DestroyImmediate(theOptionalParent);
			}
		}
		
		gridParent = new GameObject();
		gridParent.name = "Grid Parent";
		
		exportParent = new GameObject();
		exportParent.name = "Export Parent";
		
		curtainParent = new GameObject();
		curtainParent.name = "Curtain Parent";
		
		colliderParent = new GameObject();
		colliderParent.name = "Collider Parent";
		
		// The parents sit at y = height * tileSize, and rows are laid downward from there. For
		// example, with height 20 and tileSize 1, the parents are at y 20 and the bottom row is at
		// local y -19.
		Vector3 parentPosition = Vector3.zero;
		parentPosition.y += height * tileSize;
		gridParent.transform.position = parentPosition;
		exportParent.transform.position = parentPosition;
		curtainParent.transform.position = parentPosition;
		colliderParent.transform.position = parentPosition;
		
		if(useOptionalLayer)
		{
			optionalParent = new GameObject();
			optionalParent.name = "Optional Parent";
			optionalParent.transform.position = parentPosition;
		}
		
		// The layer name picks the target list, the z position and the tile type. main, meta,
		// curtain and optional use z 0, bg1 uses 1, bg2 uses 2, fg1 uses -1 and fg2 uses -2.
		// Unrecognised names are ignored. The first child of each layer must hold the
		// comma-separated text.
		foreach(XmlNode theLayer in layers)
		{
			TileType theTileType = TileType.None;
			
			string layerName = theLayer.Attributes["name"].Value;
			
			if(layerName == "main")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
			
				theTileType = TileType.None;
			
				ParseLayerData(theStringBuilder, 0, mainLayerValues);
				CreateLevelFromLayerData(mainLayerValues, 0, theTileType);
			}
			else if(layerName == "meta")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
			
				theTileType = TileType.None;
			
				ParseLayerData(theStringBuilder, 0, metaLayerValues);
				CreateLevelFromLayerData(metaLayerValues, 0, theTileType);
			}
			else if(layerName == "curtain")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
			
				theTileType = TileType.Curtain;
			
				ParseLayerData(theStringBuilder, 0, curtainLayerValues);
				CreateLevelFromLayerData(curtainLayerValues, 0, theTileType);
			}
			else if (layerName == "bg1")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
	
				theTileType = TileType.None;
		
				ParseLayerData(theStringBuilder, 0, bg1LayerValues);
				CreateLevelFromLayerData(bg1LayerValues, 1, theTileType);
			}
			else if(layerName == "bg2")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
	
				theTileType = TileType.None;
		
				ParseLayerData(theStringBuilder, 0, bg2LayerValues);
				CreateLevelFromLayerData(bg2LayerValues, 2, theTileType);
			}
			else if(layerName == "fg1")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
	
				theTileType = TileType.None;
		
				ParseLayerData(theStringBuilder, 0, fg1LayerValues);
				CreateLevelFromLayerData(fg1LayerValues, -1, theTileType);
			}
			else if(layerName == "fg2")
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
	
				theTileType = TileType.None;
		
				ParseLayerData(theStringBuilder, 0, fg2LayerValues);
				CreateLevelFromLayerData(fg2LayerValues, -2, theTileType);
			}
			else if((layerName == "optional") && useOptionalLayer)
			{
				XmlNode theData = theLayer.FirstChild;
		
				StringBuilder theStringBuilder = new StringBuilder(theData.InnerText);
				
				theTileType = TileType.Optional;
			
				ParseLayerData(theStringBuilder, 0, optionalLayerValues);
				CreateLevelFromLayerData(optionalLayerValues, 0, theTileType);
			}
		}
	}
	
	/// <summary>
	/// Values are consumed from the front of the builder, one pass per value, jumping back to the
	/// start instead of recursing so that the stack stays flat. The first call (count 0) empties the
	/// list.
	/// </summary>
	void ParseLayerData(StringBuilder theData, int count, List<int> theLayerValues) 
	{
		if(count == 0)
		{
			theLayerValues.Clear();
		}
		
	nextValue:
		if(theData[0] == '0')
		{
			if(theData[1] == ',')
			{
				theLayerValues.Add(0);
				
				theData.Remove(0, 2);
				
				count++;
				goto nextValue;
			}
			else
			{
				theLayerValues.Add(0);
			}
		}
		else 
		{
			// Drops the newline between rows before the digits are read.
			if(theData[0] == '\n')
			{
				theData.Remove(0, 1);
			}
			
			int numOfDigits = 0;
			
			bool hasComma = false;
			
			string theString;
			
			int theValue;
			
			char[] theChar;
			
			// The index of the first comma equals the digit count. For example, "125,7" has its
			// comma at 3, giving "125".
			for(int i = 0; i < theData.Length; i++)
			{
			
				char thisChar = theData[i];
				
				if(thisChar == ',')
				{
					numOfDigits = i;
					
					hasComma = true;
					
					break;
				}
			}
			
			// With no comma, the last value runs up to one character before the end of the buffer.
			// For example, "37\n" has length 3 and gives 2 digits, "37".
			if(hasComma == false)
			{
				numOfDigits = theData.Length - 1;
			}
			
			// The buffer holds the whole value, however many digits it has.
			theChar = new char[numOfDigits];
			theData.CopyTo(0, theChar, 0, numOfDigits);

			theString = new string(theChar);
			
			theValue = int.Parse(theString);
			
			theLayerValues.Add(theValue);
			
			if(hasComma == true)
			{
				// Removes the value and its comma, then jumps back for the next value.
				theData.Remove(0, numOfDigits + 1);
				count++;
				goto nextValue;
			}
		}
	}

	/// <summary>
	/// Index i runs through the cells row by row, and 0 means an empty cell. Tilesets are searched
	/// in order, and the first tile with a matching GID is used. A value that matches no tile
	/// places nothing.
	/// </summary>
	void CreateLevelFromLayerData(List<int> theLayerValues, float theZPosition, TileType theTileType)
	{	
 		for(int i = 0; i < theLayerValues.Count; i++)
		{
			int theLayerValue = theLayerValues[i];
			
			if(theLayerValue != 0)
			{
				bool foundTile = false;
				
				foreach(TileSet3D theTileSet3D in tileSets3D)
				{
					foreach (Tile3D theTile3D in theTileSet3D.tiles)
					{
						if(theLayerValue == theTile3D.GID)
						{
							Create3DTile(theTile3D, i, theZPosition, theTileType);
							foundTile = true;
							break;
						}
					}

					if(foundTile)
					{
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// A running total across all layers, appended to instance names so each name is distinct.
	/// </summary>
	int count;
	
	/// <summary>
	/// Resources.Load takes a path relative to a Resources folder. For exportable tiles, the child
	/// named by exportName must exist. It is moved under a new holder inside Export Parent, and the
	/// holder is later aligned with the tile.
	/// </summary>
	void Create3DTile(Tile3D tile3D, int index, float theZPosition, TileType theTileType)
	{
		count++;

		GameObject tile3DGameObject = (GameObject)Instantiate(Resources.Load(tile3D.prefabPath));

		if(CanChangeTileName(tile3DGameObject.name))
		{
			tile3DGameObject.name = tile3DGameObject.name + count;
		}
		
		GameObject exportGameObject = null;
		GameObject exportParentObject = null;
		
		GameObject colliderGameObject = null;
		
		GameObject colliderParentObject = null;
		
		if(theTileType == TileType.Curtain)
		{
			tile3DGameObject.transform.parent = curtainParent.transform;	
		}
		else if(theTileType == TileType.Optional)
		{
			tile3DGameObject.transform.parent = optionalParent.transform;
		}
		else
		{
			if(tile3D.exportable)
			{
				exportParentObject = new GameObject ();
                exportGameObject = tile3DGameObject.transform.Find (tile3D.exportName).gameObject;
				tile3DGameObject.transform.parent = gridParent.transform;
				exportParentObject.transform.parent = exportParent.transform;
				exportGameObject.transform.parent = exportParentObject.transform;
				
				if(exportColliders)
				{
					Transform colliderTransform = tile3DGameObject.transform.Find ("collider");
					colliderGameObject = colliderTransform != null ? colliderTransform.gameObject : null;
					if(colliderGameObject != null)
					{
						Debug.Log("collider object");
						colliderParentObject = new GameObject();
						colliderParentObject.transform.parent = colliderParent.transform;
						colliderGameObject.transform.parent = colliderParentObject.transform;

                        colliderGameObject.AddComponent<MeshRenderer>();
						colliderGameObject.renderer.material = colliderMaterial;
					}
					else
					{
						Debug.Log("no collider object");
					}
				}	
			}
			else
			{
				tile3DGameObject.transform.parent = gridParent.transform;	
			}
		}
		
		// column = index % width and row = index / width. For example, with width 10, tileSize 2
		// and index 23, x = 3 * 2 = 6 and y = -(20 / 10 * 2) = -4. The position is set as
		// localPosition under the parent.
		Vector3 tilePosition = gridParent.transform.position;
			
		tilePosition.x = index % width * tileSize;
		tilePosition.y = -((index - index % width) / width * tileSize);
		tilePosition.z = theZPosition;
		
		// A flipped tile is turned 180 degrees about z and shifted by its size in tiles. For
		// example, a 2x1 tile with tileSize 1 moves +2 in x and +1 in y.
		if(tile3D.flipped)
		{
			tile3DGameObject.transform.Rotate(new Vector3(0, 0, 180));
			tilePosition.x += tileSize * tile3D.width;
			tilePosition.y += tileSize * tile3D.height;
		}
		
		tile3DGameObject.transform.localPosition = tilePosition;
		
		// Every tile is also turned 180 degrees about y after it has been positioned.
		tile3DGameObject.transform.Rotate (new Vector3 (0, 180, 0));
		
		// The holders copy the tile's final local position and rotation, so the moved children
		// keep their placement relative to the tile. The collider holder exists only when a
		// collider child was found.
		if(exportGameObject)
		{
			if(exportParentObject)
			{
				exportParentObject.transform.localPosition = tile3DGameObject.transform.localPosition;
				exportParentObject.transform.rotation = tile3DGameObject.transform.rotation;
			}
			
			if(exportColliders && colliderParentObject != null)
			{
				colliderParentObject.transform.localPosition = tile3DGameObject.transform.localPosition;
				colliderParentObject.transform.rotation = tile3DGameObject.transform.rotation;
			}
		}
	}
	
	/// <summary>
	/// The three checkpoint clones keep their instantiated names and are not numbered.
	/// </summary>
	bool CanChangeTileName(string theTileName)
	{
		switch(theTileName)
		{
			case "Checkpoint 1(Clone)":
				return false;
			
			case "Checkpoint 2(Clone)":
				return false;
			
			case "Checkpoint 3(Clone)":
				return false;
		
			default:
				return true;
		}
	}
	
	[System.Serializable]
	public class TileSet3D
	{
		public string tileSetName;
		public List<Tile3D> tiles = new List<Tile3D>();
		
		/// <summary>
		/// Stays -1 until ReadLevelData finds a map tileset with the same name.
		/// </summary>
		private int firstGID = -1;
		
		public int FirstGID
		{
			get{return firstGID;}
			set{firstGID = value;}
		}
	}
	
	[System.Serializable]
	public class Tile3D
	{
		public string prefabPath;
		/// <summary>
		/// The tile's 1-based position in its tileset, and the input to its GID.
		/// </summary>
		public int tileNumber;
		public bool exportable;
		public string exportName;
		/// <summary>
		/// Size in cells; used only to shift flipped tiles.
		/// </summary>
		public int height;
		public int width;
		public bool flipped;
		
		private int gid = -1;
		
		public int GID
		{
			get{return gid;}
			set{gid = value;}
		} 
	}
}
