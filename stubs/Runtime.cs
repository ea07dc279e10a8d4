// Stand-in for the rest of UnityEngine that the scripts call (the engine is not rebuilt): time, key input, the
// screen, the application, logging, PlayerPrefs, the camera and renderers. Sound, animation and drawing keep
// plain state only: nothing is played, animated or drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class TextMesh : Component { public string text = ""; }
	/// <summary>
	/// Play does nothing here, whereas Unity starts playing the source's clip.
	/// </summary>
	public class AudioSource : Behaviour { public float volume = 1; public void Play() { } }
	public class AudioListener : Behaviour { public static bool pause; }

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers;
		public void SetInteger(string name, int value) => (integers ??= new Dictionary<string, int>())[name] = value;
		public int GetInteger(string name) => integers != null && integers.TryGetValue(name, out var v) ? v : 0;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>A unit box around the object.</summary>
		public Bounds bounds => new Bounds(transform.position, new Vector3(1, 1, 1));
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		/// <summary>The camera of the first active object tagged "MainCamera".</summary>
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; public Vector2 position; }

	/// <summary>Keys come from the host; there are no touches.</summary>
	public static class Input
	{
		internal static KeyCode key;
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;
		/// <summary>
		/// touchCount is always 0 and touches is always empty, so touch-driven code never runs;
		/// Unity reports the touches currently on the screen.
		/// </summary>
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen { public static int sleepTimeout, width = 1280, height = 720; }

	public class AsyncOperation { public bool isDone; }

	public static class Application
	{
		public static void Quit() => Engine.quit = true;
		/// <summary>
		/// OpenURL only prints the address to the console; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine(url);
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
		/// <summary>
		/// The returned operation's isDone stays false in this stub; in Unity it turns true once
		/// loading finishes.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { SceneManager.LoadScene(name); return new AsyncOperation(); }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// LogError writes to the same console as Log, with none of the error level that Unity
		/// gives it.
		/// </summary>
		public static void LogError(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
	}

	public enum ScaleMode { StretchToFill }
	public static class GUI { public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { } }

	/// <summary>Kept in memory; after Open(file) also in that file, written at each change.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static string file;

		public static void Open(string path)
		{
			file = path;
			if (!File.Exists(path)) return;
			foreach (var f in File.ReadAllLines(path).Select(l => l.Split('\t')))
				values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
	}
}
