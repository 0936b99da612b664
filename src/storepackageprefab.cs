/*
 * A store tile for one package: Setup shows the store icon and turns on just one of the buy or
 * owned markers, based on whether the package is unlocked when Setup runs. Setup must be called
 * again to show a later unlock.
 */
using UnityEngine;

public class storepackageprefab : MonoBehaviour
{
    public PackageData m_oPackage;
    public UISprite packageSprite;
    public UISprite buyItSprite;
    public UISprite ownItSprite;

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    public void Setup(PackageData oData)
    {
        m_oPackage = oData;
        packageSprite.spriteName = oData.m_sStoreIcon;

        bool bPackageUnlocked = unlockabledata.IsPackageUnlocked(oData.m_ePackage);
        if (buyItSprite != null)
        {
            NGUITools.SetActive(buyItSprite.gameObject, !bPackageUnlocked);
        }

        if (ownItSprite != null)
        {
            NGUITools.SetActive(ownItSprite.gameObject, bPackageUnlocked);            
        }
    }

}
