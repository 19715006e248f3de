/*
 * Destroys its object delay seconds after Start if destroyOnStart is set. When hasVector is true,
 * a ClearLine message is sent first.
 */
using UnityEngine;
using System.Collections;

public class TimedDestroy : MonoBehaviour 
{
	public bool destroyOnStart = true;
	public float delay = 1;
	public bool hasVector;

	void Start() 
	{
		if(destroyOnStart) {
			StartCoroutine(Kill());
		}
	}

	IEnumerator Kill()
	{
		yield return new WaitForSeconds(delay);

		// The line is cleared while the object still exists, before Destroy removes it.
		if(hasVector) {
			gameObject.SendMessage("ClearLine");
		}

		Destroy(gameObject);
	}

	void Update ()
	{
	
	}
}
