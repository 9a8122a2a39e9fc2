// Stand-in for the rest of the Unity engine that the scripts use: time, input from the host,
// the immediate-mode GUI (it records what it drew), audio, prefs, levels and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	// Input as the host gives it: a key down this frame, touches, a click or a hold at a GUI point.
	public static class Input
	{
		public static Vector3 acceleration;
		static List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Vector2? click, hold;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key);

		public static void Press(KeyCode key) => down.Add(key);
		public static void Click(float x, float y) => click = new Vector2(x, y);
		public static void Hold(float x, float y) => hold = new Vector2(x, y);
		public static void Release() => hold = null;
		// A finger down at a screen point (origin bottom left); it stays until EndTouch.
		public static void BeginTouch(int fingerId, float x, float y) =>
			touches.Add(new Touch { fingerId = fingerId, position = new Vector2(x, y), phase = TouchPhase.Began });
		public static void EndTouch(int fingerId) =>
			touches = touches.Select(t => t.fingerId == fingerId ? new Touch { fingerId = fingerId, position = t.position, phase = TouchPhase.Ended } : t).ToList();

		internal static void EndFrame()
		{
			down.Clear();
			click = null;
			touches = touches.Where(t => t.phase != TouchPhase.Ended)
				.Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();
		}
		internal static void Reset()
		{
			EndFrame();
			touches.Clear();
			hold = null;
			acceleration = Vector3.zero;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		// What was drawn this frame, with its rect on the screen: "Label text", "Texture name", "Button style text".
		public static List<(string what, Rect rect)> drawn = new List<(string, Rect)>();

		static Rect Draw(string what, Rect position)
		{
			var rect = matrix.Apply(position);
			drawn.Add((what, rect));
			return rect;
		}
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label " + text, position);
		public static void DrawTexture(Rect position, Texture image) => Draw("Texture " + image.name, position);
		static bool Hit(Rect rect, Vector2? point) => point is Vector2 p && rect.Contains(p);
		public static bool Button(Rect position, string text, GUIStyle style) =>
			Hit(Draw(("Button " + style.name + " " + text).TrimEnd(), position), Input.click);
		public static bool RepeatButton(Rect position, string text, GUIStyle style) =>
			Hit(Draw("Button " + style.name, position), Input.hold ?? Input.click);
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	// Levels are built by the host's builders, registered by index and name.
	public static class Application
	{
		static List<(int index, string name, Action build)> levels = new List<(int, string, Action)>();
		static Func<(int index, string name, Action build), bool> pending;
		public static int loadedLevel;

		public static void Register(int index, string name, Action build)
		{
			levels.RemoveAll(l => l.index == index);
			levels.Add((index, name, build));
		}
		public static void LoadLevel(int index) => pending = l => l.index == index;
		public static void LoadLevel(string name) => pending = l => l.name == name;

		// At the end of the frame: the scene is emptied and the level's builder runs.
		internal static void Load()
		{
			if (pending == null)
				return;
			var level = levels.Last(pending);
			pending = null;
			foreach (var o in Host.objects)
				o.destroyed = true;
			Host.objects.Clear();
			loadedLevel = level.index;
			level.build();
		}
	}

	public static class Debug
	{
		public static List<string> log = new List<string>();
		public static void Log(object message)
		{
			log.Add(message.ToString());
			Console.WriteLine(message);
		}
		public static void LogError(object message) => Log("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
