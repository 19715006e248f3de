/*
 * Marks this object in the editor with the right-gizmo.png icon.
 */
using UnityEngine;

public class RightGizmo : MonoBehaviour
{
	
	void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "right-gizmo.png");
	}
}
