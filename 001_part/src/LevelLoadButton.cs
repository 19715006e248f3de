/*
 * Asks MenuDirector to load the scene named in levelToLoad, unless it is left at "none".
 */
using UnityEngine;

public class LevelLoadButton : MenuButton
{
	public string levelToLoad = "none";
	
	protected override void Selected() {
		if(levelToLoad != "none") {
			Debug.Log("selected");
			Messenger<string>.Broadcast("Load Specific Level", levelToLoad);
			SelectOn();
			
		}
	}
}
