/// <summary>
/// Background entry that passes its icon, item sprite, atlas names and package unchanged to
/// ItemData, adding nothing.
/// </summary>
public class BackgroundData : ItemData 
{
	public BackgroundData ( string sIconSprite
							   ,string sIconAtlas
							   ,string sItemSprite
							   ,string sItemAtlas
							   ,unlockabledata.EPackage ePackage
							   ) : base (sIconSprite, sIconAtlas, sItemSprite, sItemAtlas, ePackage)
	{
	}
}
