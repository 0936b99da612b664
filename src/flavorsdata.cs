/*
 * Provides the flavor catalog as a static FlavorData table and adds lookups for a flavor's swirl
 * and strip sprites. Every method indexes the same array, so a given flavor index means the same
 * entry in each call. Each flavor's icon comes from the flavor_icons@2x atlas, while its strip and
 * swirl names sit beside that flavor's own atlas name.
 */
using UnityEngine;

public class flavorsdata : ItemList {
	/// <summary>
	/// Holds 14 flavors: indexes 0–2 are ePackage_Basic and indexes 3–13 are ePackage_Extras1.
	/// Every entry names four swirls, so swirl indexes 0–3 are valid for each flavor.
	/// </summary>
	public static FlavorData[] flavorData = new FlavorData[]
	{
		new FlavorData("original", "flavor_icons@2x",
				"original_strip", "flavor_original@2x",
				"original_0", "original_1", "original_2", "original_3", unlockabledata.EPackage.ePackage_Basic),

		new FlavorData("Starwberry", "flavor_icons@2x",
				"strawberry_strip", "flavor_strawberry@2x",
				"strawberry_0", "strawberry_1", "strawberry_2", "strawberry_3", unlockabledata.EPackage.ePackage_Basic),

		new FlavorData("blueberry", "flavor_icons@2x",
				"blueberry_strip", "flavor_blueberry@2x",
				"blueberry_0", "blueberry_1", "blueberry_2", "blueberry_3", unlockabledata.EPackage.ePackage_Basic),

 		new FlavorData("kiwi", "flavor_icons@2x",
				"kiwi_strip", "flavor_kiwi@2x",
				"kiwi_0", "kiwi_1", "kiwi_2", "kiwi_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("chocolate", "flavor_icons@2x",
				"chocolate_strip", "flavor_chocolate@2x",
				"chocolate_0", "chocolate_1", "chocolate_2", "chocolate_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("cookies and creme", "flavor_icons@2x",
				"cookies and creme_strip", "flavor_cookiesandcreme@2x",
				"cookies and creme_0", "cookies and creme_1",  "cookies and creme_2",  "cookies and creme_3",  unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("guava", "flavor_icons@2x",
				"guava_strip", "flavor_guava@2x",
				"guava_0", "guava_1", "guava_2", "guava_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("grape", "flavor_icons@2x",
				"grape_strip", "flavor_grape@2x",
				"grape_0", "grape_1", "grape_2", "grape_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("mango", "flavor_icons@2x",
				"mango_strip", "flavor_mango@2x",
				"mango_0", "mango_1", "mango_2", "mango_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("peach", "flavor_icons@2x",
				"peach_strip", "flavor_peach@2x",
				"peach_0", "peach_1", "peach_2", "peach_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("watermelon", "flavor_icons@2x",
				"watermelon_strip", "flavor_watermelon@2x",
				"watermelon_0", "watermelon_1", "watermelon_2", "watermelon_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("honey", "flavor_icons@2x",
				"honey_strip", "flavor_honey@2x",
				"honey_0", "honey_1", "honey_2", "honey_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("green tea", "flavor_icons@2x",
				"green tea_strip", "flavor_greentea@2x",
				"green tea_0", "green tea_1", "green tea_2", "green tea_3", unlockabledata.EPackage.ePackage_Extras1),

		new FlavorData("pina colada", "flavor_icons@2x",
				"pina colada_strip", "flavor_pinacolada@2x",
				"pina colada_0", "pina colada_1", "pina colada_2", "pina colada_3", unlockabledata.EPackage.ePackage_Extras1)
	};
	
	public override ItemData GetItem( int nItemIndex )
	{
		// Indexes outside 0–13 throw IndexOutOfRangeException from the array.
		return flavorData[nItemIndex];
	}
	
	public override int GetItemCount()
	{
		// Returns 14 with the table above.
		return flavorData.Length;
	}

	/// <summary>
	/// Picks the swirl name by position in the flavor's list. For example, GetSwirlSprite(2, 1)
	/// returns "blueberry_1". A swirl index outside 0–3 throws ArgumentOutOfRangeException from
	/// List&lt;T&gt;.
	/// </summary>
	public string GetSwirlSprite( int nFlavorIndex, int nSwirlIndex )
	{
		return flavorData[nFlavorIndex].m_sSwirlNames[nSwirlIndex];
	}

	/// <summary>
	/// Returns the item sprite field, which the FlavorData constructor fills with the strip name.
	/// For example, GetStripSprite(0) returns "original_strip".
	/// </summary>
	public string GetStripSprite( int nFlavorIndex )
	{
		return flavorData[nFlavorIndex].m_sItemSprite;
	}
}
