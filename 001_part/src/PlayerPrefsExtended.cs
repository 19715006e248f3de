/*
 * Stores booleans in PlayerPrefs as the ints 1 or 0. Reading treats any positive int as true and a
 * missing key as false.
 */
using UnityEngine;

public static class PlayerPrefsExtended
{
	public static bool GetBool(string theKey)
	{
		int keyValue = PlayerPrefs.GetInt(theKey, 0);
		
		if (keyValue > 0)
		{
			return true;
		}
		
		return false;
	}
	
	public static void SetBool(string theKey, bool theValue)
	{
		int keyValue = 0;
		
		if (theValue == true)
		{
			keyValue = 1;
		}
		
		PlayerPrefs.SetInt(theKey, keyValue);
	}
}
