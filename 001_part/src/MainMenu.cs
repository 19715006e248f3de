/*
 * Shows on the main menu how many gem, coin and clock badges have been collected. The counts are
 * read once from the "Game Director" on the first Update and written as "x " plus the count.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject diamondDisplayObject;
	public GameObject coinDisplayObject;
	public GameObject clockDisplayObject;
	
	private exSpriteFont diamondText;
	private exSpriteFont coinText;
	private exSpriteFont clockText;
	
	private GameDirector gameDirector;
	
	private bool firstFrame = true;
	
	void Start () {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
		diamondText = diamondDisplayObject.GetComponent<exSpriteFont>();
		coinText = coinDisplayObject.GetComponent<exSpriteFont>();
		clockText	= clockDisplayObject.GetComponent<exSpriteFont>();
	}
	
	void Update () {
		// Runs after every Start, so the director and all three fonts are set by now.
		if(firstFrame) {
			diamondText.text = xFormattedString(gameDirector.NumberOfGemBadgesCollected());
			coinText.text = xFormattedString(gameDirector.NumberOfCoinBadgesCollected());
			clockText.text = xFormattedString(gameDirector.NumberOfClockBadgesCollected());
			firstFrame = false;
		}
	}
	
	string xFormattedString(int theNumber) {
		return "x " +theNumber.ToString();
	}


}
