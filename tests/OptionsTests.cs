/*
 * Covers the control modes and how they are saved, gamepad navigation of the menus, GUI placement
 * on a wide screen, the per-platform switches, the custom cursor, and a run through several scenes
 * that checks the output for exceptions. Map starts a harness and names the current slot with
 * competitive mode off. It sets the control mode and then loads scene 3, the level map. The
 * wide-screen test puts the screen size and GUI offset back in a finally block, so later tests
 * start again at 1024 by 768.
 */
using UnityEngine;
using Xunit;

// Issue: options and control modes, gamepad menus, screen layout, platform, cursor and the scene helpers.
public class OptionsTests
{
	static bool Active(string name) { return GamePlayer.Find(name).activeInHierarchy; }
	static Rect Inset(string name) { return Harness.Get<GUITexture>(name).pixelInset; }

	// The map reached from the slot menu by a named player.
	static Harness Map(byte accel = 0)
	{
		var h = new Harness();
		Saver.Instance.currentSlot.name = "Ala";
		Saver.Instance.currentSlot.competitiveMode = CompetitiveAction.competitiveMode = false;
		// The mode byte cycles with each tap of AccelerometerButton: 0, then 1, then 2, then back
		// to 0.
		Saver.Instance.accelerometer = accel;
		h.Run("load 3", "wait 0.5");
		return h;
	}

	[Fact]
	public void ControlModeCyclesFingerTiltPadIsSavedAndTiltSteers()
	{
		using (var h = Map())
		{
			// Calibrating stores the tilt at that moment as the rest axis that GetAccAxis returns.
			h.Run("tap AccelerometerButton", "tilt 0.1 0.2 -0.9", "tap CalibrateButton");
			Assert.Equal(1, Saver.Instance.accelerometer);
			Assert.Equal(new Vector3(0.1f, 0.2f, -0.9f), Saver.Instance.GetAccAxis());
			h.Run("tap AccelerometerButton");
			Assert.Equal(2, Saver.Instance.accelerometer);
			Assert.False(Active("CalibrateButton"));
			// Two more taps go from 2 to 0 and then to 1. The restart shows that 1 was written to
			// the save.
			h.Run("tap AccelerometerButton", "tap AccelerometerButton");
			h.Restart();
			Assert.Equal(1, Saver.Instance.accelerometer);
			Saver.Instance.currentSlot.name = "Ala";
			// The game is calibrated at x 0 and then tilted to x 0.5. Over two seconds that tilt
			// must carry the character more than 3 units toward +x.
			h.Run("tilt 0 0.3 -1", "load Shallows", "wait 1", "tilt 0.5 0.3 -1");
			float x = Character.instance.transform.position.x;
			h.Run("wait 2");
			Assert.True(Character.instance.transform.position.x > x + 3);
			// Changing the mode in the pause menu reaches GUIScript when play goes on, moving it
			// from 1 to 2.
			h.Run("tap PauseButton", "tap AccelerometerButton", "tap ContinueButton");
			Assert.Equal(2, GUIScript.instance.accel);
		}
	}

	[Fact]
	public void PadMovesTheFocusAcceptsCancelsAndTypesTheName()
	{
		using (var h = Map(2))
		{
			// Each move of the focus pushes the axis, releases it and waits. The release and the
			// wait are needed before the next push counts.
			h.Run("load 2", "axis PadHorizontal 1", "axis PadHorizontal 0", "wait 0.3", "button PadAccept");
			Assert.False(Active("HelpWindow"));
			h.Run("axis PadHorizontal 1", "axis PadHorizontal 0", "wait 0.3", "button PadAccept", "wait 0.3");
			Assert.True(Active("NamePopup"));
			// The selector sits on the name field of the popup, in pixels at 1024 by 768.
			Assert.Equal(new Rect(324.5f, 369, 375, 50), Inset("NamePopup/Selector"));
			// Accept opens the name for editing, and holding the vertical axis for 0.4 seconds
			// changes a letter. Cancel ends the editing, one step left reaches the confirm button,
			// and accepting saves slot 1 and loads scene 3.
			h.Run("button PadAccept", "axis PadVertical 1", "wait 0.4", "axis PadVertical 0", "button PadCancel",
				"axis PadHorizontal -1", "axis PadHorizontal 0", "wait 0.3", "button PadAccept", "wait 1");
			Assert.Equal("Player Namg", Saver.Instance.slots[1].name);
			Assert.Equal(3, Application.loadedLevel);
			// One step down then accept selects Tutorial on the map. Cancel then goes back to
			// scene 2.
			h.Run("axis PadVertical -1", "axis PadVertical 0", "wait 0.3", "button PadAccept", "wait 0.3");
			Assert.True(Harness.Get<HexagonButton>("Tutorial").IsSelected);
			h.Run("button PadCancel", "wait 1");
			Assert.Equal(2, Application.loadedLevel);
		}
	}

