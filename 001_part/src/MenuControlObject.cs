/*
 * Base for objects that steer menu navigation. It holds the neighbours above, below, left and
 * right, and every method here is empty, so behavior comes only from subclasses that override
 * them.
 */
using UnityEngine;

public class MenuControlObject : MonoBehaviour {
	
	public GameObject menuUp;
	public GameObject menuDown;
	public GameObject menuLeft;
	public GameObject menuRight;
		
	
	protected virtual void SetUpMenuRelationships() {
			// each control object overrides this to set up its own menu relationships
	}

	public virtual void MenuDirectUp(int theIndex) {
	
	}
	
	public virtual void MenuDirectDown(int theIndex) {
	
	}
	
	public virtual void MenuDirectLeft(int theIndex) {
	
	}
	
	public virtual void MenuDirectRight(int theIndex) {
	
	}
	
	public virtual void Highlight() {
		
	}
	
	public virtual void MenuUp() {
		
	}
	
	public virtual void MenuDown() {
	
	}
	
	public virtual void MenuLeft () {
	
	}
	
	public virtual void MenuRight() {
	
	}
}
