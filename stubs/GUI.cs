// Stand-in for the Unity engine (nothing is drawn): immediate-mode GUI focus, typed text and key events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { }
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class TextEditor
	{
		public string text = "";
		public bool allSelected;
		internal bool focused;
		public void SelectAll() => allSelected = true;
	}

	public class Event
	{
		static readonly Queue<Event> queue = new Queue<Event>();
		public EventType type { get; set; } = EventType.Layout;
		public KeyCode keyCode { get; set; }
		// The oldest pushed event is current for one frame (Input.EndFrame drops it); a blank Layout event otherwise.
		public static Event current => queue.Count > 0 ? queue.Peek() : new Event();
		public static void Push(KeyCode key) => queue.Enqueue(new Event { type = EventType.KeyDown, keyCode = key });
		internal static void EndFrame() { if (queue.Count > 0) queue.Dequeue(); }
		internal static void Clear() => queue.Clear();
	}

	public static class GUIUtility
	{
		internal static readonly Dictionary<(Type, int), object> states = new Dictionary<(Type, int), object>();
		internal static readonly List<string> names = new List<string>();
		internal static int IdOf(string name) { if (!names.Contains(name)) names.Add(name); return names.IndexOf(name) + 1; }
		public static int keyboardControl => GUI.focused == "" ? 0 : IdOf(GUI.focused);
		public static object GetStateObject(Type t, int controlID) =>
			states.TryGetValue((t, controlID), out var o) ? o : states[(t, controlID)] = Activator.CreateInstance(t);
	}

	public static class GUI
	{
		internal static string focused = "", nextName;
		static readonly Queue<char> typed = new Queue<char>();
		public static GUISkin skin { get; set; }
		public static void SetNextControlName(string name) => nextName = name;
		public static void FocusControl(string name) => focused = name ?? "";
		public static string GetNameOfFocusedControl() => focused;

		// Host side: characters for the focused TextField; '\b' deletes the last one.
		public static void Type(string chars) { foreach (var c in chars) typed.Enqueue(c); }

		// Typing starts on the call after the field gains focus (Unity runs a layout pass first), so SelectAll
		// made on gaining focus lets the first typed character replace the text.
		public static string TextField(Rect position, string text, int maxLength)
		{
			string name = nextName ?? "";
			nextName = null;
			var ed = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.IdOf(name));
			if (name == "" || name != focused) { ed.focused = ed.allSelected = false; return text; }
			if (!ed.focused) { ed.focused = true; return ed.text = text; }
			while (typed.Count > 0)
			{
				char c = typed.Dequeue();
				if (ed.allSelected) { text = ""; ed.allSelected = false; }
				if (c == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
				else if (text.Length < maxLength) text += c;
			}
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			return ed.text = text;
		}

		internal static void ResetAll()
		{
			focused = ""; nextName = null; skin = null;
			typed.Clear(); GUIUtility.states.Clear(); Event.Clear();
		}
	}
}
