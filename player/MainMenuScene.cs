using UnityEngine;

// Scene 3 "MainMenu" (the level map and its buttons), 4 "GeneLab" and 5 "HELP_PREFAB".
public static partial class Scenes
{
	static partial void RegisterMainMenu()
	{
		Engine.RegisterScene(3, "MainMenu", MainMenu);
		Engine.RegisterScene(4, "GeneLab", GeneLab);
		Engine.RegisterScene(5, "HELP_PREFAB", Help);
	}

	static T Button<T>(string name, float x, float y) where T : HUDObject { return Gui(name, null, x, y).AddComponent<T>(); }

	static MeshRenderer Mesh(string name, GameObject parent, float x = 0, float y = 0) { return Obj(name, parent, x, y).AddComponent<MeshRenderer>(); }

	// The map: sixteen hexagons in rows of four under "menuAnim", level 0 (the tutorial) at the top left; each opens when the one before is completed.
	static void MainMenu()
	{
		MainCamera().gameObject.AddComponent<LevelInformation>().mainMenu = true;
		Obj("GUIAudioSource").AddComponent<AudioSource>();
		var levels = Obj("Levels", Obj("menuAnim"));
		Obj("Menu Plane");
		levels.AddComponent<ColorPickerForGlow>();
		var sound = levels.AddComponent<MenuSoundPlayer>();
		sound.playClip = new AudioClip { name = "select" };
		sound.unavailableClip = new AudioClip { name = "unavailable" };
		sound.fadeOutClip = new AudioClip { name = "deselect" };
		// The selected level's big hexagon, its glow and name, shared by all the buttons.
		var big = Mesh("biggerHex", null, 5);
		var glow = Mesh("glow", null, 5);
		var line1 = Obj("line1", big.gameObject).AddComponent<TextMesh>();
		var fonts = new[] { line1.gameObject.AddComponent<MeshRenderer>() };
		var shadow = Mesh("shadow", null, 5);
		var hexes = new HexagonButton[16];
		for (int i = 0; i < 16; i++)
		{
			var go = Obj(LevelNames[i], levels, -6 + 4 * (i % 4), 3.6f - 2.4f * (i / 4));
			go.AddComponent<MeshRenderer>();
			go.AddComponent<SphereCollider>().radius = 1;
			Mesh(go.name + "-sel", levels).enabled = false;
			var h = hexes[i] = go.AddComponent<HexagonButton>();
			h.level = LevelNames[i];
			h.isTutorial = i == 0;
			h.thisLevel = i;
			h.previousLevel = i - 1;
			h.glow = glow.gameObject;
			h.line1 = line1;
			h.renderers = new[] { big, glow };
			h.fontsRenderers = fonts;
			h.biggerHex = big.transform;
			h.shadowRenderer = shadow;
			h.buttonTexture = new Texture2D(1, 1);
		}
		Text("HintText", null, 0.3f, 0.95f).AddComponent<HintTextSlotMenu>();
		// The welcome: the chosen player's name, a first welcome for a new player, else a welcome back.
		var welcome = Text("WelcomeText", null, 0.5f, 0.85f).AddComponent<NameTextSlotMenu>();
		welcome.isMainMenu = welcome.onAwake = true;
		welcome.shadowRenderer = Obj("Shadow", welcome.gameObject).AddComponent<MeshRenderer>();
		foreach (var h in hexes) h.otherButtons = System.Array.FindAll(hexes, o => o != h);
		var book = Gui("Book", null, 0.5f, 0.5f, 600, 400);
		HUDObject[] buttons = {
			Button<BackToSlot>("BackToSlot", 0.06f, 0.92f), Button<GeneLabButton>("GeneLabButton", 0.2f, 0.06f),
			Button<HelpButton>("HelpButton", 0.32f, 0.06f), Button<AchivmentButton>("AchivmentButton", 0.44f, 0.06f),
			Button<Leaderboard>("Leaderboard", 0.56f, 0.06f), Button<OpenUrlButton>("OpenUrlButton", 0.68f, 0.06f),
			Button<BookButton>("BookButton", 0.8f, 0.06f), Button<CompetitiveAction>("CompetitiveAction", 0.92f, 0.06f) };
		((BookButton)buttons[6]).BookGui = book;
		// The rival's crown: the mode of the chosen slot, read here before any level.
		((CompetitiveAction)buttons[7]).gameObjectToActivate = Gui("Crown", buttons[7].gameObject, 0.92f, 0.12f, 48, 24);
		Obj("GUI").AddComponent<GUIScript>().Layer1 = buttons;
		var pad = Obj("GamePadButtonsList").AddComponent<GamePadButtonsList>();
		pad.buttons = System.Array.ConvertAll(buttons, b => (MonoBehaviour)b);
		pad.PopUps = new[] { book };
		pad.selector = Gui("Selector", null, 0, 0).transform;
		AddMapOptions(pad, book);
		SpawnCharacter();
		book.SetActiveRecursively(false);
	}

