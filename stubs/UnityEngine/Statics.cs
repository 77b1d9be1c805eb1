// Stand-in for Unity's engine (UnityEngine), not Unity itself: Time, Input, Screen, Application,
// Debug and the immediate-mode GUI, which draws nothing but answers buttons and sliders from the
// frame's mouse input. The host sets input, screen, platform and data folder. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Reset() { timeScale = 1f; time = deltaTime = realtimeSinceStartup = 0f; }
		internal static void Advance(float realDelta)
		{
			deltaTime = realDelta * timeScale;
			time += deltaTime;
			realtimeSinceStartup += realDelta;
		}
	}

	public enum KeyCode { None, Space, LeftControl, LeftAlt }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly bool[] held = new bool[3], before = new bool[3];
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];

		internal static void Reset()
		{
			axes.Clear(); keysUp.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero;
			Array.Clear(held, 0, 3); Array.Clear(before, 0, 3);
		}
		internal static void EndFrame() { keysUp.Clear(); Array.Copy(held, before, 3); }

		// Host side: an axis value, a button held or let go, a key released in the next frame.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetMouseButton(int button, bool down) { held[button] = down; }
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		/// <summary>
		/// An axis that was never set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !before[button]; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static bool lockCursor;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer }

	public class AsyncOperation
	{
		internal int scene;
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn");
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		// The switch happens at the end of the frame.
		public static void LoadLevel(string name) { Host.RequestScene(Host.SceneIndex(name)); }
		public static void LoadLevel(int index) { Host.RequestScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestSceneAsync(Host.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestSceneAsync(index); }
		/// <summary>
		/// Quit only sends OnApplicationQuit and leaves the process running, unlike a Unity player,
		/// which closes.
		/// </summary>
		public static void Quit() { Host.Broadcast("OnApplicationQuit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception)
		{
			Host.Errors.Add(exception);
			Console.Error.WriteLine(exception);
		}
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// The gizmo calls do nothing in this stub, while Unity draws them in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	public class Event
	{
		public EventType type;
		public int button;
		public Event(EventType type, int button) { this.type = type; this.button = button; }
		public static Event current = new Event(EventType.Repaint, 0);
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	// GUI rects run down from the top of the screen.
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;

		static Vector2 Mouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		/// <summary>
		/// Reports a click on the frame's MouseDown event, unlike Unity, whose button returns true
		/// when the mouse is released over it.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			return Event.current.type == EventType.MouseDown && Event.current.button == 0 && position.Contains(Mouse);
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			if (!Input.GetMouseButton(0) || !position.Contains(Mouse)) return value;
			return topValue + (bottomValue - topValue) * (Mouse.y - position.y) / position.height;
		}

		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}
}
