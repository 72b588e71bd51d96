using System;
using UnityEngine;

// The scene table: each scene's build index, name and the objects the editor would have laid out,
// kept to those the scripts look up or a job needs. Textures, materials and sounds are blank.
public static partial class Scenes
{
	// The scene names of the sixteen levels, build indices 6 to 21 (HexagonButton.level and the
	// dictionary keys of the map). 6 is the tutorial, 16 the cylinder level of the giant boss, 17 the squidworm's.
	public static readonly string[] LevelNames = {
		"Tutorial", "Shallows", "Reef", "Kelp", "Drift", "Caves", "Trench", "Vents",
		"Abyss", "Ridge", "Cylinder", "Lair", "Nebula", "Glow", "Dark", "Void" };

	public static void Register()
	{
		Engine.ClearScenes();
		Engine.RegisterScene(0, "LOADER", Loader);
		RegisterSlotMenu();
		RegisterMainMenu();
		RegisterLevels();
		RegisterTutorial();
		RegisterBossLevels();
	}

	// Each scene file implements its own.
	static partial void RegisterSlotMenu();
	static partial void RegisterMainMenu();
	static partial void RegisterLevels();
	static partial void RegisterTutorial();
	static partial void RegisterBossLevels();

	// Objects that live through the whole game and are found from everywhere. PlatformChooser comes first, so that
	// its Start sets the platform before the Start of anything made after it.
	static void Loader()
	{
		Obj("PlatformChooser").AddComponent<PlatformChooser>();
		var clean = Obj("CleanCamera");
		clean.AddComponent<Camera>();
		clean.AddComponent<DontDestroyCamera>();
		MainCamera();
		Obj("Saver").AddComponent<Saver>();
		Obj("Dict").AddComponent<Dict>();
		Obj("LevelToLoadContainer").AddComponent<LevelToLoadContainer>().level = "SlotsMenu";
		Obj("AchievementsForGC").AddComponent<AchievementsForGC>();
		Obj("GetNameFromGC").AddComponent<GetNameFromGC>();
		Obj("GUIAudioSource").AddComponent<AudioSource>();
		Gui("WhiteFade", null, 0.5f, 0.5f, 4096, 4096).AddComponent<MADwhiteFade>();
		Text("LoadingText", null, 0, 0, "Loading").AddComponent<PosTextInMiddle>();
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Camera MainCamera(float z = -10)
	{
		var go = Obj("Main Camera", null, 0, 0, z);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// A GUITexture at a viewport point (0..1) with a centred pixel size, as the legacy GUI lays it out.
	public static GameObject Gui(string name, GameObject parent, float x, float y, float w = 64, float h = 64)
	{
		var go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.zero;
		var t = go.AddComponent<GUITexture>();
		t.texture = new Texture2D(1, 1);
		t.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return go;
	}

	public static GameObject Text(string name, GameObject parent, float x, float y, string text = "")
	{
		var go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<GUIText>().text = text;
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		var c = go.AddComponent<T>();
		if (init != null) init(c);
		return c;
	}
}