	// The GeneHUD's figures, 100 small gene balls and 20 big ones of two meshes each.
	static void GeneLab()
	{
		MainCamera();
		Obj("GUIAudioSource").AddComponent<AudioSource>();
		var hud = Obj("GeneHUD").AddComponent<GeneHUD>();
		foreach (var f in typeof(GeneHUD).GetFields()) f.SetValue(hud, Obj(f.Name, hud.gameObject).AddComponent<TextMesh>());
		var balls = Obj("GeneBalls");
		for (int i = 0; i < 100; i++) Mesh("gene" + i, balls);
		var big = Obj("BigGenes").AddComponent<BigGene>();
		for (int i = 0; i < 40; i++) Mesh("big" + (i / 2 + 1), big.gameObject);
		balls.AddComponent<GeneLabColors>().bg = big;
		var gui = Obj("GUI").AddComponent<GUIScriptGene>();
		gui.mouseEmulation = true;
		gui.Layer1 = new HUDObject[] { Button<BackToMM>("BackToMM", 0.06f, 0.92f) };
		AddGeneLabHelpers();
	}

	// Four pages side by side under a root that scrolls; page 0 in PL or EN, page 1 the control mode's sub-page.
	static void Help()
	{
		MainCamera();
		var help = Obj("gameHelp").AddComponent<gameHelp>();
		var root = Obj("pages");
		help.pagesRoot = root.transform;
		help.pagesPositions = new Vector3[4];
		help.pagesDots = new Renderer[4];
		help.activeDotMaterial = new Material((Shader)null) { name = "activeDot" };
		help.inactiveDotMaterial = new Material((Shader)null) { name = "inactiveDot" };
		var pages = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			help.pagesPositions[i] = new Vector3(-20 * i, 0, 0);
			pages[i] = Obj("page" + i, root, 20 * i);
			help.pagesDots[i] = Mesh("dot" + i, null, i - 1.5f, -4.5f);
		}
		var lang = pages[0].AddComponent<HelpObjectChooseTranslate>();
		lang.pl = Obj("help_PL", pages[0]);
		lang.en = Obj("help_EN", pages[0]);
		var c = pages[1].AddComponent<gameHelp_subPages_controls>();
		var subs = new[] { c.subPage_gyroscopic = Obj("controls_gyroscopic", pages[1]), c.subPage_touch = Obj("controls_touch", pages[1]),
			c.subPage_standalone = Obj("controls_standalone", pages[1]), c.subPage_gamePad = Obj("controls_gamePad", pages[1]) };
		foreach (var key in new[] { "back", "next", "exit" })
		{
			var b = Obj(key, null, key == "back" ? -6 : 6, key == "exit" ? 4 : -4);
			b.AddComponent<SphereCollider>().radius = 1;
			var hb = b.AddComponent<gameHelp_button>();
			hb.helpScript = help;
			hb.buttonStringKey = key;
		}
		foreach (var s in subs) s.SetActiveRecursively(false);
	}
}
