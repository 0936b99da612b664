/// <summary>
/// The store packages and their unlock state. Unlocks are kept in PreviewLabs.PlayerPrefs under the
/// package's product id, so they are read back from there after a restart.
/// </summary>
public static class unlockabledata
{
	/// <summary>
	/// Values are not indexes into packages. getPackage finds an entry by comparing m_ePackage, and
	/// Basic has no entry there.
	/// </summary>
	public enum EPackage
	{
		ePackage_Basic,
		ePackage_Extras1,
		ePackage_PartyBG,
		ePackage_DesignerCups,
		ePackage_FantasyCups,
		ePackage_CartoonSpoons,
		ePackage_UnlockAll
	}

	/// <summary>
	/// Every package but Basic, which is always unlocked and never sold.
	/// </summary>
	public static PackageData[] packages = new PackageData[]
	{
		new PackageData( EPackage.ePackage_Extras1,			"froyoparty.extras1",			"store_extras1" ),
		new PackageData( EPackage.ePackage_PartyBG,			"froyoparty.partybackgrounds",	"store_partybg" ),
		new PackageData( EPackage.ePackage_DesignerCups,	"froyoparty.designercups",		"store_designercups" ),
		new PackageData( EPackage.ePackage_FantasyCups,		"froyoparty.fantasycups",		"store_fantasycups" ),
		new PackageData( EPackage.ePackage_CartoonSpoons,	"froyoparty.cartoonspoons",		"store_cartoonspoons" ),
		new PackageData( EPackage.ePackage_UnlockAll,		"froyoparty.unlockall",			"store_unlockall" )
	};

	/// <summary>
	/// Linear search of packages. Gives null for Basic or for any value without an entry.
	/// </summary>
	public static PackageData getPackage( EPackage ePackage )
	{
		foreach( PackageData oPackage in packages )
		{
			if( oPackage.m_ePackage == ePackage )
			{
				return oPackage;
			}
		}

		return null;
	}

	/// <summary>
	/// Exact, case-sensitive match on the product id. Gives null when no package sells that id.
	/// </summary>
	public static PackageData getPackage( string sProductID )
	{
		foreach( PackageData oPackage in packages )
		{
			if( oPackage.m_sProductID == sProductID )
			{
				return oPackage;
			}
		}

		return null;
	}

	/// <summary>
	/// oPackage must not be null. The flag is flushed to storage before PackageUnlockedEvent is
	/// dispatched.
	/// </summary>
	public static void UnlockPackage( PackageData oPackage )
	{
		PreviewLabs.PlayerPrefs.SetInt( oPackage.m_sProductID, 1 );
		PreviewLabs.PlayerPrefs.Flush();

		EventSystem.Get().Dispatch( new PackageUnlockedEvent() );
	}

	/// <summary>
	/// Buying UnlockAll unlocks every package. For example, with only froyoparty.unlockall stored
	/// as 1, FantasyCups passes the UnlockAll check and gives true.
	/// </summary>
	public static bool IsPackageUnlocked( EPackage ePackage )
	{
		if( ePackage == EPackage.ePackage_Basic )
		{
			return true;
		}

		return IsBought( getPackage( EPackage.ePackage_UnlockAll ) ) || IsBought( getPackage( ePackage ) );
	}

	/// <summary>
	/// Reads the stored flags directly, so a bought UnlockAll counts. Gives false when no flag is
	/// set.
	/// </summary>
	public static bool IsAnyPackageUnlocked()
	{
		foreach( PackageData oPackage in packages )
		{
			if( IsBought( oPackage ) )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Goes through IsPackageUnlocked, so a bought UnlockAll alone makes this true.
	/// </summary>
	public static bool AreAllPackagesUnlocked()
	{
		foreach( PackageData oPackage in packages )
		{
			if( !IsPackageUnlocked( oPackage.m_ePackage ) )
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Only a stored 1 counts, and a missing key reads as 0. A null package, as getPackage gives
	/// for Basic, gives false.
	/// </summary>
	private static bool IsBought( PackageData oPackage )
	{
		return oPackage != null && PreviewLabs.PlayerPrefs.GetInt( oPackage.m_sProductID, 0 ) == 1;
	}
}
