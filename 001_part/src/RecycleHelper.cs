using UnityEngine;

/// <summary>
/// Carries only chunkID, default 1, which can be set per instance in the Inspector.
/// </summary>
public class RecycleHelper : MonoBehaviour {
	
	public int chunkID = 1;
	
	void Start () {
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
