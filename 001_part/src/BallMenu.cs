/*
 * Cycles a set of ball objects so that one is active at a time: each VectorOffsetAnimationPlay
 * call moves to the next after 0.04 seconds, and wrapping makes three balls run 0, 1, 2, 0.
 */
using UnityEngine;
using System.Collections;

public class BallMenu : MonoBehaviour
{
	public GameObject[] balls;
	private int currentIndex = 0;
	private float ballTime = 0.04f;
	
		
	void Start () {
		foreach(GameObject ball in balls) {
			ball.SetActiveRecursively(false);
		}
		
		// Start needs at least one ball in the array.
		balls[0].SetActiveRecursively(true);
	}
	
	void Update () {
		
	}
	
	void VectorOffsetAnimationPlay() {
		StartCoroutine(SwitchBall());
	}
	IEnumerator SwitchBall() {
		yield return new WaitForSeconds(ballTime);

		balls[currentIndex].SetActiveRecursively(false);
		currentIndex ++;
		if(currentIndex >= balls.Length) {
			currentIndex = 0; 
		}
		balls[currentIndex].SetActiveRecursively(true);
	}
}
