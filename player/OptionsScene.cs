using System.Linq;
using UnityEngine;

// Added to the other scenes: options and control modes, pad menus, screen layout, platform switches, the cursor and small helpers.
public static partial class Scenes
{
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	// A pad focus list under parent, with its selector (a GUITexture placed by pixelInset).
	static T Pad<T>(GameObject parent, MonoBehaviour[] buttons, params GameObject[] popUps) where T : GamePadButtonsList
	{
		var pad = Obj("GamePadButtonsList", parent).AddComponent<T>();
		pad.buttons = buttons;
		pad.PopUps = popUps;
		pad.selector = Gui("Selector", parent, 0, 0).transform;
		return pad;
	}

	// A GUITexture that ScreenDependentTexture pins to a corner of the 16:9 area, offset in pixels.
	static GameObject Pinned(GameObject parent, string name, TextureAligment at, float dx, float dy)
	{
		var go = Gui(name, parent, 0, 0);
		var s = go.AddComponent<ScreenDependentTexture>();
		s._textureAligment = at;
		s.pixelOffset = new Vector2(dx, dy);
		return go;
	}

	// The control mode button (finger, tilt, pad) and the calibrate button it shows in tilt mode.
	static AccelerometerButton ControlMode(GameObject accel, GameObject calibrate, bool inPause)
	{
		var cb = calibrate.AddComponent<CalibrateButton>();
		cb.inPauseMenu = inPause;
		var a = accel.AddComponent<AccelerometerButton>();
		a.inPauseMenu = inPause;
		a.standard = new Texture[] { Tex("finger"), Tex("tilt"), Tex("pad") };
		a.cb = cb;
		return a;
	}

	// The menus' cursor: GfxCursor.Instance makes it from its prefab, the system cursor below scene 6.
	static void AddCursor() { GfxCursor.Instance.SetCursor(GfxCursor.GfxCursorType.Hardware); }

	// The cursor prefab's ring, spinning and shown while the mouse button or a touch is held.
	static void AddCursorRing(GameObject cursor)
	{
		var ring = Asset("Ring", cursor);
		ring.AddComponent<MeshRenderer>();
		ring.AddComponent<GfxCursorRot>().Speed = 90;
	}

	// Scene 2: pad lists of the name popup, of the slots with the menu's buttons and of the help window
	// (made in this order: the popups' lists start last and take the pad), the name field's place, the cursor.
	static void AddSlotOptions(GUIScriptSlots g)
	{
		var field = g.popupName.GetComponentInChildren<TextField>();
		var name = Pad<GamePadButtonsListNameInput>(g.popupName, new MonoBehaviour[] { field }.Concat(g.popUpName).ToArray());
		name.circle = Tex("circle");
		name.bar = Tex("bar");
		var slots = Object.FindObjectsOfType(typeof(SlotHexButton)).Cast<MonoBehaviour>();
		Pad<GamePadButtonsList>(null, slots.Concat(g.otherGUIElements).ToArray(), g.popupName, g.helpObject, g.deleteConfirmObject);
		Pad<GamePadButtonsList>(g.helpObject, g.helpElements);
		var rect = field.gameObject.AddComponent<ScreenDependentRect>();
		rect.texture = field;
		rect._textureAligment = TextureAligment.middleCenter;
		rect.pixelOffset = new Vector2(0, -10);
		AddCursor();
	}

