// Stand-in of Unity's Time, Input, Application, Screen, PlayerPrefs, Resources and Debug: only what
// the game calls, plus the setters a host or a test uses. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		// One fixed step a frame.
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float time { get; internal set; }
	}

	public enum KeyCode { A, D, S, W }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static List<KeyCode> keys = new List<KeyCode>();
		static List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Host side: a key press or a touch lasts for the next frame.
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void AddTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }

		internal static void Clear()
		{
			keys.Clear();
			touches.Clear();
		}
	}

	public enum SystemLanguage
	{
		Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown
	}

	public class AsyncOperation
	{
		internal int level;
		public bool isDone { get { return Application.loadedLevel == level && Host.pendingLevel < 0; } }
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel { get; internal set; }
		// The folder of the built game, which holds Resources/ and StreamingAssets/.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		// As in Unity, the level is loaded at the end of the frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			return new AsyncOperation { level = index };
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// A text file of that name under Resources/, whatever its extension; null when there is none.
		public static Object Load(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(message.ToString());
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
