/*
 * Shows the director's high score once, zero-padded to six digits, and removes the new-high-score
 * marker when this run didn't beat it.
 */
using UnityEngine;

public class HiScoreDisplay : MonoBehaviour
{
	public GameObject newHiScoreDisplay;
	
	private exSpriteFont spriteText;
	private GameDirector gameDirector;
	
	private bool scoreShown = false;
	
	void Start () {
		spriteText = gameObject.GetComponent<exSpriteFont>();
	}
	
	/// <summary>
	/// Awake runs before Start and before the first Update, so the director is found before Update
	/// reads from it.
	/// </summary>
	void Awake() {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
	}
	
	/// <summary>
	/// Runs once. The new high score marker is destroyed unless this run set a new high score.
	/// </summary>
	void Update () {
		if(!scoreShown) {
			SetScore(gameDirector.GetHiScore());
			scoreShown = true;
			if(newHiScoreDisplay) {
				if(!gameDirector.IsNewHighScore()) {
					Destroy(newHiScoreDisplay);
				}
			}
		}
	}
	
	public void SetScore(int theNewScore) {
		string theString;
		
		// Pads to six digits: 42 becomes "000042" and 12345 becomes "012345"; 100000 and above is
		// shown as is.
		if(theNewScore < 10) {
			theString = "00000" + theNewScore.ToString();
		} else if(theNewScore < 100) {
			theString = "0000" + theNewScore.ToString();
		} else if(theNewScore < 1000) {
			theString = "000" + theNewScore.ToString();
		} else if(theNewScore < 10000) {
			theString = "00" + theNewScore.ToString();
		} else if(theNewScore < 100000) {
			theString = "0" + theNewScore.ToString();		
		} else {
			theString = theNewScore.ToString();		
		} 
		spriteText.text = theString;
	}
}
