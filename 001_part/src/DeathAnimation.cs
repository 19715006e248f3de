/*
 * Plays the kill clip on every VectorAnimation found on characterObjects, then calls DontShowLine
 * on each of them 0.4 s later. Start fills vectorAnimations, so StartAnimation must come after it.
 */
using UnityEngine;
using System.Collections;

public class DeathAnimation : MonoBehaviour {
	public GameObject[] characterObjects;
	public string killName = "Kill";
	
	private VectorAnimation[] vectorAnimations;

	// Use this for initialization
	void Start () {
		vectorAnimations = new VectorAnimation[characterObjects.Length];
			for(int i = 0; i < characterObjects.Length; i++)
			{
				vectorAnimations[i] = characterObjects[i].GetComponent<VectorAnimation>();
			}
	}//end start
	
	void StartAnimation()
	{
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.Play(killName);
		}

		StartCoroutine(TurnOffLine());
	}//end StartAnimation
	
	/// <summary>
	/// This runs as a coroutine, so StartAnimation returns at once and the lines are hidden only
	/// 0.4 s later.
	/// </summary>
	IEnumerator TurnOffLine(){
		yield return new WaitForSeconds(0.4f);
		foreach (VectorAnimation anim in vectorAnimations)
		{
			anim.DontShowLine();
		}
	}//end TurnOffLine
}//end class
