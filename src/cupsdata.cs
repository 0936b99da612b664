/*
 * Holds a fixed static table of cup entries and serves them by position through the ItemList
 * overrides plus a typed GetCup accessor. Entries are grouped by package in array order: five
 * basic, eight extras, sixteen designer and ten fantasy cups, 39 in all. All three accessors index
 * the same array directly, so an index means the same cup through each of them, and reordering
 * entries changes which cup any index selects. Every entry uses the same icon atlas and leaves
 * both the item atlas and the back atlas empty. Most cups share the back sprite cup_back, but five
 * fantasy cups (LV3 001, 002, 003, 007 and 009) name a back of their own.
 */
using UnityEngine;

/// <summary>
/// Overrides the same GetItem and GetItemCount pair as backgroundsdata, so cups and backgrounds are
/// both reachable through an ItemList reference.
/// </summary>
public class cupsdata : ItemList
{
		// basic
  public static CupData[] cupData = {new CupData("icon_original", "cup-icons@2x",
                                                 "cup_original", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new CupData("icons_froyoparty_cups_01", "cup-icons@2x",
              "froyoparty_cups_01", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new CupData("icons_froyoparty_cups_02", "cup-icons@2x",
              "froyoparty_cups_02", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new CupData("icons_LV1001", "cup-icons@2x",
              "001_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Basic),
  new CupData("icons_LV1002", "cup-icons@2x",
              "002_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Basic),
		// extras
  new CupData("icons_froyoparty_cups_03", "cup-icons@2x",
              "froyoparty_cups_03", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_froyoparty_cups_04", "cup-icons@2x",
              "froyoparty_cups_04", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_froyoparty_cups_05", "cup-icons@2x",
              "froyoparty_cups_05", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_LV1003", "cup-icons@2x",
              "003_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_LV1004", "cup-icons@2x",
              "004_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_LV1005", "cup-icons@2x",
              "005_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_LV1006", "cup-icons@2x",
              "006_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
  new CupData("icons_LV1007", "cup-icons@2x",
              "007_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_Extras1),
		// designer cups 1
  new CupData("icon_hearts1", "cup-icons@2x",
              "cup_hearts1", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icon_leopard", "cup-icons@2x",
              "cup_leopard", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icon_balloon", "cup-icons@2x",
              "cup_balloon", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icon_bunny1", "cup-icons@2x",
              "cup_bunny1", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icon_cartoongreen", "cup-icons@2x",
              "cup_cartoongreen", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icon_zebra", "cup-icons@2x",
              "cup_zebra", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2001", "cup-icons@2x",
              "L2_001_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2002", "cup-icons@2x",
              "L2_002_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2003", "cup-icons@2x",
              "L2_003_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2004", "cup-icons@2x",
              "L2_004_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2005", "cup-icons@2x",
              "L2_005_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2006", "cup-icons@2x",
              "L2_006_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2007", "cup-icons@2x",
              "L2_007_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2008", "cup-icons@2x",
              "L2_008_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2009", "cup-icons@2x",
              "L2_009_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
  new CupData("icons_LV2010", "cup-icons@2x",
              "L2_010_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_DesignerCups),
		// fantasy cups
  new CupData("icons_LV3_001", "cup-icons@2x",
              "L3_001_front", string.Empty, "L3_001_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_002", "cup-icons@2x",
              "L3_002_front", string.Empty, "L3_002_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_003", "cup-icons@2x",
              "L3_003_front", string.Empty, "L3_003_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_004", "cup-icons@2x",
              "L3_004_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_005", "cup-icons@2x",
              "L3_005_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_006", "cup-icons@2x",
              "L3_006_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_007", "cup-icons@2x",
              "L3_007_front", string.Empty, "L3_007_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_008", "cup-icons@2x",
              "L3_008_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_009", "cup-icons@2x",
              "L3_009_front", string.Empty, "L3_009_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups),
  new CupData("icons_LV3_010", "cup-icons@2x",
              "L3_010_front", string.Empty, "cup_back", string.Empty, unlockabledata.EPackage.ePackage_FantasyCups)};
	
		/// <summary>
		/// Returns cupData[nItemIndex] typed as ItemData, with no range check, so an index of -1 or
		/// 39 throws IndexOutOfRangeException. Callers that need m_sCupBack or m_sCupBackAtlas
		/// should use GetCup, which needs no cast.
		/// </summary>
		public override ItemData GetItem(int nItemIndex)
		{
		// For example, index 5 gives the first extras cup, froyoparty_cups_03, because the five
		// basic cups fill indices 0 to 4.
		return cupData [nItemIndex];
		}
	
		/// <summary>
		/// Returns 39 for the table above; valid indices for both GetItem and GetCup run from 0 to
		/// this value minus one.
		/// </summary>
		public override int GetItemCount()
		{
		return cupData.Length;
		}
	
		/// <summary>
		/// Does the same lookup as GetItem but returns CupData, so the back sprite and back atlas
		/// can be read directly. It reads only the static array, yet it is an instance method, so
		/// calling it still needs a cupsdata instance.
		/// </summary>
		public CupData GetCup(int nItemIndex)
		{
		// For example, index 29 is the first fantasy cup, LV3_001, whose back is L3_001_back,
		// while index 32, LV3_004, uses the shared cup_back.
		return cupData [nItemIndex];
		}
}
