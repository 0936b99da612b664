/*
 * Checks game rules below the screens by talking to the shared EventSystem and static data
 * directly: dispatch and listener changes, package unlocks and how they are saved, topping
 * variations, and how Froyo builds, weighs and clears a treat from events. Classes that need a
 * clean engine reset it and subscribe in their constructor, then unsubscribe and reset again in
 * Dispose. The event system, engine loop and Application.persistentDataPath are process-wide
 * state, which is why the assembly attribute turns off parallel runs; two tests at once would see
 * each other's listeners and data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// There is no reset here, so each test removes every listener it added before it ends; one left
/// behind would fire in later tests.
/// </summary>
public class EventSystemTests
{
	private class BaseEvent : GameEvent { }
	private class DerivedEvent : BaseEvent { }

	/// <summary>
	/// xUnit builds a new instance per test, so each test starts with an empty list.
	/// </summary>
	private List<string> m_calls = new List<string>();

	private void OnBase(BaseEvent e) { m_calls.Add("base"); }
	private void OnDerived(DerivedEvent e) { m_calls.Add("derived"); }

	[Fact]
	public void DispatchReachesOnlyTheExactTypeAndEachListenerOnce()
	{
		EventSystem.Get().AddListener<BaseEvent>(OnBase);
		EventSystem.Get().AddListener<DerivedEvent>(OnDerived);
		// OnDerived is added twice, yet the dispatch below records it once and one removal stops
		// it, so a duplicate add is ignored.
		EventSystem.Get().AddListener<DerivedEvent>(OnDerived);

		// A DerivedEvent reaches OnDerived only; OnBase, registered for the base type, is not
		// called for it.
		EventSystem.Get().Dispatch(new DerivedEvent());
		EventSystem.Get().Dispatch(new BaseEvent());
		EventSystem.Get().RemoveListener<BaseEvent>(OnBase);
		EventSystem.Get().RemoveListener<DerivedEvent>(OnDerived);
		EventSystem.Get().Dispatch(new DerivedEvent());
		EventSystem.Get().Dispatch(new BaseEvent());

		Assert.Equal(new[] { "derived", "base" }, m_calls);
	}

	[Fact]
	public void ListenersRemovedDuringDispatchAreSkippedAndAddedOnesWaitForTheNext()
	{
		EventSystem.EventDelegate<BaseEvent> second = e => m_calls.Add("second");
		EventSystem.EventDelegate<BaseEvent> first = null;
		// first is declared as null before it is assigned, so the lambda can name itself in
		// RemoveListener.
		first = e =>
		{
			m_calls.Add("first");
			// Inside the first dispatch this removes itself and second and adds OnBase: second is
			// skipped in that dispatch, and OnBase runs only in the next, giving "first" then
			// "base".
			EventSystem.Get().RemoveListener(first);
			EventSystem.Get().RemoveListener(second);
			EventSystem.Get().AddListener<BaseEvent>(OnBase);
		};
		// first is added before second and must run before it, or second would record "second"
		// before being removed.
		EventSystem.Get().AddListener(first);
		EventSystem.Get().AddListener(second);

		EventSystem.Get().Dispatch(new BaseEvent());
		EventSystem.Get().Dispatch(new BaseEvent());
		EventSystem.Get().RemoveListener<BaseEvent>(OnBase);

		Assert.Equal(new[] { "first", "base" }, m_calls);
	}
}

/// <summary>
/// Each test gets a fresh engine and temporary data folder; every folder made along the way is
/// listed and deleted in Dispose.
/// </summary>
public class UnlockTests : IDisposable
{
	private List<string> m_folders = new List<string>();
	private int m_nUnlockEvents;

	public UnlockTests()
	{
		StartSession(NewFolder());
		EventSystem.Get().AddListener<PackageUnlockedEvent>(OnPackageUnlocked);
	}

	public void Dispose()
	{
		EventSystem.Get().RemoveListener<PackageUnlockedEvent>(OnPackageUnlocked);
		EngineLoop.Reset();
		// Delete with true removes each folder with whatever the sessions saved in it.
		foreach (string sFolder in m_folders)
			Directory.Delete(sFolder, true);
	}

	private void OnPackageUnlocked(PackageUnlockedEvent e) { m_nUnlockEvents++; }

	private string NewFolder()
	{
		string sFolder = Path.Combine(Path.GetTempPath(), "froyo-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sFolder);
		m_folders.Add(sFolder);
		return sFolder;
	}

	/// <summary>
	/// Acts as a restart: the engine is reset and the data path set to sFolder, so saved unlocks
	/// come back only when the folder is the same.
	/// </summary>
	private static void StartSession(string sFolder)
	{
		EngineLoop.Reset();
		Application.persistentDataPath = sFolder;
	}

	[Fact]
	public void BasicIsAlwaysOpenAndAnotherPackageOnlyOnceBought()
	{
		Assert.True(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_Basic));
		Assert.False(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_Extras1));
		// Basic is open without buying, yet IsAnyPackageUnlocked is false, so that check leaves
		// Basic out.
		Assert.False(unlockabledata.IsAnyPackageUnlocked());
		// An unknown product id gives null.
		Assert.Null(unlockabledata.getPackage("no.such.product"));

		unlockabledata.UnlockPackage(unlockabledata.getPackage(unlockabledata.EPackage.ePackage_Extras1));

		Assert.True(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_Extras1));
		Assert.False(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_PartyBG));
		Assert.True(unlockabledata.IsAnyPackageUnlocked());
		Assert.False(unlockabledata.AreAllPackagesUnlocked());
		// One unlock raises exactly one PackageUnlockedEvent.
		Assert.Equal(1, m_nUnlockEvents);
	}

	[Fact]
	public void UnlockAllOpensEveryPackage()
	{
		// The UnlockAll package opens every value of EPackage, Basic and UnlockAll included.
		unlockabledata.UnlockPackage(unlockabledata.getPackage(unlockabledata.EPackage.ePackage_UnlockAll));

		foreach (unlockabledata.EPackage ePackage in Enum.GetValues<unlockabledata.EPackage>())
			Assert.True(unlockabledata.IsPackageUnlocked(ePackage));
		Assert.True(unlockabledata.AreAllPackagesUnlocked());
	}

	[Fact]
	public void UnlocksAreKeptInPlayerPrefsAcrossARestart()
	{
		string sFolder = Application.persistentDataPath;
		// Looks the package up by enum, then again by its product id, so the string lookup is
		// exercised on a known id.
		PackageData oCups = unlockabledata.getPackage(unlockabledata.getPackage(unlockabledata.EPackage.ePackage_FantasyCups).m_sProductID);
		unlockabledata.UnlockPackage(oCups);

		// Same folder: the unlock survives the restart and is stored as PlayerPrefs int 1 under
		// the product id.
		StartSession(sFolder);
		Assert.True(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_FantasyCups));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt(oCups.m_sProductID));

		// New, empty folder: nothing was saved there, so the package is locked again.
		StartSession(NewFolder());
		Assert.False(unlockabledata.IsPackageUnlocked(unlockabledata.EPackage.ePackage_FantasyCups));
	}
}

public class ToppingRulesTests
{
	[Fact]
	public void VariationsArePickedAmongTheToppingsOwnAndMinusOneMeansTheItemSprite()
	{
		// toppingData is static and read through the class; an instance is made for the per-index
		// methods.
		toppingsdata table = new toppingsdata();
		// The table must hold toppings both with and without variations, or one branch of the loop
		// below would go unchecked.
		Assert.Contains(toppingsdata.toppingData, t => t.m_nVariations > 0);
		Assert.Contains(toppingsdata.toppingData, t => t.m_nVariations == 0);

		for (int i = 0; i < table.GetItemCount(); i++)
		{
			ToppingData oTopping = (ToppingData)table.GetItem(i);
			// Variation -1 gives the base item sprite for every topping.
			Assert.Equal(oTopping.m_sItemSprite, table.GetToppingSprite(i, -1));
			if (oTopping.m_nVariations == 0)
			{
				// With no variations the random pick is -1, so the item sprite is used.
				Assert.Equal(-1, table.GetRandomVariationIndex(i));
				continue;
			}

			HashSet<int> picked = new HashSet<int>();
			// If draws are uniform, the chance that 200 of them miss one of n variations is below
			// n(1-1/n)^200, about 7e-9 for n = 10.
			for (int n = 0; n < 200; n++)
			{
				int nVariation = table.GetRandomVariationIndex(i);
				Assert.InRange(nVariation, 0, oTopping.m_nVariations - 1);
				Assert.Equal(oTopping.m_variationSpriteNames[nVariation], table.GetToppingSprite(i, nVariation));
				picked.Add(nVariation);
			}
			// Every variation turned up at least once.
			Assert.Equal(oTopping.m_nVariations, picked.Count);
		}
	}
}

public class FroyoRulesTests : IDisposable
{
	private Froyo m_froyo;
	private List<string> m_events = new List<string>();

	/// <summary>
	/// A bare Froyo on a fresh object after the reset; tests reach it only through events sent with
	/// Send.
	/// </summary>
	public FroyoRulesTests()
	{
		EngineLoop.Reset();
		m_froyo = new GameObject("froyo").AddComponent<Froyo>();
		EventSystem.Get().AddListener<FlavorAddedEvent>(OnFlavorAdded);
		EventSystem.Get().AddListener<FlavorAddFailedEvent>(OnFlavorAddFailed);
		EventSystem.Get().AddListener<FlavorRemovedEvent>(OnFlavorRemoved);
		EventSystem.Get().AddListener<ToppingAddedEvent>(OnToppingAdded);
		EventSystem.Get().AddListener<ToppingRemovedEvent>(OnToppingRemoved);
	}

	public void Dispose()
	{
		EventSystem.Get().RemoveListener<FlavorAddedEvent>(OnFlavorAdded);
		EventSystem.Get().RemoveListener<FlavorAddFailedEvent>(OnFlavorAddFailed);
		EventSystem.Get().RemoveListener<FlavorRemovedEvent>(OnFlavorRemoved);
		EventSystem.Get().RemoveListener<ToppingAddedEvent>(OnToppingAdded);
		EventSystem.Get().RemoveListener<ToppingRemovedEvent>(OnToppingRemoved);
		EngineLoop.Reset();
	}

	/// <summary>
	/// Each handler appends a short line, so a test compares one ordered list of everything that
	/// was raised.
	/// </summary>
	private void OnFlavorAdded(FlavorAddedEvent e) { m_events.Add("flavor " + e.m_nFlavorIndex + " swirl " + e.m_nSwirlIndex); }
	private void OnFlavorAddFailed(FlavorAddFailedEvent e) { m_events.Add("full"); }
	private void OnFlavorRemoved(FlavorRemovedEvent e) { m_events.Add("removed swirl " + e.mSwirlIndex); }
	private void OnToppingAdded(ToppingAddedEvent e) { m_events.Add("topping " + e.m_nToppingNumber); }
	private void OnToppingRemoved(ToppingRemovedEvent e) { m_events.Add("topping removed"); }

	private static void Send(GameEvent e) { EventSystem.Get().Dispatch(e); }
	/// <summary>
	/// A placeholder item; these tests only count items, so its values do not matter.
	/// </summary>
	private static PlacedItem Item() { return new PlacedItem(0, Vector3.zero, 0.0f); }

	[Fact]
	public void FlavorsStopAtFourSwirlsNumberedFromZero()
	{
		// Five flavors, 5 to 9: swirls 0 to 3 take the first four, flavor 9 fails with "full",
		// then one removal takes swirl 3, leaving three.
		for (int i = 5; i < 10; i++)
			Send(new FlavorSelectedEvent(i));
		Send(new FlavorRemoveRequestEvent());

		Assert.Equal(new[] { "flavor 5 swirl 0", "flavor 6 swirl 1", "flavor 7 swirl 2", "flavor 8 swirl 3", "full", "removed swirl 3" }, m_events);
		Assert.Equal(3, m_froyo.mFlavors.Count);
	}

	[Fact]
	public void ToppingsAreNumberedInOrderPushedOnceAndAllRemovedByTheUndoLoop()
	{
		// Toppings are numbered 0, 1, 2 in the order they arrive.
		for (int i = 0; i < 3; i++)
			Send(new ToppingSelectedEvent(Item()));
		Assert.Equal(3, m_froyo.mToppings.Count);

		// Removes until empty, then once more; the extra request on an empty list raises no event,
		// so the log holds exactly three removals.
		while (m_froyo.mToppings.Count > 0)
			Send(new ToppingRemoveRequestEvent());
		Send(new ToppingRemoveRequestEvent());

		Assert.Equal(new[] { "topping 0", "topping 1", "topping 2", "topping removed", "topping removed", "topping removed" }, m_events);
	}

	[Fact]
	public void WeightCountsFlavorsToppingsAndExtrasOnly()
	{
		Send(new FlavorSelectedEvent(0));
		Send(new FlavorSelectedEvent(1));
		for (int i = 0; i < 10; i++)
			Send(new ToppingSelectedEvent(Item()));
		Send(new ExtraSelectedEvent(Item()));
		// The spoon and letter are sent as well, so the expected 4.05 must hold with them present
		// alongside two flavors, ten toppings and one extra.
		Send(new SpoonSelectedEvent(Item()));
		Send(new FontSelectedEvent(Item()));

		Assert.Equal(4.05f, m_froyo.CalcWeight(), 3);
	}

	[Fact]
	public void NewFroyoClearsEverything()
	{
		// Cup 3 and background 5 are non-default values, so the reset below is visible.
		Send(new CupSelectedEvent(3));
		Send(new BackgroundSelectedEvent(5));
		Send(new FlavorSelectedEvent(0));
		Send(new ToppingSelectedEvent(Item()));
		Send(new ExtraSelectedEvent(Item()));
		Send(new SpoonSelectedEvent(Item()));
		Send(new FontSelectedEvent(Item()));
		Assert.True(m_froyo.m_nCupIndex == 3 && m_froyo.m_nBGIndex == 5 && m_froyo.mSpoons.Count == 1 && m_froyo.mFont.Count == 1);

		// One MakeNewFroyoEvent sets the cup back to -1 and the background to its default index,
		// empties all five lists and brings the weight to 0.
		Send(new MakeNewFroyoEvent());

		Assert.Equal(-1, m_froyo.m_nCupIndex);
		Assert.Equal(backgroundsdata.DefaultBackgroundIndex, m_froyo.m_nBGIndex);
		Assert.Empty(m_froyo.mFlavors);
		Assert.Empty(m_froyo.mToppings);
		Assert.Empty(m_froyo.mExtras);
		Assert.Empty(m_froyo.mSpoons);
		Assert.Empty(m_froyo.mFont);
		Assert.Equal(0.0f, m_froyo.CalcWeight());
	}
}
