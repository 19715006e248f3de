/*
 * Shows a level number that arrives as a SetLevelNumber message after Start has run.
 */
using UnityEngine;

public class LevelNumberDisplay : MonoBehaviour
{
	exSpriteFont spriteText;
	
	
	
	void Start () {
		spriteText = gameObject.GetComponent<exSpriteFont>();
	}
	
	void SetLevelNumber(int theNumber) {
		spriteText.text = theNumber.ToString();
	}
}
