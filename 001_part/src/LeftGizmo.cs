/*
 * Marks this object in the editor with the left-gizmo.png icon.
 */
using UnityEngine;

public class LeftGizmo : MonoBehaviour
{
	
	void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "left-gizmo.png");
	}
}
