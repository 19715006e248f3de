/*
 * Toggles all game audio on and off and keeps the choice in PlayerPrefs under "Use Audio" as 1 or
 * 0. CustomStart applies the stored choice to AudioListener.volume and the off icon. OnEnable
 * refreshes only the icon and the flag. Selected flips the state and saves it.
 */
using UnityEngine;

public class AudioButton : MenuButton
{
	public GameObject offSprite;
	private bool audioIsOn = true;
	private bool pressedLastFrame;
	private bool pressedThisFrame;
	
	
	protected override void CustomStart () {
		base.CustomStart();

		// A missing key counts as on; any stored value above zero is on, and zero or below is off.
		if(PlayerPrefs.HasKey("Use Audio")) {
			if(PlayerPrefs.GetInt("Use Audio") > 0) {
				audioIsOn = true;
				offSprite.active = false;
				AudioListener.volume = 1;
			} else {
				audioIsOn = false;
				offSprite.active = true;
				AudioListener.volume = 0;
			}
		} else {
			audioIsOn = true;
			offSprite.active = false;
			
		}
		
	}
	
	protected override void OnEnable() {
		base.OnEnable();
		if(PlayerPrefs.HasKey("Use Audio")) {
			if(PlayerPrefs.GetInt("Use Audio") > 0) {
				audioIsOn = true;
				offSprite.active = false;
			} else {
				audioIsOn = false;
				offSprite.active = true;
			}
		} else {
			audioIsOn = true;
			offSprite.active = false;
			
		}
	}
	
	protected override void Selected() {
		Debug.Log("audio select");
		if(audioIsOn) {
			audioIsOn = false;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("Use Audio", 0);
			offSprite.active = true;
						
		} else {
			audioIsOn = true;
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("Use Audio", 1);
			offSprite.active = false;
		}
	}
}
