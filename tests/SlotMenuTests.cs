/*
 * Drives the slot menu. It checks creating, choosing and deleting a player, the language switch,
 * the help popup, the music and effects sliders, loading scene 0 a second time, and the main
 * menu's welcome text. Most tests first close the help popup the slot menu shows on start. WithAla
 * names slot 3 and lets the caller change it. It then restarts, so the values come back through
 * the save file before the test begins. Checks of what is kept are made after another Restart, so
 * they read the file and not memory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue: the slot menu (scene 2): create, choose and delete a player, language, help popup, sliders; Saver and welcome mends.
public class SlotMenuTests
{
	static string Text(string name) { return Harness.Get<GUIText>(name).text; }
	static bool Active(string name) { return GamePlayer.Find(name).activeInHierarchy; }

	// A player named Ala in slot 3, saved and the game started again.
	static Harness WithAla(System.Action<Saver.Slot> slot = null)
	{
		var h = new Harness();
		Saver.Instance.slots[3].name = "Ala";
		slot?.Invoke(Saver.Instance.slots[3]);
		h.Restart();
		h.Run("tap CloseHelp");
		return h;
	}

	[Fact]
	public void CreatingAPlayerNamesTheSlotAndGoesToTheMainMenuWhileCancelLeavesItEmpty()
	{
		using (var h = new Harness())
		{
			// Escape cancels the popup, so the typed name is thrown away and slot 2 stays empty.
			h.Run("tap CloseHelp", "tap SlotHex2", "wait 0.2", "type Alexander the Great", "key Escape");
			Assert.False(Active("NamePopup"));
			Assert.Equal("", Saver.Instance.slots[2].name);
			// Return accepts the name as typed, underscore included, and goes on to the main menu.
			h.Run("tap SlotHex3", "wait 0.2", "type Ala_B", "key Return", "wait 1");
			Assert.Equal("Ala_B", Saver.Instance.slots[3].name);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ASecondTapOnTheSelectedPlayerLoadsTheMainMenu()
	{
		using (var h = WithAla())
		{
			// The first tap only selects the slot, showing PLAY and the name.
			h.Run("tap SlotHex3", "wait 1");
			Assert.True(Active("Slots/SlotHex3/PLAY"));
			Assert.Equal("Ala", Text("NameText"));
			h.Run("tap SlotHex3", "wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Equal(3, Saver.Instance.GetCurrentSlotIndex());
		}
	}

	[Fact]
	public void ASavedPlayerChosenWithAQuickSecondTapBringsItsGrowthIntoTheLevel()
	{
		using (var h = WithAla(s => { s.level = 1; s.color = 2; s.gene = "g"; }))
		{
			// The saved level 1, colour 2 and gene "g" reach the level's Head. The chain has three
			// elements here, against two after a reset.
			h.Run("tap SlotHex3", "wait 1", "tap SlotHex3", "wait 2", "load Shallows", "wait 1");
			var head = Head.instance;
			Assert.Equal("g", head.geneString);
			Assert.Equal(new[] { 1, 2, 3 }, new[] { head.subLevel, head.color, Character.instance.chain.chainElements.Length });
		}
	}

	[Fact]
	public void ADeletedPlayerStaysGoneAfterARestart()
	{
		using (var h = WithAla())
		{
			// The slot is cleared only after the confirm button. The restart shows the deletion
			// was saved.
			h.Run("tap SlotHex3", "tap DeleteSlot", "tap DeletConfirmedButton");
			Assert.False(Active("DeleteConfirm"));
			h.Restart();
			Assert.Equal("", Saver.Instance.slots[3].name);
		}
	}

	[Fact]
	public void TheLanguageCheckboxShowsTheTextsInPolishAndIsSaved()
	{
		using (var h = new Harness())
		{
			Assert.Equal("Choose a player", Text("Title"));
			// The half-second wait lets the texts redraw in the new language.
			h.Run("tap CloseHelp", "tap SlotMenuLangButton", "wait 0.5");
			Assert.Equal("Wybierz gracza", Text("Title"));
			h.Restart();
			h.Run("wait 0.5");
			Assert.Equal("PL", Saver.GetLang());
			Assert.Equal("Wybierz gracza", Text("Title"));
		}
	}

	[Fact]
	public void TheHelpPopupStopsShowingOnceClosedWithItsSaveOption()
	{
		using (var h = new Harness())
		{
			h.Run("wait 0.5");
			Assert.True(Active("HelpWindow"));
			// DontShowAgain must be tapped before CloseHelp, because closing is what saves the
			// choice.
			h.Run("tap DontShowAgain", "tap CloseHelp");
			h.Restart();
			h.Run("wait 0.5");
			Assert.False(Active("HelpWindow"));
		}
	}

	[Fact]
	public void DraggingTheSlidersSetsAndSavesMusicAndFx()
	{
		using (var h = new Harness())
		{
			// Each slider shows only while its button is toggled on. The drags end at the spots
			// that give volume 0 and effects 0.5, and both values are checked after a restart.
			h.Run("tap CloseHelp", "tap MusicButton", "hold MusicSlider", "drag 952 120", "release", "tap MusicButton",
				"tap FXButton", "hold FXSlider", "drag 870 270", "release", "tap FXButton");
			h.Restart();
			Assert.Equal(0f, Saver.Instance.volume);
			Assert.Equal(0.5f, Saver.Instance.fx);
		}
	}

	[Fact]
	public void LoadingSceneZeroAgainKeepsTheSaverAndWhatItHolds()
	{
		using (var h = new Harness())
		{
			var saver = Saver.Instance;
			saver.slots[1].name = "Unsaved";
			// Loading scene 0 again keeps one Saver, the same object, along with its unsaved
			// change.
			h.Run("load 0", "wait 1");
			Assert.Same(saver, Saver.Instance);
			Assert.Single(Object.FindObjectsOfType(typeof(Saver)));
			Assert.Equal("Unsaved", Saver.Instance.slots[1].name);
		}
	}

	[Fact]
	public void TheMainMenuWelcomesANewPlayerOnceAndThenWelcomesBack()
	{
		using (var h = new Harness())
		{
			h.Run("tap CloseHelp", "tap SlotHex3", "wait 0.2", "type Ala", "key Return", "wait 2");
			Assert.Equal("Welcome to the Sparkle Void, Ala.", Text("WelcomeText"));
			Assert.False(Saver.Instance.GetFirstTime());
			// Leaving and choosing the slot again with two taps brings the welcome-back text,
			// because the first visit cleared firstTime.
			h.Run("tap BackToSlot", "wait 2", "tap CloseHelp", "tap SlotHex3", "tap SlotHex3", "wait 2");
			Assert.Equal("Welcome back, Ala.", Text("WelcomeText"));
		}
	}
}
