/*
 * Loads the scene named in firstLevel as soon as this object wakes.
 */
using UnityEngine;

public class Preload : MonoBehaviour
{
	public string firstLevel = "none";
	
	private void Awake() {
		Application.LoadLevel(firstLevel);
	}
}
