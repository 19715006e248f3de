using UnityEngine;
using System.Runtime.InteropServices;

public class GameCenterUnity : MonoBehaviour {
	
	[DllImport("__Internal")]
	private static extern int _testAdd();
	[DllImport("__Internal")]
	private static extern bool _isGameCenterAvailable();
	[DllImport("__Internal")]
	private static extern void _authenticateLocalPlayer();
	[DllImport("__Internal")]
	private static extern void _showLeaderboard();
	[DllImport("__Internal")]
	private static extern void _reportScore(int theScore, string theCategory);
	[DllImport("__Internal")]
	private static extern void _reportAchievment(float thePercent, string theIdentifier);
	
	// Unity Functions
	public static void ReportScore(int theScore, string theCategory)
	{
	#if UNITY_IPHONE && !UNITY_EDITOR
		_reportScore(theScore, theCategory);
	#endif
	}
	public static void ReportAchievement(float thePercent, string theIdentifier)
	{
	#if UNITY_IPHONE && !UNITY_EDITOR
		Debug.Log("Reporting " + theIdentifier + ": " + thePercent + "%");
		_reportAchievment(thePercent, theIdentifier);
	#endif
	}

	public static int TestAdd()
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		return _testAdd();
		#else
		return 0;
		#endif
	}

	public static bool IsGameCenterAvailable()
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		return _isGameCenterAvailable();
		#else
		return false;
		#endif
	}

	public static void AuthenticateLocalPlayer()
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		_authenticateLocalPlayer();
		#endif
	}

	public static void ShowLeaderboard()
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		_showLeaderboard();
		#endif
	}

	
}
