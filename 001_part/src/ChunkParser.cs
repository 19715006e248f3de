/*
 * Reads an XML tile map from a TextAsset when it starts, including in edit mode. It copies the
 * map's width and height into the ChunkInfo on the same object. It then walks the comma-separated
 * tile ids of the layers named "main" and "meta", counting the nonzero ids. When fillOutInfo is
 * set, it also writes each nonzero tile's grid cell and id into ChunkInfo. When createSpace is
 * set, it sizes ChunkInfo's tile array from that count.
 */
using UnityEngine;
using System.Xml;
using System.Text;

[ExecuteInEditMode]
public class ChunkParser : MonoBehaviour {

	// Use this for initialization
	void Start () {
        chunkInfo = gameObject.GetComponent<ChunkInfo>();


        // ReadChunkData must run first, because it loads the document, gathers the layer nodes and
        // sets width and height for SetTileInfo.
        ReadChunkData();
        ReadLayers();

        if (createSpace)
        {
            // The array can only be sized after counting. With fillOutInfo set, SetTileInfo writes
            // into chunkInfo.tiles during counting, so that array must already exist from an
            // earlier run.
            chunkInfo.SetNumberOfTiles(numberOfTiles);
        }
    }

    void ReadChunkData()
    {

        xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(tileMap.text);

        XmlNodeList mapNodes = xmlDocument.GetElementsByTagName("map");

        XmlNode mapInfoNode = mapNodes.Item(0);
        width = int.Parse(mapInfoNode.Attributes["width"].Value);
        height = int.Parse(mapInfoNode.Attributes["height"].Value);

        chunkInfo.width = width;
        chunkInfo.height = height;

        layers = xmlDocument.GetElementsByTagName("layer");
    }

    void ReadLayers()
    {
        foreach(XmlNode layerNode in layers)
        {
            string name = layerNode.Attributes["name"].Value;

            if (name == "main")
            {
                XmlNode dataNode = layerNode.FirstChild;
                StringBuilder dataBuilder = new StringBuilder(dataNode.InnerText);

                ParseLayerData(dataBuilder, 0);
            }

            else if (name == "meta")
            {
                XmlNode dataNode = layerNode.FirstChild;
                StringBuilder dataBuilder = new StringBuilder(dataNode.InnerText);

                ParseLayerData(dataBuilder, 0);
            }
        }
    }     

    /// <summary>
    /// Consumes one value from the front of theData per call and recurses with count + 1, so count
    /// is the cell's index within the layer. "0," pairs are dropped without being parsed.
    /// </summary>
    void ParseLayerData(StringBuilder theData, int count)
    {

        char firstChar = theData[0];

        if (firstChar == '0')
        {
            char secondChar = theData[1];

            if (secondChar == ',')
            {
                theData.Remove(0, 2);
                ParseLayerData(theData, count + 1);
                return;
            }

            else
            {
                return;
            }
        }

        if (firstChar == '\n')
        {
            theData.Remove(0, 1);
        }

        int commaPosition = 0;
        bool hasComma = false;
        
        char[] readNumber = new char[3];

        for (int i = 0; i < theData.Length; i++)
        {
            char c = theData[i];

            if (c == ',')
            {
                //use this number
                commaPosition = i;
                hasComma = true;
                break;
            }
        }

        if (!hasComma)
        {
            commaPosition = theData.Length - 1;
        }

        theData.CopyTo(0, readNumber, 0, commaPosition);

        int gid = int.Parse(new string(readNumber));

        if (gid != 0)
        {
            if (fillOutInfo)
            {
                // numberOfTiles serves as the write index, so nonzero tiles are packed in data
                // order.
                SetTileInfo(count, numberOfTiles, gid);
            }

            numberOfTiles++;
        }

        if (hasComma)
        {
            theData.Remove(0, commaPosition + 1);
            ParseLayerData(theData, count + 1);
        }
    }

    /// <summary>
    /// Example with width 16 and height 12: count 17 gives x 1 and row 1, and the row is flipped to
    /// y = 12 - 1 - 1 = 10. The first data row therefore becomes the top row.
    /// </summary>
    void SetTileInfo(int theCount, int theIndex, int theGID)
    {            
        int xPosition = theCount % width;
        int yPosition = ((theCount - (theCount % width)) / width);

        yPosition = height - yPosition - 1;


        chunkInfo.SetTileInfo(theIndex, xPosition, yPosition, theGID);
    }

    public bool createSpace;
    public bool fillOutInfo;

    public TextAsset tileMap;

    ChunkInfo chunkInfo;

    int numberOfTiles = 0;

    XmlDocument xmlDocument;

    XmlNodeList layers;

    int width;
    int height;
}
