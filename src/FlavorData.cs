/*
 * Describes a flavor. The strip name fills the base item sprite slot, and four swirl sprite names
 * are stored in order at indexes 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;


public class FlavorData : ItemData
{
	public List<string> m_sSwirlNames = new List<string>();

	public FlavorData( string sIconSprite, string sIconAtlas, string sStripName, string sItemAtlas, 
					string swirl1, string swirl2, string swirl3, string swirl4,
					unlockabledata.EPackage ePackage ) 
						: base( sIconSprite, sIconAtlas, sStripName, sItemAtlas, ePackage )
	{
		m_sSwirlNames.Add( swirl1 );
		m_sSwirlNames.Add( swirl2 );
		m_sSwirlNames.Add( swirl3 );
		m_sSwirlNames.Add( swirl4 );
	}
}
