using UnityEngine;

/// <summary>
/// Pairs one joint with its effect value. Unity saves both fields with the owning component.
/// </summary>
[System.Serializable] //joints which are non effected by bending: effect is the inverse of bendmultiplier
public class NonAffectedJoints
{
	public Transform joint;
	public float effect;
}//end class
