/*
 * Provides the spoon catalog as a static SpoonData table read by index. GetItem and GetItemCount
 * both use the same array, so entry order is the index callers see, and adding or removing an
 * entry moves every later index. Entries are grouped by package: ePackage_Basic first, then
 * ePackage_Extras1, then ePackage_CartoonSpoons. Every icon comes from the spoons_icons2@2x atlas,
 * while the item sprite atlas depends on the group.
 */
using UnityEngine;

/// <summary>
/// Holds no per-instance state, so any instance gives the same results as any other. Changes to the
/// table are seen through every instance at once.
/// </summary>
public class spoonsdata : ItemList {

    /// <summary>
    /// Holds 42 entries. Indexes 0–3 are the ePackage_Basic "Plastic spoon" items in spoons4@2x.
    /// Indexes 4–15 are the ePackage_Extras1 wood and lowercase "plastic spoon" items in spoons@2x.
    /// Indexes 16–41 are the ePackage_CartoonSpoons items, back in spoons4@2x. Names that differ
    /// only by letter case are separate strings in different atlases. Icon and item suffixes do not
    /// always match; for example, icon "icons_Ghost spoon_03" pairs with item "Ghost spoon_01".
    /// Always take both names from the same entry.
    /// </summary>
    public static SpoonData[] spoonsData = new SpoonData[]
    {
        new SpoonData( "icons_Plastic spoon_01", "spoons_icons2@2x",
            "Plastic spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_Basic
            ),


        new SpoonData( "icons_Plastic spoon_02", "spoons_icons2@2x",
				    "Plastic spoon_02", "spoons4@2x",
                    unlockabledata.EPackage.ePackage_Basic
                    ),

        new SpoonData(  "icons_Plastic spoon_03", "spoons_icons2@2x",
				        "Plastic spoon_03", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_Basic
                        ),

        new SpoonData(  "icons_Plastic spoon_04", "spoons_icons2@2x", 
				        "Plastic spoon_04", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_Basic
                        ),


		new SpoonData(	"icons_wood spoon_02", "spoons_icons2@2x",
				        "wood spoon_02", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_plastic spoon_01", "spoons_icons2@2x",
				        "plastic spoon_01", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_plastic spoon_02", "spoons_icons2@2x",
				        "plastic spoon_02", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_plastic spoon_03", "spoons_icons2@2x",
				        "plastic spoon_03", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                        ),

        new SpoonData(  "icons_plastic spoon_04", "spoons_icons2@2x",
				        "plastic spoon_04", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_plastic spoon_05", "spoons_icons2@2x",
				        "plastic spoon_05", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
						),
        new SpoonData(  "icons_plastic spoon_06", "spoons_icons2@2x",
				        "plastic spoon_06", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),
        new SpoonData(  "icons_plastic spoon_07", "spoons_icons2@2x",
				        "plastic spoon_07", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
				        ),
        new SpoonData(  "icons_plastic spoon_08", "spoons_icons2@2x",
				        "plastic spoon_08", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_plastic spoon_09", "spoons_icons2@2x",
				        "plastic spoon_09", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_wood spoon_01", "spoons_icons2@2x",
				        "wood spoon_01", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
					    ),

        new SpoonData(	"icons_wood spoon_03", "spoons_icons2@2x",
				        "wood spoon_03", "spoons@2x",
                        unlockabledata.EPackage.ePackage_Extras1
                        ),


        new SpoonData("icons_Heart spoon_01", "spoons_icons2@2x",
            "Heart spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),


        new SpoonData( "icons_Cat spoon_01", "spoons_icons2@2x",
				    "Cat spoon_01", "spoons4@2x",
                    unlockabledata.EPackage.ePackage_CartoonSpoons
                    ),

        new SpoonData(  "icons_Cow spoon_01", "spoons_icons2@2x",
				        "Cow spoon_01", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_CartoonSpoons
                        ),
        new SpoonData(  "icons_Doggy spoon_01", "spoons_icons2@2x", 
				        "Doggy spoon_01", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_CartoonSpoons
                        ),
        new SpoonData(  "icons_Duck spoon_01", "spoons_icons2@2x",
                        "Duck spoon_01", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_CartoonSpoons
                        ),
        new SpoonData(  "icons_Chopsticks spoon_01", "spoons_icons2@2x",
                        "Chopsticks spoon_01", "spoons4@2x",
                        unlockabledata.EPackage.ePackage_CartoonSpoons
                        ),

        new SpoonData("icons_Ghost spoon_03", "spoons_icons2@2x",
            "Ghost spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),

        new SpoonData("icons_Ghost spoon_02", "spoons_icons2@2x",
            "Ghost spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Ghost spoon_01", "spoons_icons2@2x",
            "Ghost spoon_03", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Heart spoon_02", "spoons_icons2@2x",
            "Heart spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Ninja spoon_01", "spoons_icons2@2x",
            "ninjia spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Pumpkins spoon_02", "spoons_icons2@2x",
            "Pumpkins spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Pumpkins spoon_01", "spoons_icons2@2x",
            "Pumpkins spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Pumpkins spoon_03", "spoons_icons2@2x",
            "Pumpkins spoon_03", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Star spoon_01", "spoons_icons2@2x",
            "Star spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Sunflower spoon_01", "spoons_icons2@2x",
            "Sunflower  spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_Teddy spoon_01", "spoons_icons2@2x",
            "Teddy spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_UK spoon_02", "spoons_icons2@2x",
            "UK spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_UK spoon_03", "spoons_icons2@2x",
            "UK spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_UK spoon_04", "spoons_icons2@2x",
            "UK spoon_03", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_UK spoon_01", "spoons_icons2@2x",
            "UK spoon_04", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_USA spoon_01", "spoons_icons2@2x",
            "USA spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),

        new SpoonData("icons_USA spoon_02", "spoons_icons2@2x",
            "USA spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_AUS spoon_01", "spoons_icons2@2x",
            "AUS spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_CAN spoon_01", "spoons_icons2@2x",
            "CAN spoon_01", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
        new SpoonData("icons_CAN spoon_02", "spoons_icons2@2x",
            "CAN spoon_02", "spoons4@2x",
            unlockabledata.EPackage.ePackage_CartoonSpoons
            ),
    };

    /// <summary>
    /// Returns the table entry as its ItemData base; SpoonData adds no fields, so nothing is lost.
    /// For example, GetItem(4) returns the entry with icon "icons_wood spoon_02", item atlas
    /// spoons@2x and package ePackage_Extras1, while GetItem(16) returns the first
    /// ePackage_CartoonSpoons entry, "Heart spoon_01".
    /// </summary>
    public override ItemData GetItem( int nItemIndex )
    {
        // Has no range check of its own. Indexes outside 0 to GetItemCount() - 1, including
        // negative ones, throw IndexOutOfRangeException from the array.
        return spoonsData[nItemIndex];
    }

    /// <summary>
    /// Reports the table length, which is 42 with the entries above. It is the exclusive upper
    /// bound for any loop over GetItem.
    /// </summary>
    public override int GetItemCount()
    {
        // Counts every entry whatever its package, so entries from all three packages are
        // included; no filtering by m_ePackage is done here.
        return spoonsData.Length;
    }
}
