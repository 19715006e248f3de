using UnityEngine;

public class SharedMaterialTextureFix : MonoBehaviour {
	public Texture2D texture;
	
	// Use this for initialization
	void Start () {
		// This edits the shared material, so every renderer using it changes.
		renderer.sharedMaterial.mainTexture = texture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
