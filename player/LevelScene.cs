/*
 * Registers scenes 6 to 21 on one level builder, after making the shared cursor prefab and dieFX.
 * Level puts LevelInformation on the main camera, then gives a OneActivator one creature layer and
 * one between-layer parent per depth, with six plain creatures on each layer. It then calls
 * AddCreatures, builds the pause, cleared and competitive-result menus and the GUIScript layers,
 * and adds the level options, the competitive share and the character spawner. The order matters:
 * later steps find objects and arrays that earlier ones made.
 */
using UnityEngine;

// Scenes 6 to 21: the level template (camera with LevelInformation, HUD and pause menu, creature layers, OneActivator).
public static partial class Scenes
{
	/// <summary>
	/// Indexed by colour number (0 red, 1 green, 2 blue) and used as creature names and tags.
	/// </summary>
	static readonly string[] Colours = { "Red", "Green", "Blue" };
	/// <summary>
	/// Set once in RegisterLevels and shared by plain creatures and other builders' parts, so it
	/// must exist before any level is built.
	/// </summary>
	static GameObject dieFX;

	// Creatures richer than the plain ones are added here (Creatures.cs).
	static partial void AddCreatures(GameObject root);

	static partial void RegisterLevels()
	{
		var cursor = Asset("cursor");
		cursor.AddComponent<MeshRenderer>();
		cursor.AddComponent<ParticleSystem>();
		cursor.AddComponent<GfxCursor>();
		AddCursorRing(cursor);
		Engine.RegisterPrefab("Prefabs/cursor", cursor);
		// Made before the scene builders are registered, since they read it whenever a level is
		// built.
		dieFX = FX("dieFX");
		for (int i = 6; i < 22; i++)
		{
			// A copy per pass, so each lambda captures its own scene number and not the single
			// loop variable.
			int n = i;
			// Scenes 7, 9 and 18 get radius 70 and the rest 140. Depth is 3 + n % 3, so scene 6
			// gets 3 layers, 7 gets 4 and 8 gets 5, and scene 6 takes LevelNames[0].
			Engine.RegisterScene(i, LevelNames[i - 6], () => Level(n == 7 || n == 9 || n == 18 ? 70 : 140, 3 + n % 3));
		}
	}

	static GameObject Hint(string name)
	{
		var go = Asset(name);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// A plain creature of one colour (its tag) worth one point of it, with the Activator OneActivator finds.
	public static SpecieSmall Creature(string colour, GameObject layer, float x, float y)
	{
		var go = Obj(colour, layer, x, y);
		go.tag = colour;
		Sphere(go, 0.5f, false);
		go.AddComponent<MeshRenderer>();
		var s = go.AddComponent<SpecieSmall>();
		s.maxSpeed = 2;
		s.dieFX = dieFX;
		s.eatFirst = new Specie[0];
		s.redS = colour == "Red" ? 1 : 0;
		s.greenS = colour == "Green" ? 1 : 0;
		s.blueS = colour == "Blue" ? 1 : 0;
		Obj("Activator", go).AddComponent<Activator>();
		return s;
	}

	static T Button<T>(string name, GameObject parent, float x, float y) where T : HUDObject
	{
		return Gui(name, parent, x, y, 200, 60).AddComponent<T>();
	}

	// A level: layers 10 apart in z ("Layer i", creatures; "TwoLevel i", for creatures between layers), returns its root.
	public static GameObject Level(float radius, int levelsDeep)
	{
		var li = MainCamera().gameObject.AddComponent<LevelInformation>();
		li.radius = radius;
		li.levelsDeep = levelsDeep;
		Obj("GUIAudioSource").AddComponent<AudioSource>();
		var root = Obj("Level");
		var act = root.AddComponent<OneActivator>();
		// One entry per layer, filled in the loop below.
		act.layerParent = new GameObject[levelsDeep];
		act.twoLevelCreaturesLayerParent = new GameObject[levelsDeep];
		act.fxRed = Hint("fxRed");
		act.fxGreen = Hint("fxGreen");
		act.fxBlue = Hint("fxBlue");
		for (int l = 0; l < levelsDeep; l++)
		{
			var layer = act.layerParent[l] = Obj("Layer " + l, root, 0, 0, 10 * l);
			act.twoLevelCreaturesLayerParent[l] = Obj("TwoLevel " + l, root, 0, 0, 10 * l);
			for (int k = 0; k < 6; k++)
			{
				// Creatures sit 60° apart, turned by l radians per layer, at 0.2 to 0.7 of the
				// radius. With radius 140, k = 0 on layer 0 is red at (28, 0), and k = 5 is blue
				// at 98. Colours cycle k % 3, giving two of each colour per layer.
				float a = k * Mathf.PI / 3 + l, d = radius * (0.2f + 0.1f * k);
				Creature(Colours[k % 3], layer, d * Mathf.Cos(a), d * Mathf.Sin(a));
			}
		}
		root.AddComponent<LevelSpecieCounter>();
		// This runs after the layers exist, since AddCreatures looks up "Layer 0" and "Layer 1" by
		// name.
		AddCreatures(root);

		var pause = Gui("PauseButton", null, 0.95f, 0.93f).AddComponent<PauseButton>();
		var menu = Obj("PauseMenu");
		var counts = menu.AddComponent<ShowCountOnPause>();
		counts.Red = Obj("RedCount", menu, -2, 2).AddComponent<TextMesh>();
		counts.Green = Obj("GreenCount", menu, 0, 2).AddComponent<TextMesh>();
		counts.Blue = Obj("BlueCount", menu, 2, 2).AddComponent<TextMesh>();
		var cleared = Obj("LevelClearedMenu");
		cleared.AddComponent<LevelClearedMenuInstance>().txt = Text("LevelClearedText", cleared, 0.5f, 0.7f).GetComponent<GUIText>();
		var result = Obj("CompetitiveResultMenu");
		result.AddComponent<CompetitiveResultMenuInstance>().txt = Text("CompetitiveResultText", result, 0.5f, 0.6f).GetComponent<GUIText>();
		var gui = Obj("GUI").AddComponent<GUIScript>();
		gui.Layer1 = new HUDObject[] { pause };
		// The pause button is in both layers, and pauseLayer also holds the cleared menu's
		// buttons.
		gui.pauseLayer = new HUDObject[] { pause, Button<ContinueButton>("ContinueButton", menu, 0.5f, 0.6f),
			Button<QuitButton>("QuitButton", menu, 0.5f, 0.45f), Button<ResetButton>("ResetButton", menu, 0.5f, 0.3f),
			Button<ContinueButton>("ClearedContinueButton", cleared, 0.3f, 0.15f), Button<QuitButton>("ClearedQuitButton", cleared, 0.7f, 0.15f) };
		gui.pauseMenu = menu;
		AddLevelOptions(gui, root);
		// AddCompetitive puts its checkbox in front of Layer1, so it must come after Layer1 is set
		// above.
		AddCompetitive(gui);
		SpawnCharacter();
		return root;
	}
}
