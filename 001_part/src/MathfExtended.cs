using UnityEngine;

public static class MathfExtended
{
	// chance is a value between 0 and 1
	public static bool PercentChance(float theChance)
	{
		// Random.value spans 0 to 1 inclusive, so a chance of 1 always passes and a chance below 0
		// never does.
		if (Random.value <= theChance)
		{
			return true;
		}
		
		return false;
	}
}
