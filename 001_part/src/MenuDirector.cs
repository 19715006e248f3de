/*
 * Turns menu requests into scene loads. The Play, Next Level, Home and Load Specific Level
 * messages each broadcast "Level End" and set a waiting flag. Nothing loads until "Fade Out
 * Finished" arrives, when FadeOutFinished loads the scene that matches the flag. For individual
 * levels, the first Update copies the current and next scene names from the scene's "Game
 * Director".
 */
using UnityEngine;

public class MenuDirector : MonoBehaviour
{
	public bool isIndividualLevel;
	public string nextLevel;
	public string homeLevel;
	public string currentLevel;
	private bool waitingForLevelPlay = false;
	private bool waitingForHomeFadeOut = false;
	private bool waitingForSpecificLevel = false;
	private bool waitingForLevelNext = false;
	private string specificLevel;
	
	private GameDirector gameDirector;
	
	private bool firstFrame = true;
	
	void Start() {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
	}
	
	void Update() {
		if(firstFrame) {
			// The inspector values for the two names are overwritten here only when
			// isIndividualLevel is set.
			if(isIndividualLevel) {
				currentLevel = gameDirector.currentLevel;
				nextLevel = gameDirector.nextLevel;
			}
			firstFrame = false;
			}	
	}
	
	void OnEnable() {
		Messenger.AddListener("Level Can Start", LevelCanStart);
		Messenger.AddListener("Level Has Started", LevelHasStarted);
		Messenger.AddListener("Reload", ReloadButtonPressed);
		Messenger.AddListener("Fade Out Finished", FadeOutFinished);
		Messenger.AddListener("Play", PlayButtonPressed);
		Messenger.AddListener("Home", HomeButtonPressed);
		Messenger<string>.AddListener("Load Specific Level", LoadSpecificLevel);
		Messenger.AddListener("Next Level", NextLevelPressed);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("Level Can Start", LevelCanStart);
		Messenger.RemoveListener("Level Has Started", LevelHasStarted);
		Messenger.RemoveListener("Reload", ReloadButtonPressed);
		Messenger.RemoveListener("Fade Out Finished", FadeOutFinished);
		Messenger.RemoveListener("Play", PlayButtonPressed);
		Messenger.RemoveListener("Home", HomeButtonPressed);	
		Messenger<string>.RemoveListener("Load Specific Level", LoadSpecificLevel);
		Messenger.RemoveListener("Next Level", NextLevelPressed);
	}
	
	void LevelCanStart() {
		
	}
	
	void LevelHasStarted() {
		
	}
	
	void ReloadButtonPressed() {
		
	}
	
	void FadeOutFinished() {
		
		// Flags are tested in this order and never cleared. If several are set, play wins over
		// home, home over a specific level, and a specific level over next.
		if(waitingForLevelPlay) {
			
			// Play in an individual level replays that level; otherwise it moves on to nextLevel.
			if(isIndividualLevel) {
				Application.LoadLevel(currentLevel);
			} else {
				Application.LoadLevel(nextLevel);
			}
		} else if(waitingForHomeFadeOut) {
			Application.LoadLevel(homeLevel);
		} else if(waitingForSpecificLevel) {
			Application.LoadLevel(specificLevel);
		} else if(waitingForLevelNext) {
			Application.LoadLevel(nextLevel);
		}
	}
	
	void PlayButtonPressed() {
		Messenger.Broadcast("Level End");
		waitingForLevelPlay = true;
	}
	
	void NextLevelPressed() {
		Messenger.Broadcast("Level End");
		waitingForLevelNext = true;
	}
	
	void HomeButtonPressed() {
		Messenger.Broadcast("Level End");
		waitingForHomeFadeOut = true;
	}
	
	void LoadSpecificLevel(string theLevel) {
		// The name is stored before the broadcast, so it is in place whenever the fade ends.
		specificLevel = theLevel;
		Messenger.Broadcast("Level End");
		waitingForSpecificLevel = true;
	}
}
