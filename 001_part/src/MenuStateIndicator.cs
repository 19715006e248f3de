/*
 * Slide page indicator: TurnOn and TurnOff messages show or hide selectedImage.
 */
using UnityEngine;

public class MenuStateIndicator : MonoBehaviour 
{
	public GameObject selectedImage;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void TurnOn()
	{
		selectedImage.active = true;
	}
	
	void TurnOff()
	{
		selectedImage.active = false;
	}
}
