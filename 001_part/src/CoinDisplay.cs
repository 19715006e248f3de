/*
 * Shows coins as collected over total, so 3 of 10 reads "3/10"; each setter redraws at once.
 */
using UnityEngine;

public class CoinDisplay : MonoBehaviour
{
	int numberOfCoinsInLevel = 0;
	int numberOfCoinsCollected = 0;
	exSpriteFont spriteText;
	
	
	
	void Start () {
		spriteText = gameObject.GetComponent<exSpriteFont>();
	}
	
	/// <summary>
	/// Both setters need Start to have run, since UpdateDisplay writes to spriteText.
	/// </summary>
	public void SetNumberOfCoinsInLevel(int theCoins) {
		numberOfCoinsInLevel = theCoins;
		UpdateDisplay();
	}
	public void SetNumberOfCoinsCollected(int theCoins) {
		numberOfCoinsCollected = theCoins;
		UpdateDisplay();
	}
	
	void UpdateDisplay() {
		string displayString = numberOfCoinsCollected.ToString() + "/" + numberOfCoinsInLevel.ToString();
		spriteText.text = displayString;
	}
}
