/*
 * Draws an editor icon, enemy-gizmo.png, at this object's position.
 */
using UnityEngine;
 
public class EnemyGizmo : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "enemy-gizmo.png");
	}
}
