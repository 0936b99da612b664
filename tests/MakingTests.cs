/*
 * Drives one froyo through the cup, flavor, topping, extra and weigh steps, checking the printed
 * scene and the live `Froyo` state. The step arrays build on one another, so each test starts from
 * the step it needs. `Refs` reads texture reference counts by reflection to show that replacing a
 * cup releases its textures. `Z` reads drawn rotations so they can be compared with the stored
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MakingTests
{
	/// <summary>
	/// Each array extends the one before it: Cups reaches the cup grid, Flavors picks cup 3, and
	/// Toppings fills flavor 1 and opens topping 2.
	/// </summary>
	private static readonly string[] Cups = { "tap Close", "tap Start" };
	private static readonly string[] Flavors = [.. Cups, "tap 3", "tap Next"];
	private static readonly string[] Toppings = [.. Flavors, "tap 1", "press Handle", "drag Handle 810 300", "wait 0.8", "release Handle", "wait 1.5", "tap Next", "tap 2"];
	private static readonly string[] Place = { "press Place 600 300", "release Place" };

	/// <summary>
	/// Every call fetches the current froyo, so assertions see the state as it stands after each
	/// `Do`.
	/// </summary>
	private static Froyo F => Froyo.Get();

	private static List<GameObject> Shown(string sName)
	{
		return EngineLoop.AllObjects().FindAll(g => g.name == sName && g.activeInHierarchy);
	}

	/// <summary>
	/// Looks up the texture's entry in the private static texture dictionary and reads its
	/// reference count. A texture with no entry gives a null entry and counts as 0.
	/// </summary>
	private static int Refs(string sTexture)
	{
		object e = ((IDictionary)typeof(TextureManager).GetField("textureDictionary", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[sTexture];
		return e == null ? 0 : (int)e.GetType().GetField("m_nReferenceCount").GetValue(e);
	}

	/// <summary>
	/// Adding 360 and taking the remainder maps the angle into [0, 360) before converting it to
	/// radians, so it compares with the stored radians.
	/// </summary>
	private static float Z(Transform t)
	{
		return (t.rotation.eulerAngles.z + 360f) % 360f * Mathf.Deg2Rad;
	}

	[Fact]
	public void CupStepShowsAndReplacesTheCupAndBackMakesANewFroyo()
	{
		using Game game = new Game();
		// Group 2 succeeds only for "unlocked", so of 39 grid items exactly indices 0 to 4 are
		// open.
		MatchCollection items = Regex.Matches(game.Do([.. Cups, "show"]), @"^ +(\d+) (un)?locked$", RegexOptions.Multiline);
		Assert.Equal(39, items.Count);
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, items.Where(m => m.Groups[2].Success).Select(m => m.Groups[1].Value));

		string shown = game.Do("tap 3", "show");
		Transform cup = Shown("Cup").Single().transform;
		Assert.Equal(3, F.m_nCupIndex);
		Assert.Matches(@"CupBack texture cup_back\s+CupFront texture 001_front", shown);
		Assert.Contains("Next label \"Next\" enabled", shown);
		// At this point the cup must still be on its way in, between 1 and 599 on x.
		Assert.InRange(cup.localPosition.x, 1f, 599f);
		int nFrontRefs = Refs("001_front");
		int nBackRefs = Refs("cup_back");

		// Picking cup 1 destroys the old cup object, which makes the Unity bool false. It also
		// drops one reference to the old front texture, while the shared back texture keeps its
		// count.
		shown = game.Do("tap 1", "wait 1", "show");
		Assert.False(cup);
		Assert.Contains("CupFront texture froyoparty_cups_01", shown);
		Assert.Equal(nFrontRefs - 1, Refs("001_front"));
		Assert.Equal(nBackRefs, Refs("cup_back"));

		shown = game.Do("tap Back", "show");
		Assert.Contains("TitleScreen", shown);
		Assert.DoesNotContain("Cup", shown);
		Assert.Equal(-1, F.m_nCupIndex);
	}

	[Fact]
	public void LockedItemOpensTheShopFeaturingItsPackage()
	{
		using Game game = new Game();
		string shown = game.Do([.. Cups, "tap 7", "show"]);
		Assert.Contains("ShopScreen", shown);
		Assert.Equal(FroyoApp.cupTable.GetItem(7).m_ePackage, shopscreen.m_eFeaturedPackage);
	}

	[Fact]
	public void FlavorHandleFillsFourSwirlsAtTheHandlesSpeed()
	{
		using Game game = new Game();
		// Pulling the handle with no flavor picked raises "No Flavor!", keeps Next disabled and
		// adds nothing.
		string shown = game.Do([.. Flavors, "press Handle", "drag Handle 810 300", "show", "answer Ok", "release Handle"]);
		Assert.Contains("dialog \"No Flavor!\"", shown);
		Assert.Contains("Next label \"Next\" disabled", shown);
		Assert.Empty(F.mFlavors);

		shown = game.Do("tap 1", "press Handle", "drag Handle 810 300", "show");
		Assert.Contains("Strip sprite strawberry_strip@flavor_strawberry@2x", shown);
		Assert.Contains("Next label \"Next\" enabled", shown);
		List<int> counts = new();
		// Twenty samples 0.1 s apart must show the count rising 1, 2, 3, 4 one swirl at a time,
		// never skipping a value or going back.
		for (int i = 0; i < 20; i++)
		{
			game.Do("wait 0.1");
			counts.Add(F.mFlavors.Count);
		}
		Assert.Equal(new[] { 1, 2, 3, 4 }, counts.Distinct());

		shown = game.Do("wait 1", "show");
		for (int i = 0; i < 4; i++)
			Assert.Contains("Swirl" + (i + 1) + " sprite strawberry_" + i + "@flavor_strawberry@2x", shown);
		Assert.DoesNotContain("Strip", shown);
		Assert.Equal(new[] { 1, 1, 1, 1 }, F.mFlavors);

		// Dragging the handle further down to y 230 speeds the game to a time scale of 2.5. After
		// release and 2 seconds, the scale is back to 1.
		game.Do("release Handle", "tap Undo", "press Handle", "drag Handle 810 300", "drag Handle 810 230");
		Assert.Equal(2.5f, Time.timeScale);
		game.Do("release Handle", "wait 2");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PaidFlavorFillsWithItsOwnStrip()
	{
		using Game game = new Game();
		// Flavor 13 is locked, so this tap opens the shop. Once the product is marked paid, buying
		// entry 0 and dismissing the dialog makes flavor 13 usable.
		game.Do([.. Flavors, "tap 13"]);
		GoogleIAB.MarkPaid("froyoparty.extras1");
		string shown = game.Do("tap 0", "answer OK", "tap 13", "press Handle", "drag Handle 810 300", "show");
		Assert.Contains("Strip sprite pina colada_strip@flavor_pinacolada@2x", shown);
	}

	[Fact]
	public void FlavorCapUndoAndBack()
	{
		using Game game = new Game();
		game.Do([.. Flavors, "tap 1", "press Handle", "drag Handle 810 300", "wait 3", "release Handle"]);
		// With four swirls filled, pulling again raises "Froyo Done!" and the count stays at 4.
		Assert.Contains("[dialog] Froyo Done!", game.Do("press Handle", "drag Handle 810 300", "answer Ok", "release Handle"));
		Assert.Equal(4, F.mFlavors.Count);

		string shown = game.Do("tap Undo", "show");
		Assert.Equal(3, F.mFlavors.Count);
		Assert.DoesNotContain("Swirl4", shown);

		// Back asks for confirmation, then empties the flavors and returns to the cup grid.
		shown = game.Do("tap Back", "answer Yes!", "show");
		Assert.Contains("[dialog] Go Back?", shown);
		Assert.Empty(F.mFlavors);
		Assert.DoesNotContain("Swirl", shown);
		Assert.Contains("CupSelectOverlay", shown);
	}

	[Fact]
	public void ToppingPreviewDragsAndCommitsWhereReleased()
	{
		using Game game = new Game();
		// A press at (600, 300) puts the preview at (0, 60), so local = (x − 600, y − 240). A drag
		// to (620, 280) gives (20, 40), and a press at (500, 400) gives (−100, 160).
		game.Do([.. Toppings, "press Place 600 300"]);
		Assert.Equal(new Vector3(0f, 60f, 0f), Shown("Topping").Single().transform.localPosition);
		game.Do("drag Place 620 280", "release Place", "press Place 500 400", "release Place");

		// The toppings collection enumerates newest first, so it is reversed to match draw order.
		// Depth rises from 20 in the order of placement.
		PlacedItem[] placed = F.mToppings.Reverse().ToArray();
		uitopping[] drawn = Shown("FroyoRoot").Single().GetComponentsInChildren<uitopping>();
		Assert.Equal(new Vector3(20f, 40f, 0f), placed[0].m_vPos);
		Assert.Equal(new Vector3(-100f, 160f, 0f), placed[1].m_vPos);
		for (int i = 0; i < 2; i++)
		{
			Assert.Equal(placed[i].m_vPos, drawn[i].transform.localPosition);
			Assert.Equal(placed[i].m_fRotation, Z(drawn[i].transform), 3);
			UISprite sprite = drawn[i].toppingSprite;
			Assert.Equal(20 + i, sprite.depth);
			Assert.Equal(FroyoApp.toppingsTable.GetToppingSprite(2, placed[i].m_nItemVariation), sprite.spriteName);
		}

		game.Do("tap Undo");
		Assert.Single(F.mToppings);
		Assert.Single(Shown("Topping"));

		// Undo on the extras step does not clear extras, but Back with "Yes!" clears toppings and
		// extras together.
		game.Do("tap Next", "tap 0", "press Place 600 300", "tap Accept", "tap Back");
		Assert.Single(F.mExtras);
		string shown = game.Do("tap Back", "answer Yes!", "show");
		Assert.Contains("[dialog] Go Back?", shown);
		Assert.Empty(F.mToppings);
		Assert.Empty(F.mExtras);
		Assert.DoesNotMatch("Topping|Extra", shown);
		Assert.Contains("FlavorSelectOverlay", shown);
	}

	[Fact]
	public void ExtraKeepsItsPanPinchAndTwistWhenAccepted()
	{
		using Game game = new Game();
		string shown = game.Do([.. Toppings, "tap Next", "tap 0", "press Place 600 300", "show"]);
		Assert.Contains("Accept label", shown);
		Assert.DoesNotContain("Next label", shown);

		// One finger pans by (50, 20), moving the extra from (0, 60) to (50, 80). Two fingers move
		// from 100 apart to (140, 40): scale 145.6 / 100 ≈ 1.456 and twist atan2(−100, 0) −
		// atan2(−140, −40) ≈ 0.278 rad.
		game.Do("touches 600 300", "touches 650 320", "touches", "touches 550 300 650 300", "touches 530 300 670 340", "touches", "tap Accept");
		float fScale = new Vector2(140f, 40f).magnitude / 100f;
		float fAngle = Mathf.Atan2(-100f, 0f) - Mathf.Atan2(-140f, -40f);
		PlacedItem item = F.mExtras.Single();
		Assert.Equal(new Vector3(50f, 80f, 0f), item.m_vPos);
		Assert.Equal(fScale, item.m_fScale, 3);
		Assert.Equal(fAngle, item.m_fRotation, 3);
		Transform drawn = Shown("FroyoRoot").Single().GetComponentInChildren<uiextra>().transform;
		Assert.Equal(item.m_vPos, drawn.localPosition);
		Assert.Equal(fScale, drawn.localScale.x, 3);
		Assert.Equal(fAngle, Z(drawn), 3);

		// Cancel throws away the new extra. A later Accept without gestures stores scale 1 and
		// rotation 0. Two Undos then remove both extras.
		game.Do("press Place 500 300", "tap Cancel");
		Assert.Single(F.mExtras);
		game.Do("press Place 500 300", "tap Accept");
		Assert.Equal(new[] { 1f, 0f }, new[] { F.mExtras.Peek().m_fScale, F.mExtras.Peek().m_fRotation });
		Assert.DoesNotContain("ExtraSprite", game.Do("tap Undo", "tap Undo", "show"));
		Assert.Empty(F.mExtras);
	}

	[Fact]
	public void WeighCountsUpMovesTheFroyoAndShowsThePrice()
	{
		using Game game = new Game();
		// Three taps on the topping step place three toppings before one extra is accepted and the
		// froyo is sent to weighing. The display starts at 0.
		string shown = game.Do([.. Toppings, .. Place, .. Place, .. Place, "tap Next", "tap 0", "press Place 600 300", "tap Accept", "tap Next", "show"]);
		Assert.Contains("Ones sprite lcdfont_0", shown);

		// After 1 second the froyo has moved down to y −60. The display reads 3, 5, 3 for 3.539
		// oz, and the cost is 3.539 × 0.29 ≈ 1.03, formatted with the current culture's currency.
		shown = game.Do("wait 1", "show");
		Assert.Equal(new Vector3(0f, -60f, 0f), Shown("FroyoRoot").Single().transform.localPosition);
		Assert.Matches(@"Ones sprite lcdfont_3\S*\s+Tenths sprite lcdfont_5\S*\s+Hundredths sprite lcdfont_3", shown);
		Assert.Contains("[dialog] sweeeet!: Weight: 3.539 oz\nCost: " + (3.539f * 0.29f).ToString("C"), shown);
		Assert.Contains("SpoonSelectOverlay", game.Do("answer Next!", "show"));
	}
}
