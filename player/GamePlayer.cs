/*
 * Drives the engine from typed commands. Start registers the scenes, loads scene 0 and plays one
 * frame. Execute splits each line into words and dispatches on the first one. Most input commands
 * then play frames so the scripts see the change. Held touches live in a list between frames:
 * Frames hands them to Input each frame, then drops the Ended ones and turns the rest Stationary,
 * so a Began or Moved phase is seen for one frame only. Find and ScreenPoint turn names or paths
 * into objects and screen points, and the print commands read state through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Reads the player's typed commands and turns them into frames, input and printouts.
public class GamePlayer
{
	/// <summary>
	/// Wait turns seconds into frames with this: 0.5 s gives round(15) = 15 frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	public const string Help =
		"commands:\n" +
		"  wait <seconds> | frames <n>          play frames (30 a second)\n" +
		"  tap <object> | hold <object>         touch a GUI element or world object (through the camera)\n" +
		"  touch <x> <y> [<x2> <y2>]            touch the screen at one or two points and hold\n" +
		"  drag <x> <y> [<x2> <y2>] | release   move the held touches | lift them and the mouse\n" +
		"  mouse <x> <y> [down|up]              move the mouse, pressing or releasing its button\n" +
		"  key <KeyCode>                        press and release a key\n" +
		"  button <name> [down|up]              press and release, hold or let go of a virtual button\n" +
		"  axis <name> <value> | tilt <x> <y> <z>   set a virtual axis | the accelerometer\n" +
		"  type <text> | screen <w> <h>         type into the focused text field | set the screen size\n" +
		"  load <index|name> | scene            load a scene | print the loaded scene\n" +
		"  texts | objects [filter]             print the visible texts | the active objects\n" +
		"  show <object> [component]            print an object's state and component fields\n" +
		"  quit                                 OnApplicationQuit and stop";

	/// <summary>
	/// Finger 0 is the first touch point and finger 1 the optional second.
	/// </summary>
	readonly List<Touch> touches = new List<Touch>();
	public bool Quitted;

	public void Start()
	{
		Scenes.Register();
		Engine.LoadLevel(0);
		Frames(1);
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Input.SetTouches(touches.ToArray());
			Engine.Frame(FrameTime);
			// The loop runs backwards so that RemoveAt doesn't skip the entry after a removed
			// touch.
			for (int t = touches.Count - 1; t >= 0; t--)
			{
				// An Ended touch is removed after the one frame that reported it; every other
				// touch becomes Stationary for the next frame.
				if (touches[t].phase == TouchPhase.Ended) touches.RemoveAt(t);
				else touches[t] = new Touch(touches[t].fingerId, touches[t].position, TouchPhase.Stationary);
			}
		}
	}

	/// <summary>
	/// Plays at least one frame: 0.01 s rounds to 0 frames and so plays 1, while 1 s plays 30.
	/// </summary>
	public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime))); }

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public bool Execute(string line)
	{
		// A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty words
		// that runs of spaces leave.
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped but still return true, so reading goes
		// on.
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		// Everything after the command word, so that object names containing spaces reach Tap,
		// Find and Show whole.
		string rest = line.Trim().Substring(a[0].Length).Trim();
		try
		{
			switch (a[0])
			{
				case "help": Console.WriteLine(Help); break;
				case "wait": Wait(F(a[1])); break;
				case "frames": Frames(int.Parse(a[1])); break;
				case "tap": Tap(rest); break;
				case "hold": Press(ScreenPoint(rest)); Frames(1); break;
				// A second point needs at least five words, so "touch 1 2 3" presses only one
				// point.
				case "touch": Press(P(a, 1), a.Length > 4 ? P(a, 3) : (Vector2?)null); Frames(1); break;
				case "drag": Drag(P(a, 1), a.Length > 4 ? P(a, 3) : (Vector2?)null); Frames(1); break;
				case "release": Release(); Frames(1); break;
				case "mouse":
					// Without "down" or "up" the button keeps its current state and only the
					// position changes.
					Input.SetMouse(new Vector3(F(a[1]), F(a[2]), 0), a.Length > 3 ? a[3] == "down" : Input.GetMouseButton(0));
					Frames(1); break;
				case "key":
					var k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
					// The key is held for one frame and released for the next, so this plays two
					// frames.
					Input.SetKey(k, true); Event.Push(k); Frames(1); Input.SetKey(k, false); Frames(1); break;
				case "button":
					// With no "down" or "up" both blocks run: press, a frame, release, another
					// frame.
					if (a.Length < 3 || a[2] == "down") { Input.SetButton(a[1], true); Frames(1); }
					if (a.Length < 3 || a[2] == "up") { Input.SetButton(a[1], false); Frames(1); }
					break;
				case "axis": Input.SetAxis(a[1], F(a[2])); Frames(1); break;
				case "tilt": Input.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); Frames(1); break;
				case "type": GUI.Type(rest); Frames(1); break;
				case "screen": Screen.SetSize(int.Parse(a[1]), int.Parse(a[2])); Frames(1); break;
				case "load":
					int idx;
					if (int.TryParse(rest, out idx)) Engine.LoadLevel(idx); else Engine.LoadLevel(rest);
					Frames(1); break;
				case "scene": Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName); break;
				case "texts": PrintTexts(); break;
				case "objects":
					// An empty filter matches every active object, because Contains("") is always
					// true.
					foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy && o.name.Contains(rest)))
						Console.WriteLine(Path(go.transform));
					break;
				case "show":
					// The last word is taken as a component name only when the whole rest isn't an
					// exact object name, so a name with spaces can still be shown alone.
					int sp = rest.LastIndexOf(' ');
					if (sp > 0 && Engine.Objects.All(o => o.name != rest)) Show(rest.Substring(0, sp), rest.Substring(sp + 1));
					else Show(rest, null);
					break;
				// The only command that returns false, telling the caller to stop reading.
				case "quit": Engine.Quit(); Quitted = true; Console.WriteLine("quit"); return false;
				default: Console.WriteLine("unknown command: " + a[0] + " (help lists them)"); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// This catches missing words (IndexOutOfRange), bad numbers (Format), an unknown key
			// name or object (ArgumentException). Any other exception passes to the caller.
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
		return true;
	}

	static Vector2 P(string[] a, int i) { return new Vector2(F(a[i]), F(a[i + 1])); }

	void Press(Vector2 p, Vector2? p2 = null)
	{
		// A new press replaces any held touches, and the mouse mirrors the first point with its
		// button down.
		touches.Clear();
		touches.Add(new Touch(0, p, TouchPhase.Began));
		if (p2.HasValue) touches.Add(new Touch(1, p2.Value, TouchPhase.Began));
		Input.SetMouse(p, true);
	}

	void Drag(Vector2 p, Vector2? p2)
	{
		// Touch 0 moves to p, and touch 1 moves to p2 or stays where it is. With no held touches
		// only the mouse moves.
		for (int t = 0; t < touches.Count; t++)
			touches[t] = new Touch(touches[t].fingerId, t == 0 ? p : p2 ?? touches[t].position, TouchPhase.Moved);
		Input.SetMouse(p, Input.GetMouseButton(0));
	}

	void Release()
	{
		// The touches are marked Ended here and removed by Frames after the next frame; the mouse
		// button goes up where it is.
		for (int t = 0; t < touches.Count; t++)
			touches[t] = new Touch(touches[t].fingerId, touches[t].position, TouchPhase.Ended);
		Input.SetMouse(Input.mousePosition, false);
	}

	public void Tap(string name)
	{
		Press(ScreenPoint(name));
		Frames(1);
		Release();
		// After the release, the first frame delivers the Ended touches and removes them, and the
		// second runs with no touch held.
		Frames(2);
	}

	public static GameObject Find(string name)
	{
		// Matches either a bare name or a full path such as "Level/Layer 0/Red". An active match
		// is preferred, then any match, else ArgumentException, which Execute reports as a bad
		// command.
		var all = Engine.Objects.Where(o => o.name == name || Path(o.transform) == name).ToList();
		var go = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
		if (go == null) throw new ArgumentException("no object named " + name);
		return go;
	}

	// The screen point of a GUI element's centre, less the GUI shift that the scripts add back,
	// or of a world object through the main camera.
	public static Vector2 ScreenPoint(string name)
	{
		var go = Find(name);
		var el = go.GetComponent<GUIElement>();
		if (el != null)
		{
			Rect r = el.GetScreenRect();
			return new Vector2(r.x + r.width / 2, r.y + r.height / 2) - Saver.guiTransform;
		}
		// The Vector3 from the camera converts to Vector2, dropping its depth.
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	/// <summary>
	/// Builds the path from the root down by recursing to the parent first.
	/// </summary>
	static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

	static void PrintTexts()
	{
		// A GUIText is printed when it is enabled, and a TextMesh when it has no Renderer or an
		// enabled one. Newlines become " | " so each text stays on one line.
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var gt = go.GetComponent<GUIText>();
			if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text)) Console.WriteLine(go.name + ": " + gt.text.Replace("\n", " | "));
			var tm = go.GetComponent<TextMesh>();
			var r = go.GetComponent<Renderer>();
			if (tm != null && (r == null || r.enabled) && !string.IsNullOrEmpty(tm.text)) Console.WriteLine(go.name + ": " + tm.text.Replace("\n", " | "));
		}
	}

	static void Show(string name, string component)
	{
		var go = Find(name);
		Console.WriteLine(Path(go.transform) + (go.activeInHierarchy ? " active" : " inactive") + " position " + go.transform.position);
		foreach (var c in go.GetComponents<Component>())
		{
			var type = c.GetType();
			// Transform is always skipped; with a component name given, only components whose type
			// has that exact short name are printed.
			if (type == typeof(Transform) || (component != null && type.Name != component)) continue;
			var parts = new List<string>();
			var flags = BindingFlags.Public | BindingFlags.Instance;
			// Built-in components list public properties, except indexers and those declared on
			// Component or Object. Script components list public fields, from their own class down
			// through each base class until the first UnityEngine type.
			if (type.Namespace == "UnityEngine")
			{
				foreach (var p in type.GetProperties(flags))
					if (p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0 && Simple(p.PropertyType))
						parts.Add(p.Name + "=" + Fmt(p.GetValue(c)));
			}
			else
			{
				for (var t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
					foreach (var f in t.GetFields(flags | BindingFlags.DeclaredOnly))
						if (Simple(f.FieldType) || f.FieldType.IsArray) parts.Add(f.Name + "=" + Fmt(f.GetValue(c)));
			}
			Console.WriteLine("  " + type.Name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
		}
	}

	/// <summary>
	/// Primitives, enums, strings and UnityEngine value types such as Vector3 and Color count as
	/// simple.
	/// </summary>
	static bool Simple(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine" && t.IsValueType; }

	static string Fmt(object v)
	{
		if (v is string s) return "\"" + s.Replace("\n", " | ") + "\"";
		// Collections print as bracketed items. Unity objects print by name, or as "null" when the
		// object's bool conversion is false; other items print in the invariant culture.
		if (v is IEnumerable e && !(v is string))
			return "[" + string.Join(" ", e.Cast<object>().Select(x => x is UnityEngine.Object o ? (o ? o.name : "null") : Convert.ToString(x, CultureInfo.InvariantCulture))) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
