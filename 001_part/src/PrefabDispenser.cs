/*
 * Instantiates a prefab at this transform. It does so once at Start and on every "Reset Fade
 * Finished" if dispenseOnStart is set, and every dispenseTime seconds if useTimedDispense is set.
 */
using UnityEngine;

public class PrefabDispenser : MonoBehaviour 
{
	public GameObject prefab;
	public bool dispenseOnStart;
	public bool useTimedDispense;
	public float dispenseTime = 1;

	private float dispenseTimer;

	void Start () 
	{
		if(dispenseOnStart) 
			Dispense();

		// The timer is set after the first dispense, so the first timed dispense comes
		// dispenseTime seconds after Start.
		dispenseTimer = dispenseTime;
	}

	void OnEnable() {
		Messenger.AddListener("Reset Fade Finished", Reset);
	}

	void OnDisable() {
		Messenger.RemoveListener("Reset Fade Finished", Reset);
	}

	/// <summary>
	/// A reset does not restart the timer, so timed dispensing keeps its current countdown.
	/// </summary>
	void Reset() {
		if(dispenseOnStart)
			Dispense();
	}

	void Update () 
	{
		if(useTimedDispense) {
			dispenseTimer -= Time.deltaTime;

			if(dispenseTimer <= 0) {
				Dispense();
				// Resetting to the full time drops any overshoot, so the intervals drift a little
				// longer than dispenseTime.
				dispenseTimer = dispenseTime;
			}
		}
	}

	private void Dispense() 
	{
		Instantiate(prefab, transform.position, transform.rotation); 
	}
}
