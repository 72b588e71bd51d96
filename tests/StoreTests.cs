/*
 * Checks the store panel of the slot menu: showing it, selecting rows, buying, restoring and
 * hiding it. Billing.SetPaid is static, so the paid test sets it back in a finally block. Unlocked
 * counts a row only when its Unlocked renderer shows and its Price renderer is hidden.
 */
using UnityEngine;
using Xunit;

// Issue: the store panel of the slot menu: show, select, buy, restore, hide; the billing stand-in.
public class StoreTests
{
	static bool Unlocked(int row)
	{
		var p = Store.instance.positions[row];
		return p.Unlocked.GetComponent<Renderer>().enabled && !p.Price.GetComponent<Renderer>().enabled;
	}

	/// <summary>
	/// Reports whether the slot menu answers a tap while the store is open. An opened slider is
	/// closed again, so nothing changes.
	/// </summary>
	static bool MusicSliderOpenAfterTap(Harness h)
	{
		h.Run("tap MusicButton");
		bool open = GamePlayer.Find("MusicSlider").activeInHierarchy;
		if (open) h.Run("tap MusicButton");
		return open;
	}

	[Fact]
	public void UnpaidBuyAndRestoreUnlockNothingAndHidingTheStoreFreesTheSlotMenu()
	{
		using (var h = new Harness())
		{
			h.Run("tap CloseHelp", "tap ShowStore", "tap Row0", "tap Row2");
			Assert.True(Store.instance.shown);
			// Rows 0 and 2 were tapped, so only they are selected.
			Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(Store.instance.positions, p => p.selected));
			Assert.False(MusicSliderOpenAfterTap(h));
			Assert.Contains("Billing: expansion not paid", h.Run("tap BuySelectedItems", "tap RestoreItems"));
			Assert.False(Unlocked(0) || Unlocked(1) || Unlocked(2));
			Assert.False(DLCManager.instance.dlcSparkleExpansion);
			h.Run("tap HideStore");
			Assert.False(Store.instance.shown);
			Assert.True(MusicSliderOpenAfterTap(h));
		}
	}

	[Fact]
	public void APaidStoreUnlocksTheBoughtRowsAndRestoresTheRest()
	{
		using (var h = new Harness())
		{
			Billing.SetPaid(true);
			try
			{
				// Buying unlocks just the two selected rows. Restore then unlocks row 2 as well.
				h.Run("tap CloseHelp", "tap ShowStore", "tap Row0", "tap Row1", "tap BuySelectedItems");
				Assert.True(Unlocked(0) && Unlocked(1));
				Assert.False(Unlocked(2));
				Assert.True(DLCManager.instance.dlcSparkleExpansion);
				h.Run("tap RestoreItems");
				Assert.True(Unlocked(2));
			}
			finally { Billing.SetPaid(false); }
		}
	}
}
