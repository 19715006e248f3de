/*
 * Builds a one-unit quad mesh at Start and maps it to a pixel rectangle of a texture atlas, given
 * as top-left and bottom-right pixel corners measured from the atlas's top edge. ChangeUVs remaps
 * that same mesh to another rectangle, so Start must run first. The script also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Sprite : MonoBehaviour {
	
	public Texture2D textureAtlas;
	
	public Vector2 UVPosition;
	public Vector2 UVBottomRight;
	public int UVWidth = 100;
	public int UVHeight = 100;
	
	private Mesh mesh;
	
	
	private void Start() {
		// Width and height are recomputed from the two corners, overwriting any inspector values.
		UVWidth = (int)UVBottomRight.x - (int)UVPosition.x;
		UVHeight = (int)UVBottomRight.y - (int)UVPosition.y;
		renderer.sharedMaterial.mainTexture = textureAtlas;
		
		// Pixel y counts down from the top while texture v counts up, hence the 1 minus. Example:
		// in a 512-high atlas, pixel rows 0 to 128 give v from 1 down to 0.75.
		Vector2 UVPositionFromTextureSpace = new Vector2(UVPosition.x / textureAtlas.width, 1f - UVPosition.y / textureAtlas.height);
		Vector2 UVBottomRightFromTextureSpace = new Vector2((UVPosition.x + UVWidth) / textureAtlas.width, 1f - ((UVPosition.y + UVHeight) / textureAtlas.height));
		
		
		Vector3[] vertices = new Vector3[4];
		Vector3[] normals = new Vector3[4];
		Vector2[] uvs = new Vector2[4];
		int[] indices = new int[6];
		
		vertices[0] = new Vector3(0f, 0f, 0f);//Bottom Left
		vertices[1] = new Vector3(1f, 0f, 0f);//Bottom Right
		vertices[2] = new Vector3(0f, 1f, 0f);//Top Left
		vertices[3] = new Vector3(1f, 1f, 0f);//Top Right
		
		for(int i=0;i<normals.Length;i++) {
			normals.SetValue(Vector3.forward, i);
		}
		
		// Bottom vertices take the lower v and top vertices the higher v, so the image appears
		// upright.
		uvs[0] = new Vector2(UVPositionFromTextureSpace.x, UVBottomRightFromTextureSpace.y);
		uvs[1] = new Vector2(UVBottomRightFromTextureSpace.x, UVBottomRightFromTextureSpace.y);
		uvs[2] = new Vector2(UVPositionFromTextureSpace.x, UVPositionFromTextureSpace.y);
		uvs[3] = new Vector2(UVBottomRightFromTextureSpace.x, UVPositionFromTextureSpace.y);
		
		// Two triangles, 0-2-3 and 0-3-1, cover the quad.
		indices[0] = 0;
		indices[1] = 2;
		indices[2] = 3;
		indices[3] = 0;
		indices[4] = 3;
		indices[5] = 1;
	  	
		mesh = new Mesh();
		MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.uv = uvs;
		mesh.triangles = indices;
	  	
		meshFilter.mesh = mesh;
	}
	
	public void ChangeUVs(Vector2 theUVPosition, Vector2 theUVBottomRight) {
		Vector2[] uvs = new Vector2[4];
		UVWidth = (int)theUVBottomRight.x - (int)theUVPosition.x;
		UVHeight = (int)theUVBottomRight.y - (int)theUVPosition.y;
		
		Vector2 UVPositionFromTextureSpace = new Vector2(theUVPosition.x / textureAtlas.width, 1f - theUVPosition.y / textureAtlas.height);
		Vector2 UVBottomRightFromTextureSpace = new Vector2((theUVPosition.x + UVWidth) / textureAtlas.width, 1f - ((theUVPosition.y + UVHeight) / textureAtlas.height));
		
		uvs[0] = new Vector2(UVPositionFromTextureSpace.x, UVBottomRightFromTextureSpace.y);
		uvs[1] = new Vector2(UVBottomRightFromTextureSpace.x, UVBottomRightFromTextureSpace.y);
		uvs[2] = new Vector2(UVPositionFromTextureSpace.x, UVPositionFromTextureSpace.y);
		uvs[3] = new Vector2(UVBottomRightFromTextureSpace.x, UVPositionFromTextureSpace.y);
		
		mesh.uv = uvs;		
	}
}
