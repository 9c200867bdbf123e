// Stand-in for the Unity engine: Time, Application, Screen, Input, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>StreamingAssets beside the program, where the game's settings file is copied.</summary>
		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		/// <summary>Loads the scene of that build index at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			LoadLevelAsync(index);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Host.pendingLoad = new AsyncOperation();
			Host.pendingLoadIndex = index;
			return Host.pendingLoad;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1280 by 800 until SetResolution changes it, unlike Unity, where
		/// these report the real screen or window size; Camera.aspect falls back to this ratio when
		/// no script sets it.
		/// </summary>
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 800;
		public static int sleepTimeout;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>True during the frame the key was pressed.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Values kept in the file Host.prefsFile: read on first use, written on Save, on each scene
	/// load and when the host quits.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static bool changed;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(Host.prefsFile))
						foreach (string line in File.ReadAllLines(Host.prefsFile))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		internal static void Reload()
		{
			values = null;
			changed = false;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		static void Set(string key, string value)
		{
			Values[key] = value;
			changed = true;
		}

		public static void Save()
		{
			if (!changed)
				return;
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(Host.prefsFile, lines);
			changed = false;
		}
	}
}
