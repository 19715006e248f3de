/*
 * On each physics step that a collider with ExternalMovement stays inside, passes moveSpeed to its
 * MoveConstant and, when the flags are set, turns off its horizontal or vertical movement.
 */
using UnityEngine;

public class MoveTrigger : MonoBehaviour
{
	public Vector3 moveSpeed;
	public bool disableHorizontal;
	public bool disableVertical;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTriggerStay(Collider other) {
		ExternalMovement externalMovement = other.gameObject.GetComponent<ExternalMovement>();
		
		if (externalMovement == null)
		{
			return;
		}
		

		externalMovement.MoveConstant(moveSpeed);
		
		if (disableHorizontal)
		{
			externalMovement.DisableHorizontal();
		}
		
		if (disableVertical)
		{
			externalMovement.DisableVertical();
		}
	}
}
