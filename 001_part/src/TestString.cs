/*
 * Passes a string to a native function linked into the app binary, sending "Hello World!" once at
 * Start.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class TestString : MonoBehaviour {
	
	[DllImport ("__Internal")]  
	private static extern void _testString(string aString);
	
	public static void NativeString (string aString)
	{
		_testString(aString);
	}
	
	private void Start() {
		NativeString("Hello World!");
	}
	
	private void Update() {
	}
	
}
