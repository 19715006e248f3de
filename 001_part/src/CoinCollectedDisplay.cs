/*
 * Hides a marker image at start and shows it when a TurnOn message arrives.
 */
using UnityEngine;

public class CoinCollectedDisplay : MonoBehaviour
{
	public GameObject selectedImage;

	void Start () {
		selectedImage.active = false;
	}
	
	void Update () {
	}
	
	void TurnOn() {
		selectedImage.active = true;
	}
}
