/*
 * Holds a fixed static table of background entries and serves them by position through the
 * ItemList overrides, which index straight into the array. Entries are grouped by package in array
 * order: three basic, five extras, then eleven party backgrounds, 19 in all. Reordering or
 * inserting entries changes which background a given index selects. Every entry names its icon in
 * the same icon atlas and leaves the item atlas empty.
 */
using UnityEngine;

public class backgroundsdata : ItemList
{
	
    /// <summary>
    /// Index into backgroundData, so 0 selects the first basic entry, bg-greentile. It is a public
    /// static field and not readonly, so any code can change it at runtime, and the new value is
    /// seen everywhere.
    /// </summary>
    public static int  DefaultBackgroundIndex = 0;
    /// <summary>
    /// Static, so every backgroundsdata instance shares this one array; its entries are built once,
    /// when the class is first used.
    /// </summary>
    public static BackgroundData[] backgroundData =
		                           {
		// basic
  new BackgroundData("icon_bg-greentile", "bg_icons@2x",
                     "bg-greentile", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new BackgroundData("icon_foryo2_BG_012", "bg_icons@2x",
                     "bg-froyo1", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new BackgroundData("icon_bg-bluegreen", "bg_icons@2x",
                     "bg-bluegreen", string.Empty, unlockabledata.EPackage.ePackage_Basic),
		// extras
  new BackgroundData("icon_bg-browntile", "bg_icons@2x",
                     "bg-browntile", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new BackgroundData("icon_bg-hexmarble", "bg_icons@2x",
                     "bg-hexmarble", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new BackgroundData("icon_bg-orangetile", "bg_icons@2x",
                     "bg-orangetile", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new BackgroundData("icon_bg-rainbowtile", "bg_icons@2x",
                     "bg-rainbowtile", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new BackgroundData("icon_bg-woodglass", "bg_icons@2x",
                     "bg-woodglass", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
		// party
  new BackgroundData("icon_foryo2_BG_001", "bg_icons@2x",
                     "foryo2_BG_001", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_002", "bg_icons@2x",
                     "foryo2_BG_002", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_003", "bg_icons@2x",
                     "foryo2_BG_003", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_004", "bg_icons@2x",
                     "foryo2_BG_004", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_005", "bg_icons@2x",
                     "foryo2_BG_005", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_006", "bg_icons@2x",
                     "foryo2_BG_006", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_007", "bg_icons@2x",
                     "foryo2_BG_007", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_008", "bg_icons@2x",
                     "foryo2_BG_008", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_009", "bg_icons@2x",
                     "foryo2_BG_009", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_010", "bg_icons@2x",
                     "foryo2_BG_010", string.Empty, unlockabledata.EPackage.ePackage_PartyBG),
  new BackgroundData("icon_foryo2_BG_011", "bg_icons@2x",
                     "foryo2_BG_011", string.Empty, unlockabledata.EPackage.ePackage_PartyBG)
                                   };
	
	/// <summary>
	/// Returns the entry at nItemIndex with no range check, so an index below 0 or at or above
	/// GetItemCount(), such as 19, throws IndexOutOfRangeException. The result is typed as
	/// ItemData, so code that needs BackgroundData must cast it.
	/// </summary>
	public override ItemData GetItem (int nItemIndex)
	{
		// For example, index 3 is the first extras background, bg-browntile, because the three
		// basic entries fill 0 to 2; index 8 is the first party background.
		return backgroundData[nItemIndex];
	}
	
	/// <summary>
	/// Valid indices for GetItem run from 0 to this value minus one, which is 0 to 18 for the table
	/// above.
	/// </summary>
	public override int GetItemCount ()
	{
		return backgroundData.Length;
	}

}
