/*
 * Each frame, once SetChunk has supplied its Chunk's destroyer, the tile checks its height. When
 * it falls below the destroyer, it hands itself and its gid back to Chunk.FreeObject.
 */
using UnityEngine;

public class ChunkTile : MonoBehaviour {

	// Update is called once per frame
	void Update () {


        if (destroyer)
        {
            CheckForDestruction();
        }
	}

    void CheckForDestruction()
    {
        if (transform.position.y < destroyer.transform.position.y)
        {
            chunk.FreeObject(gid, gameObject);
        }
    }

    void SetChunk(Chunk theChunk)
    {
        chunk = theChunk;
        destroyer = chunk.destroyer;
    }

    void SetGID(int theGID)
    {
        gid = theGID;
    }

    Chunk chunk;
    GameObject destroyer;

    int gid;
}