	[Fact]
	public void PadPausesALevelAndQuitsItFromThePauseMenu()
	{
		using (var h = Map(2))
		{
			// PadStart pauses the level, and one step down then accept picks the quit entry.
			h.Run("load Shallows", "wait 1", "button PadStart", "axis PadVertical -1", "axis PadVertical 0", "button PadAccept", "wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AWideScreenIsLetterboxedAndTheGuiPlacedInItsSixteenByNine()
	{
		using (var h = Map())
			try
			{
				Assert.Equal(new Rect(950, 694, 64, 64), Inset("AccelerometerButton"));
				// At 2560 by 1080, a 16:9 view 1080 high is 1920 wide, so (2560 − 1920) / 2 = 320
				// pixels are left on each side. The camera starts at x 320, and the GUI offset is
				// −320.
				h.Run("screen 2560 1080", "load 3", "wait 0.5");
				Assert.Equal(320, Camera.main.pixelRect.x, 2);
				Assert.Equal(16f / 9, Camera.main.aspect, 4);
				Assert.Equal(-320, Saver.guiTransform.x);
				// The button stays 74 pixels from the right and top edges of the 16:9 area: 1920 −
				// (1024 − 950) = 1846 and 1080 − (768 − 694) = 1006.
				Assert.Equal(new Rect(1846, 1006, 64, 64), Inset("AccelerometerButton"));
				Assert.Equal(new Vector2(1760, 1040), Harness.Get<GUIText>("ControlsText").pixelOffset);
				Assert.Equal(new Rect(-45, -45, 90, 90), Inset("BackToSlot"));
				// Mode 1 shows the rotation button, and each tap flips between LandscapeRight and
				// LandscapeLeft.
				h.Run("tap AccelerometerButton", "tap ScreenRotationButton");
				Assert.Equal(1, Saver.Instance.accelerometer);
				Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
				h.Run("tap ScreenRotationButton", "load 2");
				Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
				// The name field is centred on the full width: (2560 − 300) / 2 = 1130.
				Assert.Equal(new Rect(1130, 510, 300, 40), Harness.Get<TextField>("TextField").rect);
				h.Run("screen 1024 768", "load 3");
				Assert.Equal(0, Saver.guiTransform.x);
			}
			finally { Screen.SetSize(1024, 768); Saver.guiTransform = Vector2.zero; }
	}

	[Fact]
	public void ThePlatformPicksQualityFogAndWhatShows()
	{
		using (var h = Map())
		{
			Assert.True(Active("ScreenRotationButton"));
			Assert.False(Active("iTunesButton"));
			h.Run("load Shallows", "wait 1");
			Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
			Assert.True(RenderSettings.fog);
			Assert.True(Active("Bubbles"));
			// The platform is switched on the live chooser. The next scene loads show its effect:
			// a different set of map buttons, the fastest quality, no fog and no background
			// effects.
			PlatformChooser.instance.platform = Platform.IPhone;
			PlatformChooser.instance.iTunesShop = true;
			h.Run("load 3", "wait 0.5");
			Assert.False(Active("ScreenRotationButton"));
			Assert.True(Active("iTunesButton"));
			h.Run("load Shallows", "wait 1");
			Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
			Assert.False(RenderSettings.fog);
			Assert.False(Active("Bubbles"));
			Assert.False(Harness.Get<AnimateUV>("BgFX1").enabled);
			Assert.False(Harness.Get<Renderer>("BgFX1").enabled);
		}
	}

	[Fact]
	public void TheCursorFollowsTheMouseInLevelsAndIsTheSystemOneInMenusAndOverButtons()
	{
		using (var h = Map())
		{
			Assert.True(Cursor.visible);
			h.Run("load Shallows", "wait 1");
			Assert.False(Cursor.visible);
			Assert.True(Harness.Get<Renderer>("Cursor").enabled);
			h.Run("mouse 700 500");
			// The custom cursor is placed 5 units along the camera ray through the mouse point.
			var at = Camera.main.ScreenPointToRay(new Vector3(700, 500, 0)).GetPoint(5);
			Assert.True(Vector3.Distance(at, GamePlayer.Find("Cursor").transform.position) < 0.01f);
			// Over this point, a button, the system cursor shows and the custom one hides, until
			// the mouse moves away.
			h.Run("mouse 972 714");
			Assert.True(Cursor.visible);
			Assert.False(Harness.Get<Renderer>("Cursor").enabled);
			h.Run("mouse 500 300");
			Assert.False(Cursor.visible);
			// A touch turns on the cursor's ring child.
			h.Run("touch 200 600");
			Assert.True(Harness.Get<Renderer>("Cursor/Ring").enabled);
			h.Run("release", "tap PauseButton", "tap QuitButton", "wait 2");
			Assert.Equal(3, Application.loadedLevel);
			Assert.True(Cursor.visible);
		}
	}

	[Fact]
	public void TheSceneHelpersRunWithTheirScenes()
	{
		using (var h = Map(2))
		{
			h.Run("tap BookButton", "tap Tab1", "button PadCancel", "wait 0.5");
			Assert.Equal("page1", Harness.Get<GUITexture>("Page").texture.name);
			Assert.False(Harness.Get<TabButton>("Tab0").state);
			Assert.True(Harness.Get<CheckBoxButtonManual>("ManualCheckBox").state);
			Assert.NotEqual(Quaternion.identity, GamePlayer.Find("Menu Plane").transform.rotation);
			Assert.Contains("MenuStats: Color: Green | Level: 60", h.Run("load GeneLab", "wait 0.5", "texts"));
			h.Run("load Shallows", "wait 1");
			// The arena circle's scale follows the 70-unit return radius times a fixed factor.
			Assert.Equal(70 * 0.018769672f, GamePlayer.Find("Circle").transform.localScale.x, 4);
			// The background effect is kept 30 units beyond the camera in z.
			Assert.Equal(Camera.main.transform.position.z + 30, GamePlayer.Find("BgFX1").transform.position.z, 4);
			h.Run("load Tutorial", "wait 1");
			Assert.Null(GameObject.Find("RedMarker"));
			h.Run("load Cylinder", "wait 2", "load 0", "wait 1");
			// The lookbehind lets FileNotFoundException pass, but any other exception printed
			// during these scenes fails the check.
			Assert.DoesNotMatch("(?<!FileNotFound)Exception", h.Output);
		}
	}
}
