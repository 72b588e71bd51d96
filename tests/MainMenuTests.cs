/*
 * Checks the main menu: the level map's colours, locking and selection, Escape back to the slot
 * menu, the gene lab, the help pages, and the achievement, leaderboard, link and book buttons.
 * Menu starts a harness and lets the caller edit slot 0. It then loads scene 2 and scene 3 in
 * turn, so the menu is reached as it is from the slot menu and reads the edited slot. Static
 * sign-in state that one test changes is put back in a finally block.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue: the main menu's level map, back to the slots, gene lab, help, Game Center and link buttons.
public class MainMenuTests
{
	// Slot 0 as saved, then the main menu as reached from the slot menu (the character comes along).
	static Harness Menu(Action<Saver.Slot> slot = null)
	{
		var h = new Harness();
		slot?.Invoke(Saver.Instance.slots[0]);
		h.Run("load 2", "load 3", "wait 0.5");
		return h;
	}

	static Color Tint(string name) { return GamePlayer.Find(name).GetComponent<Renderer>().material.GetColor("_TintColor"); }

	[Fact]
	public void MapShowsSavedLevelsAndPlaysTheSelectedOne()
	{
		// The levels field holds sixteen "+"-ended flags, the first three True. The map then shows
		// Tutorial and Reef as passed, Kelp as playable and Drift as locked.
		using (var h = Menu(s => s.levels = "True+True+True+" + string.Concat(Enumerable.Repeat("False+", 13))))
		{
			var colors = Harness.Get<ColorPickerForGlow>("Levels");
			Assert.Equal(new[] { colors.passedLevelColor, colors.passedLevelColor, colors.normalLevelColor, colors.unavailableLevelColor },
				new[] { Tint("Tutorial"), Tint("Reef"), Tint("Kelp"), Tint("Drift") });
			Assert.False(Harness.Get<MeshRenderer>("Drift-sel").enabled);
			// Tapping a locked level plays the "unavailable" clip and shows the lock hint instead
			// of selecting it.
			h.Run("tap Drift", "wait 1.5");
			Assert.Equal("unavailable", Harness.Get<AudioSource>("Levels").clip.name);
			Assert.Contains("HintText: Level is locked", h.Run("texts"));
			h.Run("tap Kelp", "wait 0.5");
			Assert.Equal("KELP", Harness.Get<TextMesh>("line1").text);
			Assert.True(GamePlayer.Find("glow").activeInHierarchy);
			// The first tap on Kelp selected it, showing its name and the glow. A second tap on
			// the selected level loads it.
			h.Run("tap Kelp", "wait 1");
			Assert.Equal("Kelp", Application.loadedLevelName);
		}
	}

	[Fact]
	public void EscapeUnsetsTheSlotAndFadesToTheSlotMenu()
	{
		using (var h = Menu())
		{
			// Escape drops the chosen slot, so the index reads 0 even though slot 3 was set.
			Saver.Instance.SetSlotName(3);
			h.Run("key Escape", "wait 1");
			Assert.Equal(0, Saver.Instance.GetCurrentSlotIndex());
			Assert.Equal("SlotsMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void GeneLabShowsTheSlotAndColoursBigBallsByMajority()
	{
		using (var h = Menu(s => { s.gene = "rrgggbbrbb"; s.level = 25; s.red = 4; s.globalRed = 3; }))
		{
			h.Run("tap GeneLabButton", "wait 1");
			string texts = h.Run("texts");
			// The shown red score is the slot's red plus globalRed: 4 + 3 = 7.
			Assert.Contains("redScore: = 7", texts);
			Assert.Contains("stage: Stage: 2", texts);
			Assert.Contains("speed: Speed = 42%", texts);
			Color Ball(string name) { return Harness.Get<MeshRenderer>(name).material.color; }
			Assert.Equal(new[] { Color.red, Color.green, Color.green, Color.blue }, new[] { Ball("gene0"), Ball("gene2"), Ball("big1"), Ball("big2") });
			h.Run("tap BackToMM", "wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void HelpTurnsWrappingPagesInThePlayersLanguageAndControlMode()
	{
		using (var h = Menu())
		{
			Saver.SetLang("PL");
			Saver.Instance.accelerometer = 2;
			h.Run("tap HelpButton", "wait 0.2");
			// Polish with control mode 2 shows only the gamepad controls and the Polish help page.
			Assert.Equal(new[] { "controls_gamePad", "help_PL" },
				new[] { "controls_gamePad", "controls_touch", "help_PL", "help_EN" }.Where(n => GamePlayer.Find(n).activeInHierarchy));
			h.Run("tap next");
			Assert.Equal(1, Harness.Get<gameHelp>("gameHelp").currPage);
			// From page 1, one back reaches page 0 and the next wraps to the last page, index 3.
			h.Run("tap back", "tap back");
			Assert.Equal(3, Harness.Get<gameHelp>("gameHelp").currPage);
			h.Run("tap exit");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void GameCenterButtonsWaitForSignInAndLinksOpen()
	{
		using (var h = Menu())
		{
			try
			{
				// lastShown is static, so it is cleared first, or a value left from earlier could
				// pass or fail the Null check.
				GameCenterBinding.lastShown = null;
				h.Run("tap AchivmentButton");
				// Before sign-in the button stays inactive and shows nothing.
				Assert.False(Harness.Get<AchivmentButton>("AchivmentButton").isActive);
				Assert.Null(GameCenterBinding.lastShown);
				GameCenterBinding.SetSignedIn(true);
				h.Run("tap AchivmentButton");
				Assert.Equal("achievements", GameCenterBinding.lastShown);
				h.Run("tap Leaderboard");
				Assert.Equal("leaderboard AllTime", GameCenterBinding.lastShown);
			}
			finally { GameCenterBinding.SetSignedIn(false); }
			Assert.Contains("OpenURL: http://www.google.pl", h.Run("tap OpenUrlButton"));
			h.Run("tap BookButton");
			Assert.True(GamePlayer.Find("Book").activeInHierarchy);
		}
	}
}
