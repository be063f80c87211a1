// A stand-in for the Unity engine: application, time, screen, logs, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static bool isWebPlayer { get { return false; } }
		public static bool isLoadingLevel { get { return Engine.loads.Count > 0 || Engine.levelToLoad != null; } }

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation load = new AsyncOperation(name);
			Engine.loads.Add(load);
			return load;
		}

		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void ExternalEval(string script) { Engine.Log("ExternalEval: " + script); }
	}

	/// <summary>
	/// The progress grows by 0.3 a frame up to 0.9, then the level loads.
	/// </summary>
	public class AsyncOperation {
		internal readonly string level;
		private int frames;

		internal AsyncOperation(string level) { this.level = level; }

		public float progress { get { return Math.Min(frames * 0.3f, 0.9f); } }

		internal bool Step() { return ++frames > 3; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Screen {
		// host: the screen size
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug {
		public static void Log(object message) { Engine.Log(message); }
		public static void LogError(object message) { Engine.Log(message); }
	}

	public enum AnisotropicFiltering { Enable }

	public static class QualitySettings {
		public static int antiAliasing { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int vSyncCount { get; set; }
	}

	public static class Resources {
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// host: what Load returns for the path
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) {
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	/// <summary>
	/// Kept in a plain text file, a line a key: key, tab, value. Save writes the file.
	/// </summary>
	public static class PlayerPrefs {
		private static string path = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		// host: reads the prefs from this file from now on
		public static void Open(string file) {
			path = file;
			values = null;
		}

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) {
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }

		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) {
			string value;
			return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
