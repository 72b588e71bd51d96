/*
 * Checks the save file. Every slot and option value set in memory comes back after a restart, an
 * older version-12 file is read and rewritten as the current version, and a file with the wrong
 * first line falls back to the defaults. Prefs writes a file's text line by line: the signature,
 * the version, ten option lines with the control mode eighth, then any slot lines, each line
 * ending in a newline.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue: saving and loading the options and player slots (Saver, GameStreamReader/Writer).
public class SaverTests
{
	static string Prefs(int version, string accel, params string[] slot)
	{
		var lines = new[] { Saver.SIGNATURE, version.ToString(), "False", "True", "1", "0.25", "0.5", accel, "0.1", "0.2", "0.3", "1" };
		return string.Join("\n", lines.Concat(slot)) + "\n";
	}

	[Fact]
	public void EverySlotFieldSurvivesWriteAndRead()
	{
		using (var h = new Harness())
		{
			var s = Saver.Instance;
			var slot = s.slots[3];
			slot.name = "Ala"; slot.level = 4; slot.stage4 = 2; slot.red = 5; slot.green = 6; slot.blue = 7;
			slot.globalRed = 8; slot.globalGreen = 9; slot.globalBlue = 10; slot.color = 2; slot.gene = "rrgbb";
			slot.achievements = "Tutorial"; slot.levels = "1100"; slot.helpPopup = false;
			slot.competitiveAskPopup = false; slot.competitiveMode = false; slot.firstTime = false;
			s.volume = 0.3f; s.fx = 0.7f; s.accelerometer = 2; s.accelAxis = new Vector3(0.5f, -1, 0.25f);
			// Restart quits, and the quit writes the file. The values are then read back from that
			// file only.
			h.Restart();
			var r = Saver.Instance.slots[3];
			Assert.Equal(new object[] { "Ala", 4, 2, 5, 6, 7, 8, 9, 10, 2, "rrgbb", "Tutorial", "1100", false, false, false, false },
				new object[] { r.name, r.level, r.stage4, r.red, r.green, r.blue, r.globalRed, r.globalGreen, r.globalBlue, r.color,
					r.gene, r.achievements, r.levels, r.helpPopup, r.competitiveAskPopup, r.competitiveMode, r.firstTime });
			Assert.Equal(2, Saver.Instance.accelerometer);
			Assert.Equal(new Vector3(0.5f, -1, 0.25f), Saver.Instance.accelAxis);
			Assert.Equal(0.3f, Saver.Instance.volume);
		}
	}

	[Fact]
	public void Version12FileIsReadAndSavedBackAsCurrent()
	{
		// Seventeen lines, as many as the slot fields compared in the round trip.
		string slot = "Bob\n3\n0\n1\n2\n3\n4\n5\n6\n1\nrg\n\n10\nTrue\nFalse\nFalse\nTrue";
		using (var h = new Harness(Prefs(12, "True", slot.Split('\n'))))
		{
			// Version 12 kept the control mode as the text "True", which loads as mode 1.
			Assert.Equal(1, Saver.Instance.accelerometer);
			Assert.Equal("Bob", Saver.Instance.slots[0].name);
			Assert.True(Saver.Instance.IsUpgrade);
			h.Run("quit");
			var lines = File.ReadAllLines(h.PrefsFile);
			Assert.Equal(Saver.VERSION_CURRENT.ToString(), lines[1]);
			// After the quit the file is in the current format: the version is on line index 1,
			// and the mode is written as the number 1 on index 7.
			Assert.Equal("1", lines[7]);
		}
	}

	[Fact]
	public void WrongSignatureGivesTheDefaults()
	{
		// Only the first line changes, so the rest of the file would still read as valid version
		// 13.
		using (var h = new Harness(Prefs(13, "2").Replace(Saver.SIGNATURE, "Some other file")))
		{
			Assert.Contains("Invalid signature", h.Output);
			Assert.Equal(0, Saver.Instance.accelerometer);
			Assert.Equal(1f, Saver.Instance.volume);
			Assert.All(Saver.Instance.slots, s => Assert.Equal(-1, s.level));
		}
	}
}
