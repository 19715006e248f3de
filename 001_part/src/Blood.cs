/*
 * On start, moves the object linearly over moveTime seconds to its current position plus target,
 * while scaling it to 0.6 on every axis.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

	private float moveTime = 0.2f;
	public Vector3 target;
	
	// Use this for initialization
	void Start () {
		Vector3 newPos = transform.position;
		newPos.x += target.x;
		newPos.y += target.y;
		newPos.z += target.z;
		
		Vector3 newScale = new Vector3(0.6f, 0.6f, 0.6f);

		iTween.MoveTo (gameObject, iTween.Hash ("time", moveTime, "position", newPos, "easetype", "linear"));
		iTween.ScaleTo (gameObject, iTween.Hash ("time", moveTime, "scale", newScale, "easetype", "linear"));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
