/*
 * Builds the tutorial, registers it as scene 6, and adds a component that logs its phase changes.
 * It starts from the Level template and removes the template's creatures, menus, rival objects and
 * species counter. It then wires Tutorial with fingers, fourteen texts and its own creatures, and
 * TutorialNew with two button panels and their pad lists. The GUI layers are replaced, hints are
 * added, and the fingers, texts and second group are switched off last.
 */
using UnityEngine;

// Scene 6, the tutorial: the level template with LevelInformation.tutorial, Tutorial (fingers, 14 texts, its creatures), TutorialNew's two panels and the hints.
public static partial class Scenes
{
	static partial void RegisterTutorial() { Engine.RegisterScene(6, "Tutorial", TutorialLevel); }

	/// <summary>
	/// Creature returns a component; this renames its object and hands back the GameObject.
	/// </summary>
	static GameObject Sp(string name, string colour, GameObject parent, float x, float y)
	{
		var s = Creature(colour, parent, x, y);
		s.name = name;
		return s.gameObject;
	}

	// A tutorial button with its caption (a dictionary key) on it.
	static T Choice<T>(string name, GameObject panel, float x, float y, string key) where T : HUDObject
	{
		var b = Button<T>(name, panel, x, y);
		b.gameObject.AddComponent<GUIText>().text = key;
		b.gameObject.AddComponent<GUITextFromDictionary>();
		return b;
	}

	// A panel's pad focus list (working in control mode 2 only), its first button focused.
	static void PadList(GameObject panel, params MonoBehaviour[] buttons)
	{
		// The same as Pad in the options code but with an empty popup array, so a panel's list has
		// no popups that would idle it.
		var pad = Obj("GamePadButtonsList", panel).AddComponent<GamePadButtonsList>();
		pad.buttons = buttons;
		pad.PopUps = new GameObject[0];
		pad.selector = Gui("Selector", panel, 0, 0).transform;
	}

	static void TutorialLevel()
	{
		var root = Level(140, 3);
		// No template creatures, pause menu, end menus, counter or rival: the tutorial completes level 0 itself.
		var layers = root.GetComponent<OneActivator>().layerParent;
		// DestroyImmediate removes the objects at once rather than at the end of the frame, so the
		// Find calls and the creatures added below no longer see them.
		foreach (var l in layers) foreach (Transform c in l.transform) Object.DestroyImmediate(c.gameObject);
		foreach (var n in new[] { "PauseMenu", "LevelClearedMenu", "CompetitiveResultMenu", "AI_SPAWNER", "CompetitiveAction", "RivalText" })
			Object.DestroyImmediate(GameObject.Find(n));
		Object.DestroyImmediate(root.GetComponent<LevelSpecieCounter>());
		var cam = GameObject.Find("Main Camera");
		cam.GetComponent<LevelInformation>().tutorial = true;

		var go = Obj("Tutorial");
		Sound(go);
		var t = go.AddComponent<Tutorial>();
		t.progressFX = FX("progressFX");
		var fingers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// x comes out as -1, 1 and 0, and each finger sits at (x, x, 5) under the camera: A at
			// (-1, -1), B at (1, 1), C at (0, 0).
			float x = i == 2 ? 0 : 2 * i - 1;
			fingers[i] = Obj("finger" + "ABC"[i], cam, x, x, 5);
			fingers[i].AddComponent<MeshRenderer>();
		}
		t.fingerA = fingers[0];
		t.fingerB = fingers[1];
		t.fingerC = fingers[2];
		t.texts = new FadeInFadeOut[14];
		for (int i = 0; i < 14; i++)
		{
			// The keys run from "Tutorial0" to "Tutorial13"; the control panel's text reuses
			// "Tutorial13".
			var text = Obj("Text" + i, cam, 0, 2, 8);
			text.AddComponent<TextMesh>().text = "Tutorial" + i;
			text.AddComponent<MeshRenderer>();
			text.AddComponent<TextMeshFromDictionary>();
			t.texts[i] = text.AddComponent<FadeInFadeOut>();
		}
		// sp0 sits on layer 0 and is kept as a Transform, while the first trio sits on layer 2.
		// The second trio is grouped under group2 farther right, so one switch turns all three
		// off.
		t.sp0 = Sp("sp0", "Red", layers[0], -6, 12).transform;
		t.spA = Sp("spA", "Red", layers[2], 5, 0);
		t.spB = Sp("spB", "Blue", layers[2], -3, 4);
		t.spC = Sp("spC", "Green", layers[2], -3, -4);
		t.group2 = Obj("group2", layers[2]);
		t.spA2 = Sp("spA2", "Red", t.group2, 12, 4);
		t.spB2 = Sp("spB2", "Blue", t.group2, 14, 0);
		t.spC2 = Sp("spC2", "Green", t.group2, 12, -4);

