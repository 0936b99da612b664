/// <summary>
/// Holds one item's icon sprite and item sprite names, each with its atlas name, plus the package
/// the item belongs to; subclasses add type-specific data.
/// </summary>
public class ItemData
{
	public string		m_sIconSprite;
	public string		m_sIconAtlas;
	public string		m_sItemSprite;
	public string	 	m_sItemAtlas;
	public unlockabledata.EPackage m_ePackage;
	
	public ItemData( string sIconSprite, string sIconAtlas, string sItemSprite, string sItemAtlas, unlockabledata.EPackage ePackage )
	{
		m_sIconSprite		= sIconSprite;
		m_sIconAtlas		= sIconAtlas;
		m_sItemSprite		= sItemSprite;
		m_sItemAtlas		= sItemAtlas;
		m_ePackage 			= ePackage;
	}
}
