/*
 * Fills the level result menu once, on its first Update, from the scene's "Game Director". Each
 * gem badge display gets TurnOn or TurnOff, and the time, goal time and coin count are written as
 * text. Time and coins are tinted red when the goal was missed.
 */
using UnityEngine;

public class LevelResultMenu : MonoBehaviour
{
	public GameObject diamondDisplay;
	public GameObject emeraldDisplay;
	public GameObject rubyDisplay;
	
	public GameObject timeDisplayObject;
	public GameObject clockDisplayObject;
	public GameObject coinDisplayObject;
	
	private exSpriteFont timeText;
	private exSpriteFont clockText;
	private exSpriteFont coinText;
	
	private GameDirector gameDirector;
	
	private bool firstFrame = true;
	
	void Start () {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
		timeText = timeDisplayObject.GetComponent<exSpriteFont>();
		clockText = clockDisplayObject.GetComponent<exSpriteFont>();
		coinText = coinDisplayObject.GetComponent<exSpriteFont>();
	}
	
	void Update () {
		if(firstFrame) {
			Color theRed = new Color(255, 0, 0, 255);
			
			if(gameDirector.diamondBadge) {
				diamondDisplay.SendMessage("TurnOn");
			} else {
				diamondDisplay.SendMessage("TurnOff");
			}
			
			if(gameDirector.emeraldBadge) {
				emeraldDisplay.SendMessage("TurnOn");
			} else {
				emeraldDisplay.SendMessage("TurnOff");
			}
			
			if(gameDirector.rubyBadge) {
				rubyDisplay.SendMessage("TurnOn");
			} else {
				rubyDisplay.SendMessage("TurnOff");
			}
			
			string timeString = ": " + StringExtended.SecondsToTimeFormattedString(gameDirector.levelCompleteSeconds);
			timeText.text = timeString;
			
			// Turns red only when the goal is exceeded; finishing exactly on the goal time keeps
			// the default color.
			if(gameDirector.levelCompleteSeconds > gameDirector.levelGoalSeconds) {
				timeText.topColor = theRed;
			}
			
			string clockString = ": " + StringExtended.SecondsToTimeFormattedString(gameDirector.levelGoalSeconds);
			clockText.text = clockString;
			
			
			// Reads ": collected/goal", such as ": 8/10".
			string coinString = ": " + gameDirector.levelCoins.ToString() + "/" + gameDirector.levelCoinGoal.ToString();
			coinText.text = coinString;

			// Any mismatch turns red, so 8/10 does and 10/10 doesn't.
			if(gameDirector.levelCoins != gameDirector.levelCoinGoal) {
				coinText.topColor = theRed;
			}
			
			firstFrame = false;
		}
	}

}
