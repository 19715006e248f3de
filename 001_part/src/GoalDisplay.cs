/*
 * Counts goals while enabled: each "Goal Scored" message adds one and redraws, and "Reset Fade
 * Finished" sets the count and the text back to 0.
 */
using UnityEngine;

public class GoalDisplay : MonoBehaviour
{
	public int numberOfGoals = 0;
	private exSpriteFont spriteFont;
	
	void Start () {
		spriteFont = gameObject.GetComponent<exSpriteFont>();
	}
	
	void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
		Messenger.AddListener("Goal Scored", GoalScored);
	}
	/// <summary>
	/// Listeners are removed on disable, so goals scored in the meantime are not counted.
	/// </summary>
	void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
		Messenger.RemoveListener("Goal Scored", GoalScored);
	}
	
	void Reset() {
		numberOfGoals = 0;
		spriteFont.text = numberOfGoals.ToString();
	}
	
	void GoalScored() {
		numberOfGoals ++;
		spriteFont.text = numberOfGoals.ToString();
	}
	
	void Update () {
	}
}
