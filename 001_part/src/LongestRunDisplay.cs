/*
 * Shows the director's longest distance once, on the first Update, so 250 reads "250m"; Awake
 * finds the director before that runs.
 */
using UnityEngine;

public class LongestRunDisplay : MonoBehaviour
{
	private exSpriteFont spriteText;
	private GameDirector gameDirector;
	
	private bool firstFrame = true;
	
	void Start () {
		spriteText = gameObject.GetComponent<exSpriteFont>();

	}
	
	void Awake() {
		gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
	}
	
	void Update () {
		if(firstFrame) {
			int theDistance = gameDirector.GetHiPlayerDistance();
			spriteText.text = theDistance.ToString() + "m";
			firstFrame = false;
		} 
	}
}
