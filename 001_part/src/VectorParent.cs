/*
 * Copies one line shape to the world position of each object with a given tag and merges the
 * copies into a single line. The line is drawn without a transform and redrawn every
 * updateFrequency frames.
 */
using UnityEngine;

public class VectorParent : MonoBehaviour {

	public string objectTag;
	public TextAsset lineData;
	public Material lineMaterial;

	public float lineWidth = 2.0f;
	public int updateFrequency = 30;

	int frames = 0;

	VectorLine line;
	GameObject[] vectorObjects;


	void Start ()
	{
		vectorObjects = GameObject.FindGameObjectsWithTag (objectTag);
		
	
		Vector3[] newLinePoints = Vector.BytesToVector3Array (lineData.bytes);
		
		// Each tagged object adds a full copy of the points: 8 points and 3 objects give 24 in the
		// merged array.
		int numberOfPoints = newLinePoints.Length * vectorObjects.Length;
		Vector3[] finalLinePoints = new Vector3[numberOfPoints];
		
		int index = 0;
		
		foreach (GameObject vectorObject in vectorObjects) {
			// Decoded again for each object, so the position offsets go into a new array rather
			// than an earlier copy.
			Vector3[] localLinePoints = Vector.BytesToVector3Array (lineData.bytes);
			
			for (int i = 0; i < localLinePoints.Length; i++) {
				localLinePoints [i].x += vectorObject.transform.position.x;
				localLinePoints [i].y += vectorObject.transform.position.y;
				localLinePoints [i].z += vectorObject.transform.position.z;
			
				Debug.Log (localLinePoints [i]);
				
				finalLinePoints [index] = localLinePoints [i];
				index++;
			}
		}
		
		// Create the VectorLine.
		
		if (lineMaterial) {
			line = new VectorLine ("durrr", finalLinePoints, lineMaterial, lineWidth);
		} else {
			line = new VectorLine ("durrr", finalLinePoints, null, lineWidth);
		}
		
		
		Vector.DrawLine3D( line );
	}

	void Update ()
	{
		frames ++;
		
		if (frames % updateFrequency == 0) {
			
			Vector.DrawLine3D( line );
		}
	}
}
