using UnityEngine;

/// <summary>
/// Topping catalogue. Array order is the index: 0–3 Basic, 4–6 Extras1. Icons and items all come
/// from "toppings@2x". A topping with variations is drawn with one of its variation sprites, picked
/// at random for each placement.
/// </summary>
public class toppingsdata : ItemList
{
	public static ToppingData[] toppingData = new ToppingData[]
	{
		// basic
		new ToppingData( "icon_sprinkles", "toppings@2x", "sprinkles", "toppings@2x",
						3, new string[] { "sprinkles_01", "sprinkles_02", "sprinkles_03" },
						unlockabledata.EPackage.ePackage_Basic ),
		new ToppingData( "icon_cherry", "toppings@2x", "cherry", "toppings@2x",
						0, null,
						unlockabledata.EPackage.ePackage_Basic ),
		new ToppingData( "icon_chocolate chips", "toppings@2x", "chocolate chips", "toppings@2x",
						2, new string[] { "chocolate chips_01", "chocolate chips_02" },
						unlockabledata.EPackage.ePackage_Basic ),
		new ToppingData( "icon_strawberry", "toppings@2x", "strawberry", "toppings@2x",
						0, null,
						unlockabledata.EPackage.ePackage_Basic ),
		// extras
		new ToppingData( "icon_gummy bear", "toppings@2x", "gummy bear", "toppings@2x",
						3, new string[] { "gummy bear_red", "gummy bear_green", "gummy bear_yellow" },
						unlockabledata.EPackage.ePackage_Extras1 ),
		new ToppingData( "icon_mochi", "toppings@2x", "mochi", "toppings@2x",
						0, null,
						unlockabledata.EPackage.ePackage_Extras1 ),
		new ToppingData( "icon_almonds", "toppings@2x", "almonds", "toppings@2x",
						2, new string[] { "almonds_01", "almonds_02" },
						unlockabledata.EPackage.ePackage_Extras1 )
	};

	public override ItemData GetItem( int nItemIndex )
	{
		return toppingData[nItemIndex];
	}

	public override int GetItemCount()
	{
		return toppingData.Length;
	}

	/// <summary>
	/// A variation of -1 gives the topping's own item sprite.
	/// </summary>
	public string GetToppingSprite( int nToppingIndex, int nVariation )
	{
		if( nVariation == -1 )
		{
			return toppingData[nToppingIndex].m_sItemSprite;
		}

		return toppingData[nToppingIndex].m_variationSpriteNames[nVariation];
	}

	/// <summary>
	/// -1 when the topping has no variations.
	/// </summary>
	public int GetRandomVariationIndex( int nToppingIndex )
	{
		if( toppingData[nToppingIndex].m_nVariations <= 0 )
		{
			return -1;
		}

		return Random.Range( 0, toppingData[nToppingIndex].m_nVariations );
	}
}
