/*
 * Checks competitive mode, where a rival character races the player for the level's creatures, by
 * running commands through a Harness. New turns the static mode flag on before the harness is
 * built, and Enter goes from the main menu into Shallows. The tests then read the rival's static
 * instances and score counter and the save slots, including after a Restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue: competitive mode, the rival that races the player for the species (ask popup, rival, result menu).
public class CompetitiveTests
{
	// Slot 0 with the mode on as the game starts; Enter goes through the main menu into Shallows.
	static Harness New() { CompetitiveAction.competitiveMode = true; return new Harness(); }
	static void Enter(Harness h) { h.Run("load MainMenu", "wait 1", "load Shallows", "wait 1"); }
	static bool Shown(string name) { return GamePlayer.Find(name).activeInHierarchy; }

	[Fact]
	public void AskPopupAfterTheHelpNoTurnsTheModeOffAndTheCheckboxesAreSaved()
	{
		using (var h = New())
		{
			// After two seconds the ask popup is still hidden; it shows only once the help popup
			// is closed, which is checked through its text.
			h.Run("wait 2");
			Assert.False(Shown("CompetitiveAskPopup"));
			h.Run("tap DontShowAgain", "tap CloseHelp");
			Assert.Contains("AskText: Race a rival for the creatures?", h.Run("texts"));
			h.Run("tap DontAskAgain", "tap No");
			var slot = Saver.Instance.currentSlot;
			// No clears the mode in the slot and in the static flag, and DontAskAgain clears
			// competitiveAskPopup.
			Assert.False(slot.competitiveMode || slot.competitiveAskPopup || CompetitiveAction.competitiveMode);
			Assert.False(Shown("CompetitiveAskPopup"));
			Enter(h);
			Assert.False(CompetitiveAICharacter.instance);
			// Tapping CompetitiveAction and reloading Shallows brings the rival back, so the mode
			// is on again.
			h.Run("tap CompetitiveAction", "load Shallows", "wait 1");
			Assert.True(CompetitiveAICharacter.instance);
			// After Restart, slot 0 as saved must hold the mode on and both popups off, so every
			// choice made above survives a fresh start.
			h.Restart();
			h.Run("wait 1");
			var saved = Saver.Instance.slots[0];
			Assert.True(saved.competitiveMode);
			Assert.False(saved.competitiveAskPopup || saved.helpPopup);
			Assert.False(Shown("CompetitiveAskPopup"));
		}
	}

	[Fact]
	public void RivalSwimsToTheSpeciesEatsGrowsAndDives()
	{
		using (var h = New())
		{
			// The slot's red score is set before Enter, and the rival's head must start with the
			// same 15.
			Saver.Instance.currentSlot.red = 15;
			Enter(h);
			var ai = CompetitiveAIHead.instance;
			Assert.Equal(15, ai.redScore);
			float deepest = 0;
			// One-second steps for at most 90 seconds, stopping as soon as the rival has gone
			// deeper than z 9.9.
			for (int i = 0; i < 90 && deepest < 9.9f; i++)
			{
				h.Run("wait 1");
				deepest = Mathf.Max(deepest, ai.transform.position.z);
			}
			Assert.True(deepest > 9.9f, "dived to " + deepest);
			// The chain length follows the sub-level with integer division: sub-level 0 or 1 gives
			// 3 elements, and 2 or 3 gives 4.
			Assert.True(ai.subLevel >= 0 && ai.character.chain.chainElements.Length == 3 + ai.subLevel / 2);
			Assert.True(CompetitiveScoreCounter.aiScore >= 6 && ai.redScore + ai.greenScore + ai.blueScore > 0);
		}
	}

	// A ring wall on the layer below turns the rival's dive back, from the top layer too, to the layer it left.
	[Fact]
	public void RingWallBelowTurnsTheRivalsDiveBack()
	{
		using (var h = New())
		{
			Enter(h);
			var ai = CompetitiveAICharacter.instance;
			var ring = new GameObject("Ring").AddComponent<BigBelly>();
			ring.asses = new BigBellyAss[0];
			ring.bigBellyRadiusSmall = 7;
			ring.bigBellyRadiusBig = 9;
			ring.transform.position = ai.transform.position + new Vector3(0, 0, 10);
			h.Run("wait 1.5");
			// The ring is placed 10 units deeper a second time because the rival moved during the
			// 1.5-second wait; then the dive is forced, and a rival back at z 0 shows that the
			// wall turned it back.
			ring.transform.position = ai.transform.position + new Vector3(0, 0, 10);
			ai.goDeeper();
			h.Run("wait 1.5");
			Assert.Equal(0f, ai.transform.position.z);
		}
	}

	[Fact]
	public void RivalIsBittenByAHostileOneAboveItsLevel()
	{
		using (var h = New())
		{
			Enter(h);
			var hostile = GamePlayer.Find("Hostile");
			int ai = CompetitiveScoreCounter.aiScore;
			hostile.transform.position = CompetitiveAIHead.instance.transform.position;
			h.Run("wait 0.5");
			Assert.True(hostile);
			// The hostile survives and the rival's score does not change.
			Assert.Equal(ai, CompetitiveScoreCounter.aiScore);
		}
	}

	[Fact]
	public void RaceEndsWithTheResultMenuAndContinueResumesWithoutTheRival()
	{
		using (var h = New())
		{
			Enter(h);
			// Creatures here are the Specie objects with a tag other than Untagged. All but the
			// first two are killed, and then one is put on the player and one on the rival, so
			// each side eats one: the result reads 1 for the player and the rival's earlier score
			// plus one.
			var left = Object.FindObjectsOfType(typeof(Specie)).Cast<Specie>().Where(s => s.tag != "Untagged").ToArray();
			foreach (var s in left.Skip(2)) s.Kill(false);
			int ai = CompetitiveScoreCounter.aiScore;
			left[0].transform.position = Head.instance.transform.position;
			left[1].transform.position = CompetitiveAIHead.instance.transform.position;
			h.Run("wait 1");
			Assert.True(CompetitiveScoreCounter.done && GUIScript.instance.isPaused);
			Assert.Contains("CompetitiveResultText: 1 : " + (ai + 1), h.Run("texts"));
			h.Run("tap ClearedContinueButton", "wait 1");
			Assert.False(Shown("CompetitiveResultMenu") || GUIScript.instance.isPaused);
			Assert.True(CompetitiveScoreCounter.continueComp);
			// After Continue the rival stays exactly where it was for a further second.
			Vector3 at = CompetitiveAICharacter.instance.transform.position;
			h.Run("wait 1");
			Assert.Equal(at, CompetitiveAICharacter.instance.transform.position);
		}
	}
}
