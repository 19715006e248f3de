using UnityEngine;

public class RandomForCodes : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// Logs 23 values from 2 to 23; the int overload of Range excludes its upper bound.
		for(int i = 0; i < 23; i++)
		{
			Debug.Log(Random.Range(2, 24));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
