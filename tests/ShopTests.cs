/*
 * Tests the in-app shop through `Game` against stores that decline payment until a product is
 * marked paid with `MarkPaid`. Helpers read the listed store items and the locked cups from the
 * printed scene. Tests that pass the same data directory to a second `Game` check that purchases
 * persist across restarts. The first constructor argument chooses between the `GoogleIAB` and
 * `AmazonIAP` store paths.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
	private static readonly string[] Others = { "store_extras1", "store_partybg", "store_designercups", "store_fantasycups", "store_cartoonspoons" };

	private static string[] Listed(string shown)
	{
		// The negative lookahead skips the buy and owned button sprites, leaving only the product
		// entries in screen order.
		return Regex.Matches(shown, @"sprite (store_(?!buy|owned)\w+)").Select(m => m.Groups[1].Value).ToArray();
	}

	private static bool Locked(string shown, int nCup)
	{
		// Matches "N locked" on its own line; "unlocked" does not match because only whitespace
		// may come before the number.
		return Regex.IsMatch(shown, @"^\s*" + nCup + " locked$", RegexOptions.Multiline);
	}

	[Fact]
	public void UnpaidPurchaseFromTheTitleShowsTheStoresReasonAndStaysLockedAfterARestart()
	{
		string dir;
		using (Game game = new Game())
		{
			dir = game.DataDir;
			string shown = game.Do("tap Close", "tap Store", "show");
			// From the title, unlock-all comes first and restore last, with one buy button for
			// each of the six products.
			Assert.Equal(new[] { "store_unlockall" }.Concat(Others).Append("store_restore"), Listed(shown));
			Assert.Equal(6, Regex.Matches(shown, "Buy sprite store_buy").Count);

			string bought = game.Do("tap 1", "show");
			Assert.Matches(@"\[progress\] Querying\.\.\.\s+\[store\] google inventory query: froyoparty.extras1\s+\[store\] google inventory: 1 products, 0 purchased", bought);
			Assert.Contains("[dialog] Error purchasing Product: Payment declined: this store takes no payment [OK]", bought);
			Assert.Contains("ShopScreen", bought);

			string closed = game.Do("answer OK", "tap Back", "show");
			Assert.DoesNotContain("ShopScreen", closed);
			Assert.Contains("Store label", closed);
		}
		using (Game game = new Game(false, dir))
		{
			Assert.True(Locked(game.Do("tap Close", "tap Start", "show"), 5));
			Assert.False(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_Extras1));
		}
	}

	[Fact]
	public void LockedCupOpensTheShopWithItsPackageFirstAndAPaidOneUnlocksTheGrid()
	{
		using (Game game = new Game())
		{
			// When opened from a locked cup, the shop puts that cup's package first in the list,
			// so entry 0 is extras1 and unlock-all moves after the others.
			string shown = game.Do("tap Close", "tap Start", "tap 5", "show");
			Assert.Equal(Others.Append("store_unlockall").Append("store_restore"), Listed(shown));

			string escaped = game.Do("key escape", "show");
			Assert.DoesNotContain("ShopScreen", escaped);
			Assert.Contains("CupSelectOverlay", escaped);
			Assert.True(Locked(escaped, 5));

			game.Do("tap 5");
			GoogleIAB.MarkPaid("froyoparty.extras1");
			string paid = game.Do("tap 0", "show");
			Assert.Contains("[dialog] Purchases Restored", paid);
			Assert.DoesNotContain("ShopScreen", paid);
			// Paying for extras1 unlocks cup 5, while cup 13 stays locked because it belongs to
			// another package.
			Assert.False(Locked(paid, 5));
			Assert.True(Locked(paid, 13));

			game.Do("answer OK", "tap 5");
			Assert.Equal(5, Froyo.Get().m_nCupIndex);
		}
	}

	[Fact]
	public void RestoreFindsOnlyPaidProductsAndAnOwnedPackageIsNotSoldAgain()
	{
		using (Game game = new Game())
		{
			Assert.Contains("[dialog] No Purhases were found [OK]", game.Do("tap Close", "tap Store", "tap Restore"));

			GoogleIAB.MarkPaid("froyoparty.partybackgrounds");
			string restored = game.Do("answer OK", "tap Restore", "show");
			Assert.Contains("[dialog] Purchases Restored: Enjoy your content [OK]", restored);
			Assert.DoesNotContain("ShopScreen", restored);
			Assert.Contains("Store label", restored);

			string shown = game.Do("answer OK", "tap Store", "show");
			// A package already paid for shows one owned mark. Tapping it gives an error and makes
			// no store call.
			Assert.Matches(@"store_partybg@-\s+Own sprite store_owned", shown);
			Assert.Single(Regex.Matches(shown, "Own sprite"));

			string owned = game.Do("tap 2");
			Assert.Contains("[dialog] Error: You already own this content! [OK]", owned);
			Assert.DoesNotContain("[store]", owned);
		}
	}

	[Fact]
	public void AmazonShopHasNoRestoreAndAPaidUnlockAllOpensEverythingForGood()
	{
		string dir;
		using (Game game = new Game(true))
		{
			dir = game.DataDir;
			string shown = game.Do("tap Close", "tap Store", "show");
			// With the `AmazonIAP` path, the list has no restore entry.
			Assert.Equal(new[] { "store_unlockall" }.Concat(Others), Listed(shown));
			Assert.Contains("[store] amazon purchase of froyoparty.extras1 not paid", game.Do("tap 1"));

			AmazonIAP.MarkPaid("froyoparty.unlockall");
			string paid = game.Do("answer OK", "tap 0", "show");
			Assert.Contains("[dialog] Purchase Complete: Enjoy your new content! [OK]", paid);
			Assert.DoesNotContain("ShopScreen", paid);
			Assert.DoesNotContain("Store label", paid);
		}
		using (Game game = new Game(true, dir))
		{
			// After unlock-all, a restart hides the Store button and the interstitial, and no cup
			// is listed as locked.
			string shown = game.Do("tap Close", "show", "tap Start", "show");
			Assert.DoesNotContain("Store label", shown);
			Assert.DoesNotContain("[ad] interstitial shown", game.Output);
			Assert.DoesNotContain(" locked", shown);
			Assert.True(unlockabledata.AreAllPackagesUnlocked());
		}
	}

	[Fact]
	public void AmazonReceiptMarkedPaidIsRestoredAtLaunch()
	{
		// The product is marked paid before launch, so the receipt is restored during startup. It
		// unlocks cup 13 and saves 1 under the product key.
		using (Game game = new Game(true, null, () => AmazonIAP.MarkPaid("froyoparty.designercups")))
		{
			Assert.Contains("[dialog] Purchases Restored", game.Output);
			string shown = game.Do("answer OK", "tap Close", "show", "tap Start", "show");
			Assert.Contains("Store label", shown);
			Assert.False(Locked(shown, 13));
			Assert.True(Locked(shown, 5));
			Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("froyoparty.designercups"));
		}
	}
}
