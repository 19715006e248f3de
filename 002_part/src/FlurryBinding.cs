using UnityEngine;
using System.Runtime.InteropServices;

public class FlurryBinding : MonoBehaviour {

	[DllImport("__Internal")]
	private static extern void _flurryLogEvent(string theEvent);
	[DllImport("__Internal")]
	private static extern void _flurryLevelComplete(int theWorld, int theLevel);
	[DllImport("__Internal")]
	private static extern void _flurryPlayerDeath(int theWorld, int theLevel, int x, int y);

	public static void LogEvent(string theEvent)
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		_flurryLogEvent(theEvent);
		#endif
	}

	public static void LevelComplete(int theWorld, int theLevel)
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		_flurryLevelComplete(theWorld, theLevel);
		#endif
	}

	public static void PlayerDeath(int theWorld, int theLevel, int x, int y)
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		_flurryPlayerDeath(theWorld, theLevel, x, y);
		#endif
	}


}
