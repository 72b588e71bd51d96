/*
 * Tests eating and growth by driving a Harness: Play seeds Random with 6, writes the level, colour
 * and genes into the current slot with competitive mode off, and loads a scene through the main
 * menu. Touch moves a creature onto the head, Until steps frames while a condition is false, and
 * Alive looks an object up by name. The tests then check scores, sub-level, colour, gene string,
 * chain length, menus, saved slots and achievements.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue: eat and grow, abilities, hostile, herd and big creatures, the vortex, level cleared, achievements.
public class EatTests
{
	// Slot 0 at a level, colour and genes, no rival, into a level through the main menu.
	static Harness Play(int level = -1, int color = 0, string gene = "", string scene = "Shallows")
	{
		var h = new Harness();
		// A fixed seed makes each run repeat the same random choices.
		Random.InitState(6);
		var slot = Saver.Instance.currentSlot;
		slot.name = "Ala";
		slot.level = level;
		slot.color = color;
		slot.gene = gene;
		slot.competitiveMode = CompetitiveAction.competitiveMode = false;
		h.Run("load MainMenu", "wait 1", "load " + scene, "wait 1");
		return h;
	}

	static Head Me { get { return Head.instance; } }
	static Vector3 Pos { get { return Character.instance.transform.position; } }
	static bool Alive(string name) { return Engine.Objects.Any(o => o.name == name); }
	/// <summary>
	/// At most 300 frames; after that the test goes on, and its assertions report the failure.
	/// </summary>
	static void Until(Harness h, System.Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) h.Run("frames 1"); }

	// Brings a creature onto the head, as if the player swam into it, and lets the eat cooldown pass.
	static void Touch(Harness h, object o)
	{
		// A name is looked up with GamePlayer.Find, and a GameObject is used as it is.
		var t = (o as GameObject ?? GamePlayer.Find((string)o)).transform;
		// One frame 9 units to the side takes the creature away from the head, so the overlap that
		// follows starts afresh; the one-second wait then lets the eat cooldown pass.
		t.position = Me.transform.position + Vector3.right * 9;
		h.Run("frames 1");
		t.position = Me.transform.position;
		h.Run("wait 1");
	}

	[Fact]
	public void SwimmingThroughTheRowEatsLevelsUpAndGrows()
	{
		using (var h = Play())
		{
			h.Run("touch 512 600");
			Until(h, () => !Alive("Red1"));
			// Red1 gives 10 red while the sub-level stays at -1.
			Assert.Equal(new[] { 10, 0, 0, -1 }, new[] { Me.redScore, Me.greenScore, Me.blueScore, Me.subLevel });
			Until(h, () => !Alive("Red2"));
			// Red2 spends the red and raises the sub-level to 0, the colour becomes 1, and the
			// gene string stays empty.
			Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { Me.redScore, Me.subLevel, Me.color, Me.geneString.Length });
			Until(h, () => !Alive("Green2"));
			// Green2 lifts the sub-level to 1 and the colour to 2, with a chain of 3 elements and
			// the gene g.
			Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { Me.greenScore, Me.subLevel, Me.color, Character.instance.chain.chainElements.Length });
			Assert.Equal("g", Me.geneString);
		}
	}

	[Fact]
	public void TooHighALevelBitesAndPushesUpALayer()
	{
		using (var h = Play())
		{
			h.Run("button SwimDown", "wait 1.5", "touch 512 600", "wait 2");
			Assert.True(Alive("Biter"));
			Assert.True(Pos.z < 10);
			Assert.Equal(0, Me.blueScore);
		}
	}

	[Fact]
	public void EatFirstBlocksUntilItsEntriesAreGone()
	{
		using (var h = Play(7))
		{
			// Red1 can be eaten only after Red2, and the null entry in eatFirst must not block it.
			Harness.Get<Specie>("Red1").eatFirst = new Specie[] { null, Harness.Get<Specie>("Red2") };
			Touch(h, "Red1");
			Assert.True(Alive("Red1"));
			Touch(h, "Red2");
			Touch(h, "Red1");
			Assert.False(Alive("Red1"));
			Assert.Equal(18, Me.redScore);
		}
	}

	[Fact]
	public void HostileTakesClampedPointsAndPushesUp()
	{
		using (var h = Play(4))
		{
			Me.redScore = 12;
			Me.blueScore = 6;
			h.Run("button SwimDown");
			Until(h, () => Me.redScore != 12);
			// Starting from red 12 and blue 6, the hostile's bite leaves 7, 0 and 3.
			Assert.Equal(new[] { 7, 0, 3 }, new[] { Me.redScore, Me.greenScore, Me.blueScore });
			h.Run("wait 1");
			Assert.True(Pos.z < 10);
		}
	}

	[Fact]
	public void HerdMembersLeaveAndTheBigOneDiesWithItsLastElement()
	{
		using (var h = Play())
		{
			var herd = Harness.Get<HerdBehaviour>("Herd");
			// Two of the herd start with a neighbour; eating Herd1 leaves two animals, and Herd2's
			// neighbour becomes Herd0.
			Assert.Equal(2, herd.animals.Count(m => m.neighbour));
			Touch(h, "Herd1");
			Assert.Equal(2, herd.animals.Count);
			Assert.Equal("Herd0", Harness.Get<HerdMember>("Herd2").neighbour.name);

			// The core survives while its parts remain and dies after both; the blue score adds up
			// to 3 + 4 + 5 = 12, and three active BlueRemains objects are left.
			Touch(h, "BigCore");
			Assert.True(Alive("BigCore"));
			Touch(h, "BigPart0");
			Assert.True(Harness.Get<ParticleEmitter>("Smoke").emit);
			Touch(h, "BigPart1");
			Assert.True(Alive("blinker(Clone)"));
			Touch(h, "BigCore");
			Assert.False(Alive("Big"));
			Assert.Equal(3 + 4 + 5, Me.blueScore);
			Assert.Equal(3, Engine.Objects.Count(o => o.name.StartsWith("BlueRemains") && o.activeSelf));
		}
	}

	[Fact]
	public void VortexPullsCreaturesAndPushesThePlayerUp()
	{
		using (var h = Play())
		{
			h.Run("button SwimDown", "wait 1.5", "touch 900 200", "wait 2");
			Assert.True(Harness.Get<Specie>("Drifter").vortexVel.x < 0);
			Assert.True(Character.instance.vortexVel.magnitude > 0);
			h.Run("wait 1.5");
			Assert.True(Pos.z < 10);
		}
	}

	[Theory]
	[InlineData(0, "bbbbb")]
	[InlineData(1, "rrrrr")]
	[InlineData(2, "ggggg")]
	public void TappingTheHeadUsesTheColoursAbility(int color, string gene)
	{
		using (var h = Play(5, color, gene))
		{
			// Red1 sits 2.5 units below the head: colour 0 flashes and sets it moving, colour 1
			// pushes the speed past maxSpeed, and only colour 2 eats it.
			GamePlayer.Find("Red1").transform.position = Me.transform.position + new Vector3(0, -2.5f, 0);
			h.Run("tap Tail 0", "wait 0.5");
			if (color == 0) Assert.True(Character.instance.flashEffect > 0 && Harness.Get<Specie>("Red1").speed > 0.5f);
			if (color == 1) Assert.True(Character.instance.speed > Character.instance.maxSpeed);
			Assert.Equal(color == 2, !Alive("Red1"));
		}
	}

	[Fact]
	public void GrowthComesBackAfterARestart()
	{
		using (var h = Play())
		{
			h.Run("touch 512 600");
			Until(h, () => !Alive("Green2"));
			h.Run("release", "key Escape", "tap QuitButton");
			h.Restart();
			h.Run("load Shallows", "wait 1");
			// After quitting and Restart, Shallows loads with the saved growth: sub-level 1,
			// colour 2, 3 chain elements and 18 global green.
			Assert.Equal(new[] { 1, 2, 3, 18 }, new[] { Me.subLevel, Me.color, Character.instance.chain.chainElements.Length, Me.globalGreenScore });
			Assert.Equal("g", Me.geneString);
		}
	}

	// A player at the level that the tutorial leaves (-1) grows on the rest of the first level before the biter.
	[Fact]
	public void EatingEveryCreatureClearsTheLevelAndOpensTheNext()
	{
		using (var h = Play())
		{
			var n = LevelSpecieCounter.instance;
			Assert.Equal(new[] { 10, 14, 12 }, new[] { n.all_red, n.all_green, n.all_blue });
			foreach (var s in Object.FindObjectsOfType(typeof(Specie)).Cast<Specie>().Where(s => s.tag != "Untagged")
				.OrderBy(s => s.name == "BigCore" || s.name == "Biter").ToList())
				Touch(h, s.gameObject);
			var texts = h.Run("texts");
			Assert.Contains("LevelClearedText: Level cleared!", texts);
			Assert.Contains("RedCount: 0/10", texts);
			Assert.True(Me.completedLevel.IsLevelCompleted(1));
			h.Run("tap ClearedContinueButton", "wait 1");
			Assert.False(LevelClearedMenuInstance.instance.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			h.Run("key Escape", "tap QuitButton", "wait 1");
			// Clearing the level opens Reef but not Kelp in the main menu.
			Assert.True(Harness.Get<HexagonButton>("Reef").CanIPlay());
			Assert.False(Harness.Get<HexagonButton>("Kelp").CanIPlay());
		}
	}

	[Fact]
	public void EatingACreatureOfANamedSpeciesShowsAndKeepsItsAchievement()
	{
		using (var h = Play(1))
		{
			Touch(h, "Biter");
			Assert.Contains("NoticeRest: Fish", h.Run("texts"));
			h.Run("key Escape", "tap QuitButton", "wait 1");
			// Saved achievements are joined with '+'.
			Assert.Contains("Fish", Saver.Instance.slots[0].achievements.Split('+'));
		}
	}

	[Fact]
	public void AchievementsAreRecordedOnceAndKeptInTheSlot()
	{
		using (var h = Play())
		{
			h.Run("touch 512 600");
			Until(h, () => !Alive("Red1"));
			Assert.Contains("NoticeRest: 10Spices", h.Run("frames 2", "texts"));
			// Reporting the same achievement again leaves a single entry, which survives a Restart
			// and a trip through the slots menu.
			AchievementsForGC.instance.reportLocalAchive(AchievementID._10Spices);
			Assert.Equal("_10Spices", AchievementsForGC.instance.PrepareToSave());
			h.Run("release", "key Escape", "tap QuitButton");
			h.Restart();
			Assert.Equal("_10Spices", Saver.Instance.slots[0].achievements);
			h.Run("load SlotsMenu", "wait 1", "load MainMenu", "wait 1");
			Assert.Equal("_10Spices", AchievementsForGC.instance.PrepareToSave());
		}
	}
}