		go.AddComponent<TutorialPhasePrinter>();
		var tn = Obj("TutorialNew").AddComponent<TutorialNew>();
		var know = tn.knowPanel = Obj("KnowPanel", tn.gameObject);
		Label("KnowText", know, 0.5f, 0.6f, "TutorialKnow");
		var ctl = tn.controlPanel = Obj("ControlPanel", tn.gameObject);
		Label("ControlText", ctl, 0.5f, 0.65f, "Tutorial13");
		var kb = Choice<KnowButton>("KnowButton", know, 0.35f, 0.45f, "I know");
		var dk = Choice<DontKnowButton>("DontKnowButton", know, 0.65f, 0.45f, "I don't know");
		var fb = Choice<FingerButton>("FingerButton", ctl, 0.3f, 0.5f, "Finger");
		var gb = Choice<GyroscopicButton>("GyroscopicButton", ctl, 0.5f, 0.5f, "Tilt");
		var cb = Choice<CalibrateButton>("CalibrateButton", ctl, 0.7f, 0.5f, "Calibrate");
		var ab = Choice<AcceptButton>("AcceptButton", ctl, 0.5f, 0.3f, "Accept");
		PadList(know, kb, dk);
		PadList(ctl, ab, fb, gb, cb);
		var gui = GameObject.Find("GUI").GetComponent<GUIScript>();
		var pause = GameObject.Find("PauseButton").GetComponent<PauseButton>();
		gui.pauseMenu = null;
		// With the pause off, the HUD's quit is the way out: it saves what the tutorial completed.
		gui.Layer1 = new HUDObject[] { pause, Button<QuitButton>("QuitButton", null, 0.85f, 0.93f) };
		// The pause button and all six panel buttons make up the pause layer.
		gui.pauseLayer = new HUDObject[] { pause, kb, dk, fb, gb, cb, ab };

		var bg = Gui("InGameHintBG", null, 0.5f, 0.15f, 600, 60);
		// The hint text holds both hint keys on two lines, the same keys HintManager is given.
		Text("InGameHint", null, 0.5f, 0.15f, "HintDive\nHintTap").AddComponent<InGameHint>().inGameHintBG = bg.GetComponent<GUITexture>();
		var info = Gui("InfoBox", null, 0.1f, 0.8f);
		info.AddComponent<GUIText>();
		info.AddComponent<InfoBox>();
		Text("HintManager", null, 0.5f, 0.05f).AddComponent<HintManager>().hints = new[] { "HintDive", "HintTap" };

		// Everything is switched off only after all of its components are added, so these objects
		// exist fully wired but start hidden.
		foreach (var g in fingers) g.SetActiveRecursively(false);
		foreach (var f in t.texts) f.gameObject.SetActiveRecursively(false);
		t.group2.SetActiveRecursively(false);
	}
}

// The player's print of the tutorial's phase as it changes.
public class TutorialPhasePrinter : MonoBehaviour
{
	/// <summary>
	/// Starting at -1 makes the first Update log the current phase, unless that phase is itself -1.
	/// </summary>
	int last = -1;

	void Update()
	{
		// The assignment inside the message updates last as it prints, so each phase is logged
		// once per change; this needs Tutorial.instance to be set before Update runs.
		if (Tutorial.instance.phase != last) Debug.Log("Tutorial phase " + (last = Tutorial.instance.phase));
	}
}
