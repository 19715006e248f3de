using UnityEngine;

public class FrontLight : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Renderer is forced on at start, whatever its state in the scene.
		renderer.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
