using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the scenes, loads the first one and runs frames with scripted input.
/// Each input line is "frames [Axis=value ...] [Button ...] [mouse=x,y] [touch=x,y]"; what a line
/// does not name is released. '#' starts a comment.
/// </summary>
public static class Host
{
	/// <summary>Clears the engine, registers every scene and loads preload, which leads to the scene named.</summary>
	public static void Start(string theFirstScene, string thePrefsFile)
	{
		Engine.Reset();
		touching = false;
		PlayerPrefs.UseFile(thePrefsFile);
		Scenes.RegisterAll(theFirstScene);
		Engine.LoadScene("preload");
	}

	public static void Play(TextReader theScript)
	{
		string line;
		while ((line = theScript.ReadLine()) != null)
		{
			Play(line);
		}
	}

	static readonly string[] axes = { "Horizontal", "Vertical" };
	static bool touching;
	static Vector2 lastTouch;

	/// <summary>Runs one line of the input script.</summary>
	public static void Play(string theLine)
	{
		int hash = theLine.IndexOf('#');
		string[] words = (hash >= 0 ? theLine.Substring(0, hash) : theLine).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		int frames = int.Parse(words[0]);
		foreach (string axis in axes)
		{
			Input.SetAxis(axis, 0);
		}
		foreach (string button in new[] { "Jump", "Fire", "Shoot", "Select", "Pause" })
		{
			Input.SetButton(button, false);
		}
		Input.SetMouse(false, Input.mousePosition);
		Vector2? touch = null;
		for (int i = 1; i < words.Length; i++)
		{
			string[] pair = words[i].Split('=');
			if (pair.Length == 1)
			{
				Input.SetButton(pair[0], true);
			}
			else if (pair[0] == "mouse" || pair[0] == "touch")
			{
				string[] xy = pair[1].Split(',');
				Vector2 at = new Vector2(Number(xy[0]), Number(xy[1]));
				if (pair[0] == "mouse")
				{
					Input.SetMouse(true, at);
				}
				else
				{
					touch = at;
				}
			}
			else
			{
				Input.SetAxis(pair[0], Number(pair[1]));
			}
		}
		for (int f = 0; f < frames; f++)
		{
			Input.touches = Touches(touch);
			Engine.Step();
		}
	}

	// A held touch begins, then stays or moves; a released one ends for one frame.
	static Touch[] Touches(Vector2? thePosition)
	{
		if (thePosition == null && !touching)
		{
			return new Touch[0];
		}
		Touch t = new Touch();
		t.tapCount = 1;
		t.position = thePosition ?? lastTouch;
		t.deltaPosition = thePosition.HasValue && touching ? thePosition.Value - lastTouch : Vector2.zero;
		t.phase = thePosition == null ? TouchPhase.Ended : !touching ? TouchPhase.Began : t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
		touching = thePosition.HasValue;
		lastTouch = t.position;
		return new[] { t };
	}

	static float Number(string theText)
	{
		return float.Parse(theText, CultureInfo.InvariantCulture);
	}
}
