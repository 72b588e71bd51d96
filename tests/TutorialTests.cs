/*
 * Tests the tutorial scene by scripting a Harness with text commands and checking the game's
 * singletons, such as the tutorial phase, the GUI's pause and control mode, and the saved
 * settings. Each test first calls Play, which sets up the save slot and then loads the main menu
 * and the tutorial. The `using` block disposes the harness at the end.
 */
using UnityEngine;
using Xunit;

// Issue: the tutorial (scene 6) and the choice of controls (Tutorial, TutorialNew, the tutorial's buttons, the hints).
public class TutorialTests
{
	/// <summary>
	/// Sets the slot name, the competitive flag (on the slot and on CompetitiveAction) and the
	/// control mode before any scene loads. The accel argument is the saved control mode that the
	/// tests check later: 0 for finger, 1 for tilt, 2 for pad.
	/// </summary>
	static Harness Play(byte accel = 0, bool competitive = false)
	{
		var h = new Harness();
		Saver.Instance.currentSlot.name = "Ala";
		Saver.Instance.currentSlot.competitiveMode = CompetitiveAction.competitiveMode = competitive;
		Saver.Instance.accelerometer = accel;
		h.Run("load MainMenu", "wait 1", "load Tutorial", "wait 1");
		return h;
	}

	static int Phase { get { return Tutorial.instance.phase; } }

	// Swims at the creature until it is eaten.
	static void Eat(Harness h, string name)
	{
		// At most 60 tries of 0.3 s each, about 18 s. The loop stops as soon as the creature can
		// no longer be found. If it is never eaten, the loop simply ends and the following asserts
		// fail.
		for (int i = 0; i < 60 && GameObject.Find(name); i++) h.Run("hold " + name, "wait 0.3");
		h.Run("release", "wait 0.5");
	}

	[Fact]
	public void PlayedThroughItCompletesLevelZeroOnTheMap()
	{
		using (var h = Play())
		{
			Assert.True(GUIScript.instance.isPaused);
			h.Run("tap DontKnowButton");
			Assert.False(GamePlayer.Find("KnowPanel").activeInHierarchy);
			// Holding the touch for 5.5 s moves the tutorial from phase 0 to phase 1.
			h.Run("touch 600 384", "wait 5.5", "release");
			Assert.Equal(1, Phase);
			h.Run("tilt 0.5 0 0", "wait 5.5", "tilt 0 0 0", "wait 3.5");
			Assert.True(GamePlayer.Find("ControlPanel").activeInHierarchy);
			// Picking finger control and accepting moves straight to phase 3.
			h.Run("tap FingerButton", "tap AcceptButton");
			Assert.Equal(3, Phase);
			Eat(h, "sp0");
			h.Run("button SwimDown", "wait 1.5");
			// One dive at this point leaves the camera at z 0, checked to 3 decimal places. The
			// next up, down, down sequence reaches phase 7 with the camera at z 10.
			Assert.Equal(0f, Camera.main.transform.position.z, 3);
			h.Run("button SwimUp", "wait 1.5", "button SwimDown", "wait 1.5", "button SwimDown", "wait 1.5");
			Assert.Equal(7, Phase);
			Assert.Equal(10f, Camera.main.transform.position.z, 3);
			foreach (var s in new[] { "spA", "spB", "spC" }) Eat(h, s);
			Assert.Equal(8, Phase);
			Eat(h, "spB2");
			Assert.Null(GameObject.Find("spA2"));
			Assert.Contains("Tutorial", AchievementsForGC.instance.PrepareToSave());
			Assert.Equal("", Notification.instance.smallText.text);
			Assert.Contains("Text8: The tutorial is over", h.Run("wait 21", "texts"));
			// The output needs one log line for each phase from 0 to 10, which is 11 lines.
			for (int p = 0; p <= 10; p++) Assert.Contains("Tutorial phase " + p + "\n", h.Output);
			h.Run("tap QuitButton", "wait 1");
			Assert.Equal(3, Application.loadedLevel);
			Assert.True(Head.instance.completedLevel.IsLevelCompleted(0));
			Assert.Equal(Color.gray, GamePlayer.Find("Tutorial").GetComponent<Renderer>().material.GetColor("_TintColor"));
		}
	}

