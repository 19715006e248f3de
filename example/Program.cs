using System;
using System.IO;
using UnityEngine;

// Starts the game: preload leads to the scene named, then the input script runs frame by frame.
// Usage: Example [scene] [input file, or - for stdin] [saved prefs file]
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "Main Menu";
		TextReader input = args.Length < 2 || args[1] == "-" ? Console.In : new StreamReader(args[1]);
		Host.Start(scene, args.Length > 2 ? args[2] : null);
		Host.Play(input);
		Console.WriteLine("Saved prefs:");
		foreach (var pair in PlayerPrefs.All)
		{
			Console.WriteLine("  " + pair.Key + " = " + pair.Value);
		}
		return 0;
	}
}
