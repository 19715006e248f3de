using UnityEngine;

/// <summary>
/// Per-segment bend settings. The internal fields are not serialized by Unity and only hold runtime
/// values.
/// </summary>
[System.Serializable]
public class BendingSegment
{
	//the first joint to be bent!
	public Transform firstTransform;
	
	//how many bendings occur, stretches influence for length.
	public Transform lastTransform;
	
	public float bendingMultiplier = 0.6f;
	public float maxAngleDifference = 30f;
	public float maxBendingAngle = 80f;
	public float responsiveness = 5f; 
	/// <summary>
	/// Defaults to 0 because it has no initializer.
	/// </summary>
	public float thresholdAngleDifference; 
	
	internal float angleH;
	internal float angleV;
	//upward direction, calculated from other directions
	internal Vector3 dirUp; 
	internal Vector3 referenceLookDir;
	internal Vector3 referenceUpDir;
	
	internal int chainLength;
	internal Quaternion[] origRotations; 
}//end class
