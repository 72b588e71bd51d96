/*
 * Drives a level through the harness's text commands and checks the character's swimming,
 * steering, diving and rising, the return at the arena's edge, the pause menu, and the quit and
 * reset paths. Play builds a fresh harness and names the current slot with competitive mode off.
 * It then loads the main menu and the level in turn, so the level is entered as a player would
 * enter it. Assertions read the live singletons right after each Run, so every command list ends
 * with enough waiting for the frame-driven motion to settle.
 */
using UnityEngine;
using Xunit;

// Issue: the levels (scenes 6 to 21): swim, steer, dive and rise, the arena's edge, pause and leave.
public class LevelTests
{
	// A named slot with no rival, through the main menu into a level.
	static Harness Play(string level = "Shallows", int slotLevel = -1)
	{
		var h = new Harness();
		var slot = Saver.Instance.currentSlot;
		slot.name = "Ala";
		slot.level = slotLevel;
		// The slot's flag and the static CompetitiveAction flag are cleared together, because each
		// is set on its own.
		slot.competitiveMode = CompetitiveAction.competitiveMode = false;
		// Each wait lets the scene that was just loaded run its start-up before the next command.
		h.Run("load MainMenu", "wait 1", "load " + level, "wait 1");
		return h;
	}

	static Vector3 Pos { get { return Character.instance.transform.position; } }

	[Fact]
	public void HeldTouchSwimsTowardItAndReleaseBrakes()
	{
		using (var h = Play())
		{
			float x = Pos.x;
			// The touch at x 1000 is to the right of the screen centre (512, 384), so the
			// character swims toward +x.
			h.Run("touch 1000 384", "wait 1.5");
			Assert.True(Character.instance.move);
			Assert.True(Pos.x > x + 2, "swims right: " + Pos);
			Assert.True(Character.instance.speed > 3);
			Assert.Equal(Pos.x, Camera.main.transform.position.x, 3);
			h.Run("release", "wait 2");
			Assert.False(Character.instance.move);
			Assert.Equal(0f, Character.instance.speed);
			h.Run("button Movement down", "mouse 100 700", "wait 1.5", "button Movement up");
			// The heading runs from the screen centre to the mouse: 700 − 384 = 316 up and 100 −
			// 512 = −412 left, so the angle is Atan2(316, −412), checked to one decimal.
			Assert.Equal(Mathf.Atan2(316, -412), Character.instance.angle, 1);
		}
	}

	[Fact]
	public void SwimDownAndUpChangeLayerDownToLevelsDeep()
	{
		using (var h = Play())
		{
			Assert.Equal(4, LevelInformation.instance.levelsDeep);
			Character.instance.transform.position = new Vector3(-40, -40, 0); // away from the creatures
			// Two fingers spread from 200 to 400 and then 600 pixels apart, and the release swims
			// one layer down. Layers are 10 apart in z, while the camera stays at z 0.
			h.Run("touch 400 384 600 384", "drag 300 384 700 384", "drag 200 384 800 384", "release", "wait 1.5");
			Assert.Equal(10f, Pos.z, 3);
			Assert.Equal(0f, Camera.main.transform.position.z, 3);
			// With levelsDeep 4 the layers are z 0, 10, 20 and 30. The dives from 10 reach 20 and
			// then 30, and the third is refused, so z ends at 30.
			for (int i = 0; i < 3; i++) h.Run("button SwimDown", "wait 1.5");
			Assert.Equal(30f, Pos.z, 3);
			h.Run("button SwimUp", "wait 1.5");
			Assert.Equal(20f, Pos.z, 3);
		}
	}

	[Fact]
	public void RingAroundTheCharacterStopsADive()
	{
		using (var h = Play())
		{
			var ring = new GameObject("Ring");
			ring.transform.position = Pos;
			// The ring stands on the character's own spot on layer 0, so the dive never leaves z
			// 0.
			ring.AddComponent<BigBelly>().asses = new BigBellyAss[0];
			h.Run("wait 1.5", "button SwimDown", "wait 1.5");
			Assert.Equal(0f, Pos.z);
		}
	}

	// A ring wall on the layer below turns the dive back before halfway: the character rises to the layer it left.
	[Fact]
	public void RingWallBelowTurnsADiveBackToTheLayerItLeft()
	{
		using (var h = Play())
		{
			Character.instance.transform.position = new Vector3(-40, -40, 0);
			var ring = new GameObject("Ring");
			// Placed 10 deeper, the ring sits on the layer the dive would reach.
			ring.transform.position = Pos + new Vector3(0, 0, 10);
			ring.AddComponent<BigBelly>().asses = new BigBellyAss[0];
			h.Run("wait 1.5", "button SwimDown", "wait 1.5");
			Assert.Equal(0f, Pos.z);
			// Moved far from the ring, the same dive goes through to z 10.
			Character.instance.transform.position = new Vector3(40, 40, 0);
			h.Run("button SwimDown", "wait 1.5");
			Assert.Equal(10f, Pos.z, 3);
		}
	}

	[Fact]
	public void LeavingTheRadiusTurnsBackToTheCentre()
	{
		using (var h = Play())
		{
			Assert.Equal(70f, Character.instance.goBackToCenterDistance);
			h.Run("touch 1000 384");
			float far = 0;
			for (int i = 0; i < 25; i++)
			{
				h.Run("wait 1");
				far = Mathf.Max(far, Pos.magnitude);
			}
			// The touch is held for 25 one-second steps. The farthest distance must pass the
			// 70-unit radius but stay under 80, which shows the character turned back soon after
			// crossing it.
			Assert.True(far > 70 && far < 80, "farthest " + far);
		}
	}

	[Fact]
	public void PauseContinueAndPauseAgain()
	{
		using (var h = Play())
		{
			h.Run("key Escape", "wait 1");
			Assert.True(GUIScript.instance.isPaused);
			Assert.Equal(0f, Time.timeScale);
			var n = LevelSpecieCounter.instance;
			// The texts command prints every GUI text, so the paused counter is matched against
			// LevelSpecieCounter's own values.
			Assert.Contains("RedCount: " + n.red + "/" + n.all_red, h.Run("texts"));
			h.Run("tap ContinueButton", "wait 1");
			Assert.False(GamePlayer.Find("PauseMenu").activeSelf);
			Assert.Equal(1f, Time.timeScale);
			h.Run("key Escape");
			Assert.True(GUIScript.instance.isPaused);
		}
	}

	[Fact]
	public void QuitSavesAndFadesToTheMainMenu()
	{
		using (var h = Play())
		{
			Head.instance.redScore = 3;
			h.Run("key Escape", "tap QuitButton");
			// Quitting copies Head's redScore into the slot at once, before the fade to the menu
			// has run.
			Assert.Equal(3, Saver.Instance.currentSlot.red);
			h.Run("wait 1");
			Assert.Contains("scene 3 MainMenu", h.Run("scene"));
		}
	}

	[Fact]
	public void ResetClearsTheSlotForGood()
	{
		using (var h = Play(slotLevel: 4))
		{
			Assert.Equal(4, Head.instance.subLevel);
			h.Run("key Escape", "tap ResetButton", "wait 1");
			Assert.Contains("scene 3 MainMenu", h.Run("scene"));
			// After a reset the character's chain is back to two elements.
			Assert.Equal(2, Character.instance.chain.chainElements.Length);
			h.Restart();
			// Only after a restart, when the save is read again, is the reset confirmed: the level
			// is −1 and the name is kept.
			Assert.Equal(-1, Saver.Instance.slots[0].level);
			Assert.Equal("Ala", Saver.Instance.slots[0].name);
		}
	}
}
