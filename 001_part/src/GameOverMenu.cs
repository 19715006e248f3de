/*
 * Drives the game over panel: TurnOn resets both buttons, points menu navigation at the reload
 * button, announces the menu and picks one of five titles at random. SetGoals, SetTime and
 * SetEnemies are private and reached by SendMessage. They write the run's results and pass each
 * value to the web page through Application.ExternalCall, under two stat names.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour
{
	public GameObject homeButton;
	public GameObject reloadButton;
	public GameObject titleObject;
	public GameObject goalObject;
	public GameObject timeObject;
	public GameObject enemyObject;
	
	private exSpriteFont titleFont;
	private exSpriteFont goalFont;
	private exSpriteFont timeFont;
	private exSpriteFont enemyFont;
	
	void Start () {
		titleFont = titleObject.GetComponent<exSpriteFont>();
		goalFont = goalObject.GetComponent<exSpriteFont>();
		timeFont = timeObject.GetComponent<exSpriteFont>();
		enemyFont = enemyObject.GetComponent<exSpriteFont>();
	}
	
	void Update () {
	}
	
	public void TurnOn() {
		homeButton.SendMessage("SelectOff");
		homeButton.SendMessage("HighlightOff");
		
		reloadButton.SendMessage("SelectOff");
		reloadButton.SendMessage("HighlightOff");
		Messenger<GameObject>.Broadcast("Set Menu Target", reloadButton);
		Messenger.Broadcast("Game Over Menu On");

		reloadButton.SendMessage("Highlight");
		// The int overload excludes the upper bound, so rand is 0 to 4 and each case below is
		// equally likely.
		int rand = Random.Range(0, 5);
		switch(rand) {
		case 0:
			titleFont.text = "Game Over!";
			break;
		case 1:
			titleFont.text = "Oh Noes!";
			break;
		case 2:
			titleFont.text = "Too Bad!";
			break;
		case 3:
			titleFont.text = "Try Harder!";
			break;
		case 4:
			titleFont.text = "You Are Dead!";			
			break;
		default:
			titleFont.text = "Game Over!";
			break;
		}
	}
	
	void SetGoals(int theGoals) {
		goalFont.text = theGoals.ToString();
		// Games Played is sent as 1 on each call, while the goal count goes to both the high score
		// and the total.
		Application.ExternalCall("kongregate.stats.submit", "Games Played", 1);
		Application.ExternalCall("kongregate.stats.submit", "Hi Score", theGoals);
		Application.ExternalCall("kongregate.stats.submit", "Total Goals", theGoals);
	}
	
	void SetTime(float theTime) {
		// Fractions are dropped before the split into minutes and seconds: 125.7 gives 125, then 2
		// and 5, shown as "2:05".
		int theSeconds = (int)theTime;
		int theMinutes = theSeconds / 60;
		int numberOfSecondsToWrite = theSeconds - (theMinutes * 60);
		string secondsToWrite;
		
		if(numberOfSecondsToWrite < 10) {
			secondsToWrite = "0" + numberOfSecondsToWrite.ToString();
		} else {
			secondsToWrite = numberOfSecondsToWrite.ToString();
		}
		
		string timeToDisplay = theMinutes.ToString() + ":" + secondsToWrite;
		timeFont.text = timeToDisplay;
		Application.ExternalCall("kongregate.stats.submit", "Longest Survival", theSeconds);
		Application.ExternalCall("kongregate.stats.submit", "Total Playing Time", theSeconds);
	}
	
	void SetEnemies(int theEnemies) {
		enemyFont.text = theEnemies.ToString();
		Application.ExternalCall("kongregate.stats.submit", "Most Enemy Kills", theEnemies);
		Application.ExternalCall("kongregate.stats.submit", "Total Enemy Kills", theEnemies);
	}
	
}
