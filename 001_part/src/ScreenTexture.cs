using UnityEngine;

public class ScreenTexture : MonoBehaviour {
	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
		// Reapplied every frame so the texture keeps filling the screen after a size change.
		guiTexture.pixelInset = new Rect(0,0, Screen.width, Screen.height);
	}
}
