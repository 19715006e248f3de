using UnityEngine;

public class SharedMaterialColorFix : MonoBehaviour {
	public Color color;
	
	// Use this for initialization
	void Start () {
		// This edits the shared material, so every renderer using it changes.
		renderer.sharedMaterial.color = color;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
