using UnityEngine;

public static class CameraExtensions
{
	/// <summary>
	/// Expansion is in viewport units. Example: 0.2 on a 1920 px wide view accepts points up to 384
	/// px past either side.
	/// </summary>
	public static bool IsOnScreenExpanded (this Camera theCamera, Vector3 thePosition, float theExpansionAmount)
	{
		Vector3 screenPoint = theCamera.WorldToViewportPoint (thePosition);
		
		// Limits are strict, so a point exactly on an expanded edge counts as off screen.
		if (screenPoint.x > 0.00f-theExpansionAmount && // to the right of the left border of the screen
			screenPoint.x < 1.00f+theExpansionAmount && // to the left of the right border of the screen
			screenPoint.y > 0.00f-theExpansionAmount && // above the bottom border of the screen
			screenPoint.y < 1.00f+theExpansionAmount) // below the top border of the screen
		{
			return true;
		}

		return false;
	}
}
