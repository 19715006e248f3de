using UnityEngine;

public class Lava : MonoBehaviour
{

	public float speed = 10.0f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scrolls the texture diagonally, +x and -y, at speed texture units per second.
		float offset = Time.time*speed;
	        renderer.material.mainTextureOffset = new Vector2(offset, -offset);
	}
}
