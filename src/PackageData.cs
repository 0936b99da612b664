/// <summary>
/// A package sold in the store: which content it unlocks, its store product id and its store icon.
/// </summary>
public class PackageData
{
	public unlockabledata.EPackage	m_ePackage;
	public string					m_sProductID;
	public string					m_sStoreIcon;

	public PackageData( unlockabledata.EPackage ePackage, string sProductID, string sStoreIcon )
	{
		m_ePackage		= ePackage;
		m_sProductID	= sProductID;
		m_sStoreIcon	= sStoreIcon;
	}
}