	// Scene 3: the options (control mode, screen rotation, the shop link) in the HUD and, with the hexagons, in the pad list;
	// the manual's tabs, a mark and label cast at the first hexagon, the left-pinned back button, the rocking plane, the cursor.
	static void AddMapOptions(GamePadButtonsList pad, GameObject book)
	{
		var gui = (GUIScript)Object.FindObjectOfType(typeof(GUIScript));
		var opts = Obj("Options");
		var accel = ControlMode(Pinned(opts, "AccelerometerButton", TextureAligment.upperRight, -10, -10),
			Pinned(opts, "CalibrateButton", TextureAligment.upperRight, -84, -10), false);
		var rotate = Pinned(opts, "ScreenRotationButton", TextureAligment.upperRight, -10, -84);
		rotate.AddComponent<OffIfIPhone>();
		var r = rotate.AddComponent<ScreenRotationButton>();
		var shop = Gui("iTunesButton", opts, 0.94f, 0.06f);
		shop.AddComponent<ScreenDependentTexture>().isItunesButton = true;
		shop.AddComponent<iTunesButton>();
		var url = shop.AddComponent<OpenUrlButton>();
		url.url = "itunes.apple.com";
		var label = Text("ControlsText", opts, 0, 0, "Controls").AddComponent<ScreenDependentText>();
		label._textureAligment = TextureAligment.upperRight;
		label.pixelOffset = new Vector2(-160, -40);
		var hexes = Object.FindObjectsOfType(typeof(HexagonButton)).Cast<MonoBehaviour>();
		pad.buttons = pad.buttons.Concat(new MonoBehaviour[] { accel, r }).Concat(hexes).ToArray();

		var page = Gui("Page", book, 0.5f, 0.5f, 500, 300).GetComponent<GUITexture>();
		var tabs = new TabButton[3];
		for (int i = 0; i < 3; i++)
		{
			// The book is a GUITexture (zero scale): its children stand at its centre, placed by their insets.
			tabs[i] = Gui("Tab" + i, book, 0.5f, 0.5f).AddComponent<TabButton>();
			tabs[i].GetComponent<GUITexture>().pixelInset = new Rect(-182 + 100 * i, 160, 64, 64);
			tabs[i].texture = page;
			tabs[i].image = Tex("page" + i);
		}
		for (int i = 0; i < 3; i++)
		{
			tabs[i].tb1 = tabs[(i + 1) % 3];
			tabs[i].tb2 = tabs[(i + 2) % 3];
		}
		tabs[0].state = true;
		var change = book.AddComponent<ChangeTabImageControll>();
		change.tabButton = tabs[0];
		change.acc = Tex("tiltPage");
		change.finger = Tex("fingerPage");
		var manual = Gui("ManualCheckBox", book, 0.5f, 0.5f).AddComponent<CheckBoxButtonManual>();
		manual.GetComponent<GUITexture>().pixelInset = new Rect(180, -190, 64, 64);
		gui.Layer1 = gui.Layer1.Concat(new HUDObject[] { accel, accel.cb, r, url, manual }).Concat(tabs).ToArray();

		var first = hexes.First().transform;
		Gui("StartMark", null, 0, 0, 32, 32).AddComponent<ScreenDependentWorldPointToGUI>().positionToCast = first;
		Text("StartLabel", null, 0, 0, "Start").AddComponent<ScreenDependentWorldPointToGUIText>().positionToCast = first;
		GameObject.Find("BackToSlot").AddComponent<HUDObjectPositionLeft>();
		GameObject.Find("Menu Plane").AddComponent<MenuPlane>();
		AddCursor();
	}

	// Scene 4: the creature's stats line, the spinning fire of the lab and the cursor.
	static void AddGeneLabHelpers()
	{
		Text("MenuStats", null, 0.05f, 0.95f).AddComponent<MenuStats>();
		Mesh("GeneFire", null, 0, -3).gameObject.AddComponent<GeneAnimFire>();
		AddCursor();
	}

	// What a platform gets: quality, fog, and the bubbles, the FX plane's animation and renderer on or off.
	static ObjectHolder Holder(QualityLevel quality, bool on, GameObject bubbles, GameObject fx)
	{
		return new ObjectHolder {
			quality = quality,
			enableFog = on,
			gameObjects = new[] { new GameObjectSwitch { gameObject = bubbles, active = on } },
			componentsInGameObject = new[] { new ComponentSwitch { parentGameObject = fx, components = new[] {
				new ComponentsInParent { componentName = "AnimateUV", active = on }, new ComponentsInParent { componentName = "MeshRenderer", active = on } } } } };
	}

