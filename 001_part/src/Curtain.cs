/*
 * Hides and reveals a group of child tiles and an optional water object when the TurnOff and
 * TurnOn messages arrive. TurnOff sends each child tile back along z after a random delay and
 * lowers the water. TurnOn brings each tile to z zero and raises the water to where it was at
 * Start. The isOn flag makes a call that doesn't change the state do nothing.
 */
using UnityEngine;
using System.Collections;

public class Curtain : MonoBehaviour
{
	public GameObject water;
	private Vector3 waterStartPosition;
	private Vector3 waterMovePosition;
	
	public float moveTime = 1.0f;
	private bool isOn = true;
	
	
	void Start()
	{
		if (water)
		{
			waterStartPosition = water.transform.position;
			waterMovePosition = waterStartPosition;
			// The water's target is 20 units below its start, so a start y of 3 gives a target y
			// of -17.
			waterMovePosition.y -= 20.0f;
		}
	}
	
	void Update()
	{
	}
	
	void TurnOff()
	{
		if (isOn)
		{
			// Tiles still waiting to come back from TurnOn stop waiting, so none comes back late.
			StopAllCoroutines();
			int i = 0;
			foreach (Transform child in transform)
			{
				i++;
				// Random.value*0.5f staggers the tiles over 0 to 0.5 seconds, so they leave one by
				// one rather than all at once.
				StartCoroutine(TurnOffTile(child.gameObject, Random.value*0.5f));
			}
		
			if (water)
			{
				iTween.MoveTo(water, iTween.Hash("position", waterMovePosition,
					"time", moveTime,
					"easetype", "linear"));
			}
		
			isOn = false;
		}
	}
	
	IEnumerator TurnOffTile(GameObject theTile, float theDelayTime)
	{
		yield return new WaitForSeconds(theDelayTime);
		
		Vector3 movePosition = theTile.transform.position;
		movePosition.z -= 15.0f;
	
		iTween.MoveTo(theTile, iTween.Hash("position", movePosition, "time", moveTime, "easetype", "linear"));
	}
	
	void TurnOn()
	{
		if (!isOn)
		{
			// Tiles still waiting to leave from TurnOff stop waiting, so none leaves late.
			StopAllCoroutines();
			foreach (Transform child in transform)
			{
				StartCoroutine(TurnOnTile(child.gameObject, Random.value*0.25f));
			}
			
			if (water)
			{
				iTween.MoveTo(water, iTween.Hash("position", waterStartPosition,
					"time", moveTime,
					"easetype", "linear"));
			}
	
			isOn = true;
		}
	}
	
	IEnumerator TurnOnTile(GameObject theTile, float theDelayTime)
	{
		yield return new WaitForSeconds(theDelayTime);
		
		Vector3 movePosition = theTile.transform.position;
		// Each tile returns to z zero, not to whatever z it had before, so tiles placed off zero
		// end up at zero after the first TurnOn.
		movePosition.z = 0.0f;
	
		iTween.MoveTo(theTile, iTween.Hash("position", movePosition, "time", moveTime, "easetype", "linear"));
	}
}
