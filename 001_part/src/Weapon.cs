/*
 * Base weapon: Start and Update call overridable hooks, and Fire does nothing until a subclass
 * overrides it.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	
	void Start () {
		CustomStart ();
	}

	void Update () {
		CustomUpdate();
	}

	protected virtual void CustomStart ()
	{
		
	}
	 protected virtual void CustomUpdate ()
	{
		
	}

	public virtual void Fire ()
	{
		
	}
}
