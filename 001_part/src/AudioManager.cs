/*
 * Plays a one-shot clip on this object's AudioSource when grab or goal events arrive through
 * Messenger; the gem, emerald and ruby events all share the gem clip and gem volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip coinSound;
	public AudioClip gemSound;
	public AudioClip goalSound;
	
	public float coinVolume = 1f;
	public float gemVolume = 1f;
	public float goalVolume = 1f;
	
	private void OnEnable() {
		Messenger.AddListener("Coin Grabbed", PlayCoin);
		Messenger.AddListener("Gem Grabbed", PlayGem);
		Messenger.AddListener("Emerald Grabbed", PlayGem);
		Messenger.AddListener("Ruby Grabbed", PlayGem);
		Messenger.AddListener("Goal Scored", PlayGoal);
	}
	
	/// <summary>
	/// Removes each of the five listeners added in OnEnable, so a disabled manager no longer reacts
	/// to these events.
	/// </summary>
	private void OnDisable() {
		Messenger.RemoveListener("Coin Grabbed", PlayCoin);
		Messenger.RemoveListener("Gem Grabbed", PlayGem);
		Messenger.RemoveListener("Emerald Grabbed", PlayGem);
		Messenger.RemoveListener("Ruby Grabbed", PlayGem);
		Messenger.RemoveListener("Goal Scored", PlayGoal);
	}
	
	private void PlayCoin() {
		// The source volume is set just before each shot because all three sounds go through this
		// one AudioSource.
		audio.volume = coinVolume;
		audio.PlayOneShot(coinSound);
	}
	
	private void PlayGem() {
		audio.volume = gemVolume;
		audio.PlayOneShot(gemSound);
	}
	
	private void PlayGoal() {
		audio.volume = goalVolume;
		audio.PlayOneShot(goalSound);
	}
}
