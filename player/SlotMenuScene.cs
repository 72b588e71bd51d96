/*
 * Builds scene 2, the save-slot menu, and registers it at build index 2. It lays out the title and
 * name texts, the name popup, one hexagon per slot, the delete confirm, the help popup, the
 * language button, two volume sliders and the store panel. GUIScriptSlots is added at the end and
 * given groups of the HUD objects made on the way. AddSlotOptions then reads those groups to build
 * the pad lists, so it must run after them.
 */
using System.Linq;
using UnityEngine;

// Scene 2 "SlotsMenu": the save-slot hexagons, the name popup, delete confirm, help popup, language, volume sliders and store.
public static partial class Scenes
{
	static partial void RegisterSlotMenu() { Engine.RegisterScene(2, "SlotsMenu", SlotMenu); }

	static void SlotMenu()
	{
		// Local helper that makes a GUITexture with Gui, adds T to it and returns that component,
		// so the caller can set the component's fields in the same expression.
		T Hud<T>(string name, GameObject parent, float x, float y, float w = 64, float h = 64) where T : Component { return Gui(name, parent, x, y, w, h).AddComponent<T>(); }
		// The string passed becomes the GUIText's text, and GUITextFromDictionary is added on the
		// same object, so every label is created with a dictionary key in place of its final text.
		void Label(string name, GameObject parent, float x, float y, string key) { Text(name, parent, x, y, key).AddComponent<GUITextFromDictionary>(); }
		// Made first, so that GUIScriptSlots starts (hiding the popups) before HelpPopupInfoCheck shows the help.
		var gui = Obj("GUI");
		MainCamera().gameObject.AddComponent<LevelInformation>().slotMenu = true;
		Obj("GUIAudioSource").AddComponent<AudioSource>().clip = new AudioClip();
		Label("Title", null, 0.4f, 0.95f, "Choose a player");
		var name = Text("NameText", null, 0.4f, 0.85f).AddComponent<NameTextSlotMenu>();
		// The name text's shadow is a separate child object holding a MeshRenderer, which
		// NameTextSlotMenu reaches through shadowRenderer.
		name.shadowRenderer = Obj("Shadow", name.gameObject).AddComponent<MeshRenderer>();
		Text("HintText", null, 0.3f, 0.05f).AddComponent<HintTextSlotMenu>();

		// Popups are plain roots holding a background, so that their children keep their own places.
		var popup = Obj("NamePopup");
		popup.AddComponent<PopUpNameCommponent>();
		Gui("Background", popup, 0.5f, 0.5f, 400, 200);
		Label("NameTitle", popup, 0.4f, 0.6f, "Enter your name");
		var field = Obj("TextField", popup).AddComponent<TextField>();
		// The field is placed by a pixel rect rather than a viewport point; AddSlotOptions later
		// adds a ScreenDependentRect that centres it with a 10-pixel drop.
		field.rect = new Rect(362, 354, 300, 40);
		// Save and cancel both hold the same TextField, so each of them acts on the one name being
		// typed.
		Hud<SaveButton>("SaveButton", popup, 0.42f, 0.42f).textField = field;
		Hud<CancelButtonNameInput>("CancelButtonNameInput", popup, 0.58f, 0.42f).textField = field;

		var slots = Obj("Slots");
		var none = new Texture2D(1, 1) { name = "empty" };
		var used = new Texture2D(1, 1) { name = "used" };
		// The empty and used textures above are made once, and every slot shares them.
		for (int i = 0; i < Saver.SLOTS_COUNT; i++)
		{
			// Five slots to a row: x = -4 + 2 * (i % 5) gives -4, -2, 0, 2, 4. Index 7 lands at x
			// = 0 on the lower row (y = -1.2), and every index from 5 up sits on that lower row.
			var go = Obj("SlotHex" + i, slots, -4 + 2 * (i % 5), i < 5 ? 1.2f : -1.2f);
			// The hexagon and its PLAY child are both put on layer 8 with sphere colliders, the
			// same layer the store's tappable items use.
			go.layer = 8;
			go.AddComponent<MeshRenderer>();
			go.AddComponent<SphereCollider>().radius = 0.8f;
			// PLAY sits 0.5 toward the camera, with a smaller collider (0.5 against the hexagon's
			// 0.8), so it forms an inner target on the hexagon.
			var play = Obj("PLAY", go, 0, 0, -0.5f);
			play.layer = 8;
			play.AddComponent<TextMesh>().text = "PLAY";
			play.AddComponent<TextMeshFromDictionary>();
			play.AddComponent<SphereCollider>().radius = 0.5f;
			play.AddComponent<SlotHexButton_child>();
			var s = go.AddComponent<SlotHexButton>();
			s.slotIndex = i;
			s.namePopup = popup;
			s.nameText = name;
			s.glow = Obj("Glow", go);
			s.glow.AddComponent<MeshRenderer>();
			s.emptyTextue = none;
			s.nonEmptyTexture = used;
			s.click = new AudioClip();
		}

		var confirm = Obj("DeleteConfirm");
		Gui("Background", confirm, 0.5f, 0.5f, 400, 200);
		Label("DeleteQuestion", confirm, 0.4f, 0.6f, "Delete this player?");
		var yes = Hud<DeletConfirmedButton>("DeletConfirmedButton", confirm, 0.42f, 0.42f);
		yes.deleteConfirmPopup = confirm;
		var delete = Hud<DeleteSlot>("DeleteSlot", null, 0.07f, 0.08f);
		delete.deletePopup = confirm;
		delete.gameObject.AddComponent<MADhackTruchOff>();

		// HelpPopup holds HelpPopupInfoCheck, and the visible window is a child of it, so the two
		// can be referenced separately.
		var help = Obj("HelpPopup");
		help.AddComponent<HelpPopupInfoCheck>();
		var window = Obj("HelpWindow", help);
		Gui("Background", window, 0.5f, 0.5f, 600, 400);
		Label("HelpText", window, 0.25f, 0.7f, "Slots help");
		var check = Hud<CheckBoxButton>("DontShowAgain", window, 0.3f, 0.3f);
		Label("DontShowAgainText", window, 0.34f, 0.3f, "Don't show again");
		// Closing targets the HelpPopup root, and the checkbox is passed along so that its state
		// can be saved as the window closes.
		var close = Hud<CloseAndSaveHeloPopup>("CloseHelp", window, 0.7f, 0.3f);
		close.gObject = help;
		close.checkBoxToSave = check;

		var lang = Hud<SlotMenuLangButton>("SlotMenuLangButton", null, 0.93f, 0.92f);
		Label("LanguageText", null, 0.8f, 0.92f, "Language");
		// Music and FX: a button opens its slider, whose track and thumb have insets in screen pixels.
		var sliders = new ActiveGameObjectButton[2];
		// For i = 0 this makes music and for i = 1 sound effects. Each step moves 0.08 left:
		// buttons at x 0.93 and 0.85, tracks at pixel x 932 and 850.
		for (int i = 0; i < 2; i++)
		{
			var b = sliders[i] = Hud<ActiveGameObjectButton>(i == 0 ? "MusicButton" : "FXButton", null, 0.93f - 0.08f * i, 0.08f);
			Label(b.name + "Text", null, 0.9f - 0.08f * i, 0.14f, i == 0 ? "Music" : "Sound effects");
			var track = Gui(i == 0 ? "MusicSlider" : "FXSlider", null, 0, 0);
			track.GetComponent<GUITexture>().pixelInset = new Rect(932 - 82 * i, 120, 40, 300);
			var v = track.AddComponent<VolumeAdjusterSlider>();
			v.musicType = i == 0 ? MusicType.Music : MusicType.FX;
			v.scrollBarThumb = Gui("Thumb", track, 0, 0, 40, 40).GetComponent<GUITexture>();
			// The track is reached only through the button's gameObjectToActivate, and the groups
			// on GUIScriptSlots read it back from there.
			b.gameObjectToActivate = track;
		}
		// The store: a corner button opens a panel of rows and buttons, picked by taps on their colliders (layer 8).
		var store = Obj("Store", null, 0, 0, -3).AddComponent<Store>();
		var panel = Obj("Panel", store.gameObject);
		GameObject Pick(string n, GameObject parent, float x, float y, string text)
		{
			var b = Obj(n, parent, x, y);
			b.layer = 8;
			b.AddComponent<SphereCollider>().radius = 0.6f;
			b.AddComponent<TextMesh>().text = text;
			return b;
		}
		// ShowStore sits under its own Corner child rather than the panel, so it stays active when
		// the panel is deactivated.
		Pick("ShowStore", Obj("Corner", store.gameObject), -4.5f, 3.3f, "Store").AddComponent<ShowStore>().panel = panel;
		string[] ids = { "expansion", "levels", "genes" }, titles = { "Sparkle Expansion", "All levels", "Gene pack" };
		string[] about = { "Sixty more stages", "Every level open", "More gene colours" }, prices = { "$1.99", "$0.99", "$0.99" };
		store.positions = new StorePosition[3];
		for (int i = 0; i < 3; i++)
		{
			var row = Pick("Row" + i, panel, -1, 2 - 1.3f * i, "");
			row.AddComponent<SelectStoreItem>().index = i;
			var p = store.positions[i] = row.AddComponent<StorePosition>();
			p.id = ids[i];
			// Index 0 gets 1.99 and the other two get 0.99, matching the price strings in the
			// parallel arrays above.
			p.floatPrice = i == 0 ? 1.99f : 0.99f;
			TextMesh Line(string n, float x, string text) { var t = Obj(n, row, x).AddComponent<TextMesh>(); t.text = text; t.gameObject.AddComponent<MeshRenderer>(); return t; }
			p.Number = Line("Number", -2, i + 1 + ".");
			p.ProductName = Line("ProductName", -1, titles[i]);
			p.Description = Line("Description", 1, about[i]);
			p.Price = Line("Price", 3, prices[i]);
			// Unlocked shares the price's spot, with its renderer disabled at first, so the price
			// line is what shows.
			p.Unlocked = Line("Unlocked", 3, "Unlocked");
			p.Unlocked.GetComponent<Renderer>().enabled = false;
			p.DotEmpty = Obj("DotEmpty", row, -2.5f);
			p.DotEmpty.AddComponent<MeshRenderer>();
			// Both dots share one place, and the full one starts inactive, so only the empty dot
			// shows at the start.
			p.DotFull = Obj("DotFull", row, -2.5f);
			p.DotFull.AddComponent<MeshRenderer>();
			p.DotFull.SetActive(false);
		}
		Pick("BuySelectedItems", panel, -2.5f, -2.3f, "Buy").AddComponent<BuySelectedItems>();
		Pick("RestoreItems", panel, 0, -2.3f, "Restore").AddComponent<RestoreItems>();
		Pick("HideStore", panel, 2.5f, -2.3f, "Close").AddComponent<HideStore>().panel = panel;
		// The panel is hidden only after its rows and buttons are all built and wired.
		panel.SetActive(false);
		SpawnCharacter();

		var g = gui.AddComponent<GUIScriptSlots>();
		// These, together with the slot hexagons, form the main pad list that AddSlotOptions
		// builds.
		g.otherGUIElements = new HUDObject[] { delete, lang, sliders[0], sliders[1] }.Concat(AddCompetitiveAsk()).ToArray();
		g.popUpName = popup.GetComponentsInChildren<HUDObject>();
		g.helpElements = new HUDObject[] { check, close };
		// Cancel hides the confirm popup through gObject, just as CloseHelp hides the help.
		var no = Hud<CloseGameObjectButton>("CancelButton", confirm, 0.58f, 0.42f);
		no.gObject = confirm;
		g.deletConfirm = new HUDObject[] { yes, no };
		// Each slider group pairs its opening button with the HUDObject on the track that button
		// activates.
		g.volumeSlider = new HUDObject[] { sliders[0], sliders[0].gameObjectToActivate.GetComponent<HUDObject>() };
		g.fxSlider = new HUDObject[] { sliders[1], sliders[1].gameObjectToActivate.GetComponent<HUDObject>() };
		g.popupName = popup;
		// helpObject is the inner window, not the HelpPopup root that CloseHelp hides; the help
		// pad list is placed under it.
		g.helpObject = window;
		g.deleteConfirmObject = confirm;
		g.volumeSliderOb = sliders[0].gameObjectToActivate;
		g.fxSliderOb = sliders[1].gameObjectToActivate;
		AddSlotOptions(g);
	}
}
