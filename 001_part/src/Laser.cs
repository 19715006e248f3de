/*
 * Draws a fixed 3D line from the origin to 100 units along x once, using the given material or
 * none.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	
	// SETTINGS 

	public Material lineMaterial;
	VectorLine line;

	// INIT 
	void Start () {
		Vector3[] points = new Vector3[2]; 
		points[0] = new Vector3(0, 0, 0);
		points[1] = new Vector3(100,0,0);
		
		// CREATE THE VECTOR LINE 
		if (lineMaterial) {
			line = new VectorLine("hi", points, lineMaterial, 2);
		} else {
			line = new VectorLine("hi", points, null, 2);
		}	
		
		Vector.DrawLine3D(line);
	}
	
	void Update () {
		
	}
}
