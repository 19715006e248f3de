// Stand-in for the Unity engine: time, application, log, screen, saved prefs and resources.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
		public static int frameCount;

		public static float fixedDeltaTime
		{
			get { return Engine.FrameTime; }
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static int targetFrameRate = -1;

		// The load happens at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		// The page's function is named in one line, with its arguments.
		public static void ExternalCall(string functionName, params object[] args)
		{
			Engine.Print("ExternalCall " + functionName + "(" + string.Join(", ", System.Array.ConvertAll(args, a => "" + a)) + ")");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("" + message);
		}

		public static void LogError(object message)
		{
			Engine.Print("Error: " + message);
		}
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name)
		{
		}
	}

	/// <summary>The host sets the screen size.</summary>
	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	/// <summary>Ints by key, kept in memory, and in a file when the host names one.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		static string file;

		/// <summary>Names the file the prefs are read from and written to; null keeps them in memory.</summary>
		public static void UseFile(string path)
		{
			file = path;
			ints.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.LastIndexOf('\t');
					if (tab > 0)
					{
						ints[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
					}
				}
			}
		}

		public static IDictionary<string, int> All
		{
			get { return ints; }
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static void Save()
		{
			if (file != null)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, int> pair in ints)
				{
					lines.Add(pair.Key + "\t" + pair.Value);
				}
				File.WriteAllLines(file, lines);
			}
		}

		internal static void Reset()
		{
			file = null;
			ints.Clear();
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}
}
