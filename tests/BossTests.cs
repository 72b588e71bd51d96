/*
 * Drives the two boss scenes through a Harness: Play sets up the current save slot with
 * competitive mode off and loads the level by way of the main menu. The tests then run scripted
 * commands (taps, touches, holds, waits and single frames) and check the character, the boss
 * parts, the menus and the saved progress. Until steps one frame at a time and can track the
 * highest value of a watched number, and HighestY and Eat are built on it. Each test disposes its
 * harness through using.
 */
using System;
using UnityEngine;
using Xunit;

// Issue: the boss levels, the cylinder level of the giant boss (scene 16) and the squidworm's (scene 17).
public class BossTests
{
	/// <summary>
	/// The slot's flag and the static CompetitiveAction.competitiveMode are both cleared. MainMenu
	/// is loaded and given a second before the level, and the caller owns the returned harness and
	/// must dispose it.
	/// </summary>
	static Harness Play(string level)
	{
		var h = new Harness();
		var slot = Saver.Instance.currentSlot;
		slot.name = "Ala";
		slot.level = 0;
		slot.competitiveMode = CompetitiveAction.competitiveMode = false;
		h.Run("load MainMenu", "wait 1", "load " + level, "wait 1");
		return h;
	}

	static Vector3 Pos { get { return Character.instance.transform.position; } }

	// Plays frames until done, at most for the given seconds; returns the highest value seen.
	static float Until(Harness h, Func<bool> done, float seconds, Func<float> watch = null)
	{
		float max = float.MinValue;
		for (int i = 0; i < seconds * 30 && !done(); i++)
		{
			h.Run("frames 1");
			if (watch != null) max = Mathf.Max(max, watch());
		}
		return max;
	}

	static float HighestY(Harness h)
	{
		h.Run("touch 560 760");
		// done never holds, so this always plays the full 150 frames with the touch held and keeps
		// the character's highest y.
		float y = Until(h, () => false, 5, () => Pos.y);
		h.Run("release");
		return y;
	}

	// Eats a part: holds a touch on it until it is gone.
	static void Eat(Harness h, string name)
	{
		var go = GamePlayer.Find(name);
		// The hold command is sent again before every frame; !go turns true once the part is
		// destroyed, because a destroyed Object converts to false.
		Until(h, () => { h.Run("hold " + name); return !go; }, 10);
		Assert.False(go, name + " eaten");
	}

	[Fact]
	public void CylinderTapDivesToARingItsWallStopsAndTheCorridorHolds()
	{
		using (var h = Play("Cylinder"))
		{
			Assert.InRange(HighestY(h), 18, 23);
			h.Run("wait 1", "tap HeadRing", "wait 0.3");
			Assert.True(Character.instance.getGoDeep > 0);
			Assert.Equal(2.25f, Character.instance.getGoDeepDeepness, 3);
			var ring = GamePlayer.Find("HeadRing").transform;
			// Until keeps a maximum, so the distance is negated going in and the result negated
			// back to give the nearest approach to the ring during the dive: distances 9, 5 and
			// 4.2 give a maximum of -4.2, and 4.2 here.
			float nearest = -Until(h, () => Character.instance.getGoDeep == 0, 4, () => -Vector3.Distance(Pos, ring.position));
			Assert.InRange(nearest, 3.8f, 6);
			Until(h, () => Pos.z == 0, 3);
			Assert.Equal(0f, Pos.z);
			// More red score must lift the highest point of the same held touch from the 18 to 23
			// band into 30 to 50.
			Head.instance.redScore += 40;
			Assert.InRange(HighestY(h), 30, 50);
			// Quitting through the pause menu and reloading the level brings the climb back to the
			// first band, so the extra score does not carry over.
			h.Run("key Escape", "tap QuitButton", "wait 1", "load Cylinder", "wait 1");
			Assert.InRange(HighestY(h), 18, 23);
		}
	}

	[Fact]
	public void EatingTheEyesOpensTheHeadAndItsBrainsDefeatTheBoss()
	{
		using (var h = Play("Cylinder"))
		{
			foreach (var side in new[] { "L", "R" })
			{
				var ring = GamePlayer.Find("EyeRing" + side).GetComponent<BigBelly>();
				// Each eye ring is waited on until its BigBelly turns on and then off again, at
				// most 6 seconds for each, before it is tapped.
				Until(h, () => ring.enabled, 6);
				Until(h, () => !ring.enabled, 6);
				var eye = GamePlayer.Find("EyeBall" + side);
				h.Run("tap EyeRing" + side, "wait 2.5");
				Assert.False(eye);
			}
			// Once both eyes are gone, the head ring must hold exactly one entry in asses.
			Assert.Single(GamePlayer.Find("HeadRing").GetComponent<BigBelly>().asses);
			h.Run("touch 560 760", "wait 4", "release", "wait 0.5", "tap HeadRing", "wait 2.5");
			var shake = Camera.main.GetComponent<CameraShake>();
			Assert.Null(Character.instance.cylinder);
			Assert.Equal(20f, Pos.z, 3);
			Eat(h, "Brain2");
			Assert.True(shake.shake && shake.shakeAmplitude > 0.15f, "second shake 0.2: " + shake.shakeAmplitude);
			Assert.True(GamePlayer.Find("BigFlash").GetComponent<GUITexture>().enabled);
			Assert.Contains("GiantOctury", AchievementsForGC.instance.PrepareToSave());
			Assert.False(GamePlayer.Find("BossDefeatedMenu").activeSelf);
			// The menu is still hidden right after the last brain goes; the defeat text must show
			// after a further 2.6 seconds.
			Assert.Contains("BossDefeatedText: The boss is defeated!", h.Run("wait 2.6", "texts"));
			Assert.False(Boss.instance);
			Assert.True(GUIScript.instance.isPaused);
			Assert.True(Head.instance.completedLevel.IsLevelCompleted(10));
		}
	}

	[Fact]
	public void EatingTheSquidwormsHeadDefeatsIt()
	{
		using (var h = Play("Lair"))
		{
			for (int i = 0; i < 3; i++) Eat(h, "SquidwormSegment" + i);
			Eat(h, "SquidwormHead");
			Assert.Contains("Squidworm", AchievementsForGC.instance.PrepareToSave());
			// The text must not show 1.5 seconds after the release but must show 0.6 seconds
			// later, which pins its delay between those two times.
			Assert.DoesNotContain("BossDefeatedText", h.Run("release", "wait 1.5", "texts"));
			Assert.Contains("BossDefeatedText", h.Run("wait 0.6", "texts"));
			Assert.Contains("scene 3 MainMenu", h.Run("tap BossQuitButton", "wait 1", "scene"));
			Assert.True(Head.instance.completedLevel.IsLevelCompleted(11));
		}
	}

	// The head goes with the scene when the level is left (here by Reset, through the pause menu): that is no win.
	[Fact]
	public void LeavingTheSquidwormLevelIsNoWin()
	{
		using (var h = Play("Lair"))
		{
			h.Run("key Escape", "hold ResetButton", "release");
			// Reset leads to scene 0, and neither the Squidworm achievement nor the completion of
			// level 11 is recorded.
			Assert.Contains("scene 0 LOADER", h.Run("scene"));
			Assert.DoesNotContain("Squidworm", AchievementsForGC.instance.PrepareToSave());
			Assert.False(Head.instance.completedLevel.IsLevelCompleted(11));
		}
	}
}
