/// <summary>
/// A spoon item that adds nothing to ItemData and passes all five values straight to the base
/// constructor.
/// </summary>
public class SpoonData : ItemData
{
	public SpoonData( string sIconSprite, string sIconAtlas, string sItemSprite, string sItemAtlas, unlockabledata.EPackage ePackage )
						: base( sIconSprite, sIconAtlas, sItemSprite, sItemAtlas, ePackage )
	{
	}
}
