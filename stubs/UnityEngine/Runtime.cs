// Plain stand-in for the Unity engine (not Unity): Time, Application, Screen, Debug, Resources,
// TextAsset and PlayerPrefs as the game uses them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A fixed 1/30 s per frame in this stub, unlike Unity, which gives the measured time of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; internal set; }
	}

	public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, LinuxPlayer }

	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		/// <summary>The folder that holds the game's Resources folder: the program's own.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void LoadLevel(int index) { Engine.RequestScene(index); }
		public static AsyncOperation LoadLevelAsync(int index) { Engine.RequestScene(index); return new AsyncOperation(); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("[log] " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Output("[warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Output("[error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		/// <summary>The data folder: Resources/ beside the program.</summary>
		public static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null)
			{
				if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
				return null;
			}
			// This stub tries only .xml and .txt files; Unity also loads text assets with other
			// extensions such as .json or .bytes.
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> found = new List<Object>();
			foreach (string p in new List<string>(Engine.PrefabPaths))
				if (p.StartsWith(path + "/")) { Object o = Load(p, type); if (o) found.Add(o); }
			return found.ToArray();
		}
	}

	public static class PlayerPrefs
	{
		static string s_file = "playerprefs.txt";
		static Dictionary<string, string> s_values;

		/// <summary>The file the values are kept in (the host's --prefs).</summary>
		public static string File { get { return s_file; } set { s_file = value; s_values = null; } }

		static Dictionary<string, string> Values()
		{
			if (s_values != null) return s_values;
			s_values = new Dictionary<string, string>();
			if (System.IO.File.Exists(s_file))
				foreach (string line in System.IO.File.ReadAllLines(s_file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) s_values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return s_values;
		}
		static void Set(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in s_values) lines.Add(kv.Key + "=" + kv.Value);
			// Writes the whole file at each set, unlike Unity, which keeps changes in memory until
			// Save or quit.
			System.IO.File.WriteAllLines(s_file, lines);
		}
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			return Values().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
	}
}
