/*
 * Forwards the point from each Touched message it receives as a "Pet Called" broadcast carrying
 * that point.
 */
using UnityEngine;

public class TouchSurface : MonoBehaviour {
	public TextAsset testText;

	void Start() {
	}

	void Update () {
	
	}

	void Touched(Vector3 theTouchPoint) {
		Messenger<Vector3>.Broadcast("Pet Called", theTouchPoint);
	}
}
