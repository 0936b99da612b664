/*
 * Provides the extras catalog as a fixed static table. GetItem and GetItemCount both read the same
 * array, so list order is the index order callers see, and the count follows the array's length.
 * Each entry uses one name for both its icon sprite and its item sprite. Both of those sprites
 * come from the extras@2x atlas.
 */
using UnityEngine;

/// <summary>
/// Holds no per-instance state, so every instance returns the same items for the same index.
/// </summary>
public class extrasdata : ItemList {
    /// <summary>
    /// Static, so every extrasdata instance shares it. It holds 19 entries: indexes 0–10 are
    /// ePackage_Basic (muffins, waffles, orange slices, mint leaves, cookies) and indexes 11–18 are
    /// ePackage_Extras1 (the eight teddy cookies). Inserting or removing an entry shifts the index
    /// of every entry after it.
    /// </summary>
    public static ExtraData[] extrasData = new ExtraData[]
    {
		new ExtraData(  "muffin02", "extras@2x", "muffin02", "extras@2x",
					    unlockabledata.EPackage.ePackage_Basic
				        ),
        new ExtraData(	"muffin07", "extras@2x", "muffin07", "extras@2x",
					    unlockabledata.EPackage.ePackage_Basic
				        ),
        new ExtraData(	"waffle01", "extras@2x", "waffle01", "extras@2x",
					    unlockabledata.EPackage.ePackage_Basic
				        ),
        new ExtraData(	"waffle03", "extras@2x", "waffle03", "extras@2x",
					    unlockabledata.EPackage.ePackage_Basic
				        ),
        new ExtraData(  "orange slice_01", "extras@2x", "orange slice_01", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                        ),

        new ExtraData( "orange slice_02", "extras@2x", "orange slice_02", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),

        new ExtraData( "Mint Leaf_01", "extras@2x", "Mint Leaf_01", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),
        new ExtraData( "Mint Leaf_02", "extras@2x", "Mint Leaf_02", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),
        new ExtraData( "OREO COOKIE_001", "extras@2x", "OREO COOKIE_001", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),
        new ExtraData( "OREO COOKIE_002", "extras@2x", "OREO COOKIE_002", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),
        new ExtraData( "OREO COOKIE_004", "extras@2x", "OREO COOKIE_004", "extras@2x",
                        unlockabledata.EPackage.ePackage_Basic
                    ),

        new ExtraData( "teddy cookie_01", "extras@2x","teddy cookie_01","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                        ),
        new ExtraData( "teddy cookie_02", "extras@2x","teddy cookie_02","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_03", "extras@2x","teddy cookie_03","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_04", "extras@2x","teddy cookie_04","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_05", "extras@2x","teddy cookie_05","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_06", "extras@2x","teddy cookie_06","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_07", "extras@2x","teddy cookie_07","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
        new ExtraData( "teddy cookie_08", "extras@2x","teddy cookie_08","extras@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                    ),
    };

    /// <summary>
    /// Returns the table entry at that index, typed as ItemData. For example, GetItem(11) gives the
    /// entry named "teddy cookie_01" under ePackage_Extras1.
    /// </summary>
    public override ItemData GetItem( int nItemIndex )
    {
        // Has no range check of its own. Indexes outside 0 to GetItemCount() - 1, including
        // negative ones, throw IndexOutOfRangeException from the array.
        return extrasData[nItemIndex];
    }

    /// <summary>
    /// Equals the table length, which is 19 with the entries above, and counts every package alike.
    /// </summary>
    public override int GetItemCount()
    {
        return extrasData.Length;
    }
}
