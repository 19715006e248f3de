using UnityEngine;

public class BackgroundVector : MonoBehaviour {
	
	// SETTINGS 
		public TextAsset lineData;
		public Material lineMaterial;
		public Color topColor, bottomColor;
		public float lineWidth = 2;
		public bool useAsParent = true;

	// CALC 
		VectorLine line;

	// Init
		void Start () {
			
			// LOAD THE VECTOR LINE DATA 
			Vector3[] points = Vector.BytesToVector3Array(lineData.bytes);
			// The first color goes to the line's start and the last to its end.
			Color[] gradient = {bottomColor, topColor};
			
			// CREATE THE VECTOR LINE 
			if (lineMaterial) {
				line = new VectorLine("Background Vector", points, lineMaterial, lineWidth);
			} else {
				line = new VectorLine("Background Vector", points, null, lineWidth);
			}	
			Vector.DrawLine3D(line, transform);
			Vector.SetColorsSmooth(line, gradient);
			
			// MAKE THIS THE PARENET IF NEED BE 
			GameObject vectorLineParent = GameObject.Find("Vector Background Vector");
			if (useAsParent) {
				vectorLineParent.transform.parent = this.transform;
			}
		}
	
	// Update is called once per frame
		void Update () {
		
		}
}
