/*
 * Keeps a single object across scene loads and destroys any later copy, so only the first
 * survives.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	// Singleton
	private static MusicPlayer instance = null;
	public static MusicPlayer Instance { get { return instance; } }
	
	private void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
		}
		else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
