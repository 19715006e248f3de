/*
 * Fills the end-of-run menu with the coin, diamond, emerald and ruby counts from the scene's "Game
 * Director" object, each shown as "x " plus the number, so 7 reads "x 7".
 */
using UnityEngine;

public class EndlessLevelResultMenu : MonoBehaviour
{
	public GameObject coinDisplayObject;
	public GameObject diamondDisplayObject;
	public GameObject emeraldDisplayObject;
	public GameObject rubyDisplayObject;
	
	private exSpriteFont coinText;
	private exSpriteFont diamondText;
	private exSpriteFont emeraldText;
	private exSpriteFont rubyText;
	
	private GameDirector gameDirector;
	
	private bool firstFrame = true;

	void Start () {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
		coinText = coinDisplayObject.GetComponent<exSpriteFont>();
		diamondText = diamondDisplayObject.GetComponent<exSpriteFont>();
		emeraldText = emeraldDisplayObject.GetComponent<exSpriteFont>();
		rubyText = rubyDisplayObject.GetComponent<exSpriteFont>();
	}
	
	void Update () {
		// Writes only once, on the first Update after Start; later changes to the director's
		// counts are not shown.
		if(firstFrame) {
			coinText.text = xFormattedString(gameDirector.numberOfCoins);
			diamondText.text = xFormattedString(gameDirector.numberOfDiamonds);
			emeraldText.text = xFormattedString(gameDirector.numberOfEmeralds);
			rubyText.text = xFormattedString(gameDirector.numberOfRubies);	
			firstFrame = false;
		}
	}
	string xFormattedString(int theNumber) {
		return "x " +theNumber.ToString();
	}
}
