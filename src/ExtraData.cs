/// <summary>
/// Extra item entry that passes its icon, item sprite, atlas names and package unchanged to
/// ItemData.
/// </summary>
public class ExtraData : ItemData 
{
	public ExtraData ( string sIconSprite
							   ,string sIconAtlas
							   ,string sItemSprite
							   ,string sItemAtlas
							   ,unlockabledata.EPackage ePackage
							   ) : base (sIconSprite, sIconAtlas, sItemSprite, sItemAtlas, ePackage)
	{
	}
}
