// Stand-in for the Unity engine's static services: input set by the host, time, levels, PlayerPrefs in a file, logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { Space, UpArrow, DownArrow, Escape }

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, OSXPlayer }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets keys, touches and acceleration for each frame.
	public static class Input {
		public static List<KeyCode> keys = new List<KeyCode>();
		internal static List<KeyCode> last = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key) && !last.Contains(key);
		}
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;

		/// <summary>
		/// A fixed step from the frame-rate setting, 1/60 s when it is unset, where Unity measures
		/// each frame's real time.
		/// </summary>
		public static float deltaTime { get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// A level asked for loads at the end of the frame.
	public static class Application {
		public static int targetFrameRate = -1;
		// The stand-in plays the phone the game is built for.
		public static readonly RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		public static string loadedLevelName;
		internal static object pending;

		public static void LoadLevel(string name) {
			pending = name;
		}

		public static void LoadLevel(int index) {
			pending = index;
		}
	}

	// Kept in PlayerPrefs.txt in the working directory, a key=value a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							int at = line.IndexOf('=');
							if (at > 0) prefs[line.Substring(0, at)] = line.Substring(at + 1);
						}
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			// Parses whatever string is stored, so a value set by SetString reads as a number;
			// Unity keeps the types apart and gives the default.
			return Prefs.TryGetValue(key, out string s) && int.TryParse(s, out int n) ? n : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return Prefs.TryGetValue(key, out string s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value.ToString();
		}

		public static void SetString(string key, string value) {
			Prefs[key] = value;
		}

		public static void DeleteAll() {
			prefs = new Dictionary<string, string>();
		}

		public static void Save() {
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>
		/// Frees nothing here; Unity's unloads assets that nothing refers to.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class QualitySettings {
		public static float shadowDistance;
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	public class HideInInspector : Attribute { }
}
