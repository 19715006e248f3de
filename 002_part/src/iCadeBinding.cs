using UnityEngine;
using System.Runtime.InteropServices;

public class iCadeBinding : MonoBehaviour {
	
	[DllImport("__Internal")]
	private static extern int _getIcadeInput();
	
	// Unity Functions
	public static int GetInput()
	{
		#if UNITY_IPHONE && !UNITY_EDITOR
		return _getIcadeInput();
		#else
		return 0;
		#endif
	}

}
