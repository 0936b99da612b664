/// <summary>
/// Cup entry that forwards icon, item and package data to ItemData and also keeps the sprite and
/// atlas for the cup's back.
/// </summary>
public class CupData : ItemData 
{
	public string m_sCupBack;
	public string m_sCupBackAtlas;
	
	public CupData ( string sIconSprite
					   ,string sIconAtlas
					   ,string sItemSprite
					   ,string sItemAtlas
					   ,string sCupBackSprite
					   ,string sCupBackAtlas
					   ,unlockabledata.EPackage ePackage
					   ) : base (sIconSprite, sIconAtlas, sItemSprite, sItemAtlas, ePackage)
	{
		m_sCupBack = sCupBackSprite;
		m_sCupBackAtlas = sCupBackAtlas;
	}
}
