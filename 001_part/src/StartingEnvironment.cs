/*
 * Destroys itself once the Wall object, found at Start, passes x 40.
 */
using UnityEngine;

public class StartingEnvironment : MonoBehaviour
{
	public Transform wall;

	void Start()
	{
		wall = GameObject.Find("Wall").transform;
	}
	
	void Update()
	{
		if (wall.position.x > 40)
		{
			Destroy(gameObject);
		}

	}
}