	[Fact]
	public void IKnowSkipsToTheChoiceAndTiltIsCalibratedAndSaved()
	{
		using (var h = Play())
		{
			h.Run("tap KnowButton", "wait 0.5");
			Assert.Equal(2, Phase);
			// The tilt is set before CalibrateButton, so the saved axis must equal that exact
			// vector.
			h.Run("tap FingerButton", "tap GyroscopicButton", "tilt 0.1 0.2 -0.9", "tap CalibrateButton", "tap AcceptButton");
			Assert.Equal(1, GUIScript.instance.accel);
			Assert.Equal(new Vector3(0.1f, 0.2f, -0.9f), Saver.Instance.accelAxis);
			Assert.Equal(3, Phase);
			Assert.False(GUIScript.instance.isPaused);
			// Restarting checks that the tilt choice (1) was saved, not just held in memory.
			h.Restart();
			Assert.Equal(1, Saver.Instance.accelerometer);
		}
	}

	[Fact]
	public void FingerChoiceIsSaved()
	{
		using (var h = Play(accel: 1))
		{
			h.Run("tap KnowButton", "tap FingerButton");
			Assert.Equal(0, Saver.Instance.accelerometer);
			Assert.Equal(0, GUIScript.instance.accel);
		}
	}

	[Fact]
	public void PadCancelIsIDontKnowAndPadAcceptKeepsPadMode()
	{
		using (var h = Play(accel: 2))
		{
			h.Run("button PadCancel");
			Assert.False(GUIScript.instance.isPaused);
			// On a pad, holding Fire1 takes the place of the touch from the first test.
			h.Run("button Fire1 down", "wait 5.5", "button Fire1 up", "tilt 0.5 0 0", "wait 5.5", "tilt 0 0 0", "wait 3.5");
			Assert.True(GUIScript.instance.isPaused);
			// While the choice panel is open, the mode reads 1. PadAccept then puts it back to 2
			// and saves it.
			Assert.Equal(1, GUIScript.instance.accel);
			h.Run("button PadAccept");
			Assert.Equal(3, Phase);
			Assert.Equal(2, GUIScript.instance.accel);
			Assert.Equal(2, Saver.Instance.accelerometer);
		}
	}

	[Fact]
	public void HintsShowAndHideInfoBoxAndNoticesOnlyOutsideTheTutorial()
	{
		using (var h = Play())
		{
			var hint = Harness.Get<GUIText>("InGameHint");
			// Both are raised during the tutorial, and the assertions below show that neither
			// appears.
			Notification.instance.NewNotification("Hi", 2);
			InfoBox.instance.SetInfo("Info", null);
			h.Run("tap KnowButton", "tap AcceptButton", "wait 0.5");
			Assert.Equal(0f, hint.material.color.a);
			Assert.Equal(0f, InfoBox.instance.GetComponent<GUITexture>().color.a);
			Assert.Equal("", Notification.instance.smallText.text);
			h.Run("wait 1");
			Assert.Equal(1f, hint.material.color.a);
			Assert.Equal("Spread two fingers to dive, pinch them to rise\nTap quickly to use your ability", hint.text);
			// With the tutorial flag off, the InfoBox shows. Its alpha is summed over ten 3-frame
			// samples because it fades, so a single visible sample is enough to pass.
			LevelInformation.instance.tutorial = false;
			InfoBox.instance.SetInfo("Info", null);
			float a = 0;
			for (int i = 0; i < 10; i++) { h.Run("frames 3"); a += InfoBox.instance.GetComponent<GUITexture>().color.a; }
			Assert.True(a > 0);
			Assert.Equal("Info", InfoBox.instance.GetComponent<GUIText>().text);
			h.Run("wait 5");
			Assert.False(hint.gameObject.activeInHierarchy);
			Assert.False(GamePlayer.Find("InGameHintBG").activeInHierarchy);
			h.Run("wait 6");
			Assert.Equal(0f, InfoBox.instance.GetComponent<GUITexture>().color.a);
		}
	}

	[Fact]
	public void NoHintInCompetitiveMode()
	{
		using (var h = Play(competitive: true))
		{
			// In competitive mode the hint objects do not exist at all.
			Assert.Null(GameObject.Find("InGameHint"));
			Assert.Null(GameObject.Find("InGameHintBG"));
		}
	}
}
