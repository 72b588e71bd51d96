// Stand-in for the Unity engine (nothing is drawn): Input, Time, Screen and device settings, all set by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		BackQuote = 96, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static bool mouseDown, mouseWasDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches => (Touch[])touchList.Clone();
		public static int touchCount => touchList.Length;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }
		public static DeviceOrientation deviceOrientation { get; private set; }

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && keysBefore.Contains(key);
		/// <summary>
		/// Only the left button (0) is modelled, and any other button always reads false here,
		/// unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseDown && mouseWasDown;
		// "Fire1" and "Movement" are also held by the left mouse button.
		static bool Held(string name, bool before) =>
			(before ? buttonsBefore : buttons).Contains(name) || (name == "Fire1" || name == "Movement") && (before ? mouseWasDown : mouseDown);
		public static bool GetButton(string buttonName) => Held(buttonName, false);
		public static bool GetButtonDown(string buttonName) => Held(buttonName, false) && !Held(buttonName, true);
		public static bool GetButtonUp(string buttonName) => !Held(buttonName, false) && Held(buttonName, true);
		/// <summary>
		/// An axis that was never set reads 0 here, whereas Unity throws for a name missing from
		/// its input settings. Set values also apply at once, without Unity's smoothing.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

		// Host side. Touches stay set across frames: at the end of a frame Began/Moved become Stationary and Ended/Canceled go.
		public static void SetTouches(params Touch[] list) => touchList = list;
		public static void SetMouse(Vector3 position, bool down) { mousePosition = position; mouseDown = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) => axes[name] = value;
		public static void SetAcceleration(Vector3 value) => acceleration = value;
		public static void SetDeviceOrientation(DeviceOrientation value) => deviceOrientation = value;

		public static void EndFrame()
		{
			touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => new Touch(t.fingerId, t.position, TouchPhase.Stationary)).ToArray();
			keysBefore.Clear(); keysBefore.UnionWith(keys);
			buttonsBefore.Clear(); buttonsBefore.UnionWith(buttons);
			mouseWasDown = mouseDown;
			Event.EndFrame();
		}

		public static void ResetAll()
		{
			touchList = new Touch[0];
			mouseDown = mouseWasDown = false;
			mousePosition = acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
			keys.Clear(); keysBefore.Clear(); buttons.Clear(); buttonsBefore.Clear(); axes.Clear();
			GUI.ResetAll();
		}
	}

	public static class Time
	{
		public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
		/// <summary>
		/// Fixed at 0.02 seconds here, while in Unity fixedDeltaTime can be set and 0.02 is only
		/// the default.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1;
		public static float time { get; private set; }
		/// <summary>
		/// Grows only by the unscaled delta the host passes to each frame, not by wall-clock time
		/// as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		static float frameDelta;
		// Set by the engine while it runs FixedUpdate, so that deltaTime reads fixedDeltaTime there as in Unity.
		internal static bool inFixedStep;

		internal static void Advance(float unscaledDelta)
		{
			frameDelta = unscaledDelta * timeScale;
			time += frameDelta;
			timeSinceLevelLoad += frameDelta;
			realtimeSinceStartup += unscaledDelta;
		}

		internal static void LevelLoaded() => timeSinceLevelLoad = 0;
		public static void ResetAll() { frameDelta = time = realtimeSinceStartup = timeSinceLevelLoad = 0; timeScale = 1; inFixedStep = false; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
		public static void SetSize(int w, int h) { width = w; height = h; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Cursor { public static bool visible { get; set; } = true; }
	public static class SystemInfo { public static string deviceModel => "PC"; }
	public static class QualitySettings { public static QualityLevel currentLevel { get; set; } = QualityLevel.Good; }
}
