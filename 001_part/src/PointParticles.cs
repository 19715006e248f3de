using UnityEngine;

public class PointParticles : MonoBehaviour {
 
 

	// PARTICLE STYLES 
	  
	[System.Serializable]
 	public class PointStyle {
 		public Color color;
 		public int numberOfPoints = 10;
 	}

	public PointStyle[] pointStyles;
	public Material pointMaterial;
	public float pointSize = 1f;
	

	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
	}
}
