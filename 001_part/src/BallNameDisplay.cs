/*
 * Shows a ball name, then after 1.5 seconds slides the object 15 units up over 0.75 seconds with
 * iTween.
 */
using UnityEngine;
using System.Collections;

public class BallNameDisplay : MonoBehaviour
{
	private exSpriteFont font;
	private string ballName;
	private float displayTime = 1.5f;
	private float fadeTime = 0.75f;

	
	void Start () {
		font = gameObject.GetComponent<exSpriteFont>();

		// SetName must come before Start, because FadeOut writes the name during this call, before
		// its first yield.
		StartCoroutine(FadeOut());
	}
	IEnumerator FadeOut() {
		font.text = ballName;
		yield return new WaitForSeconds(displayTime);
		Vector3 movePosition = transform.position;
		movePosition.y += 15;
		iTween.MoveTo(gameObject, iTween.Hash("time", fadeTime, "position", movePosition, "easetype", "linear"));
	}
	
	public void SetName(string theName) {
		ballName = theName;
	}
	
	void Update () {
		
	}
}
