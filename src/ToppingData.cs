/*
 * A topping item that stores a variation count and an array of variation sprite names alongside
 * the base ItemData fields.
 */
using UnityEngine;

public class ToppingData : ItemData
{
	public int m_nVariations;
	public string[] m_variationSpriteNames;
	
	public ToppingData( string sIconSprite, string sIconAtlas,
					string sItemSprite, string sItemAtlas,
					int nVariations, string[] variationSpriteNames,
					unlockabledata.EPackage ePackage )
						: base( sIconSprite, sIconAtlas, sItemSprite, sItemAtlas, ePackage )
	{
		m_nVariations = nVariations;
		// The array reference is stored as given, so the caller's array and this field are the
		// same object.
		m_variationSpriteNames = variationSpriteNames;
	}
}
