// A stand-in for the Unity engine: time, input, the application and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime {
			get { return 1f / 60f; }
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		internal static KeyCode? released;

		/// <summary>
		/// True during the one frame after the host reports the key released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key) {
			return released == key;
		}
	}

	public static class Application {
		public static void Quit () {
			Host.quit = true;
		}
	}

	/// <summary>
	/// Kept as key=value lines in PlayerPrefs.txt, or in the file the environment variable PLAYERPREFS names.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string> ();
		static string path;

		internal static void Load () {
			path = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.txt";
			values.Clear ();
			if (File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					string[] pair = line.Split ('=', 2);
					values [pair [0]] = pair [1];
				}
			}
		}

		public static string GetString (string key) {
			return values.TryGetValue (key, out string value) ? value : "";
		}

		public static void SetString (string key, string value) {
			values [key] = value;
			File.WriteAllLines (path, values.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static int GetInt (string key) {
			int.TryParse (GetString (key), out int value);
			return value;
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}
}
