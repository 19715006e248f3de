using System;
using System.IO;
using UnityEngine;

// Starts the game: preload leads to the scene named, then the input script runs frame by frame.
// Usage: Example [scene] [input file, or - for stdin] [saved prefs file]
public static class Program
{
	public static int Main(string[] theArgs)
	{
		string scene = theArgs.Length > 0 ? theArgs[0] : "Main Menu";
		TextReader input = theArgs.Length < 2 || theArgs[1] == "-" ? Console.In : new StreamReader(theArgs[1]);
		Host.Start(scene, theArgs.Length > 2 ? theArgs[2] : null);
		Host.Play(input);
		Console.WriteLine("Saved prefs:");
		foreach (var pair in PlayerPrefs.All)
		{
			Console.WriteLine("  " + pair.Key + " = " + pair.Value);
		}
		return 0;
	}
}