	// Levels: the pause menu's control mode buttons and hover on the pause layer; the camera's fog and background (a plane
	// tinted by depth, FX planes keeping behind the camera, bubbles) switched by platform; the arena ring shown after a
	// moment, a marker of the red row that goes once both are eaten, a creature between layers, the hints' distance.
	static void AddLevelOptions(GUIScript gui, GameObject root)
	{
		var a = ControlMode(Gui("AccelerometerButton", gui.pauseMenu, 0.2f, 0.6f), Gui("CalibrateButton", gui.pauseMenu, 0.2f, 0.45f), true);
		gui.pauseLayer = gui.pauseLayer.Concat(new HUDObject[] { a, a.cb }).ToArray();
		foreach (var h in gui.pauseLayer) h.useHover = true;
		// Pad lists of the pause menu (idle while an end menu shows; calibrate, shown only in tilt mode, left out, as on the map)
		// and of the level-cleared menu.
		var cleared = GameObject.Find("LevelClearedMenu");
		Pad<GamePadButtonsList>(gui.pauseMenu, gui.pauseLayer.Where(b => b.transform.parent == gui.pauseMenu.transform && b != a.cb).ToArray(), cleared);
		Pad<GamePadButtonsList>(cleared, cleared.GetComponentsInChildren<ContinousButton>());

		var cam = Camera.main.gameObject;
		cam.AddComponent<CameraRenderingSettings>();
		var bg = Obj("Background", null, 0, 0, 100);
		bg.AddComponent<MeshRenderer>();
		var adjust = cam.AddComponent<BGadjust>();
		adjust.background = bg;
		adjust.outColor = new Color(0.2f, 0.6f, 0.9f);
		adjust.outFXColor = new Color(0.5f, 0.8f, 1f, 0.5f);
		adjust.inColor = adjust.inFXColor = new Color(0, 0.05f, 0.2f);
		GameObject BgFX(string name, float offset)
		{
			var fx = Obj(name);
			fx.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			var z = fx.AddComponent<BgFXzPos>();
			z.parent = cam;
			z.offset = offset;
			return fx;
		}
		adjust.bgFX1 = BgFX("BgFX1", -30);
		adjust.bgFX2 = BgFX("BgFX2", -40);
		adjust.bgFX1.AddComponent<AnimateUV>().uvAnimationTileX = 4;
		var bubbles = Obj("Bubbles", cam, 0, 0, 5);
		bubbles.AddComponent<ParticleEmitter>();
		var p = Obj("PlatformDependent").AddComponent<PlatformDependent>();
		p.editor = p.android = p.ipad2 = Holder(QualityLevel.Good, true, bubbles, adjust.bgFX1);
		p.iphone = p.iphone4gen = p.ipad1 = Holder(QualityLevel.Fastest, false, bubbles, adjust.bgFX1);

		var ring = Obj("Circle");
		ring.AddComponent<MeshRenderer>();
		ring.AddComponent<Circle>();
		var delayed = bg.AddComponent<DelayedStart>();
		delayed.startMe = new[] { ring };
		delayed.interval = 0.5f;
		var marker = Obj("RedMarker", null, 0, 9);
		marker.AddComponent<MeshRenderer>();
		var gone = marker.AddComponent<DestroyWhenDestroyed>();
		gone.whenDestroyed = new[] { GameObject.Find("Red1"), GameObject.Find("Red2") };
		gone.destroy = new[] { marker };
		gone.FXes = new[] { dieFX };
		var act = root.GetComponent<OneActivator>();
		var two = Obj("TwoLevelCreature", act.twoLevelCreaturesLayerParent[1], -6, 6, 5);
		two.AddComponent<MeshRenderer>();
		two.AddComponent<TwoLevelCreature>();
		foreach (var fx in new[] { act.fxRed, act.fxGreen, act.fxBlue }) fx.AddComponent<KeepDistance>().distance = 7;
	}
}
