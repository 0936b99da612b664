/*
 * A grid cell that shows an item's icon and/or a text label, plus a lock overlay. Setup stores the
 * item and fills in the visuals. While the cell is enabled, it listens for PackageUnlockedEvent
 * and checks the lock again.
 */
using UnityEngine;

public class griditem : MonoBehaviour
{
    public UISprite icon;
    public UILabel fontItem;
    public UISprite lockSprite;
    [HideInInspector]
    public int itemIndex;
    public ItemData oItemData = null;

    private void OnEnable()
    {
        EventSystem.Get().AddListener<PackageUnlockedEvent>(OnPackageUnlockedEvent);
    }

    private void OnDisable()
    {
        EventSystem.Get().RemoveListener<PackageUnlockedEvent>(OnPackageUnlockedEvent);
    }

    private void OnPackageUnlockedEvent(PackageUnlockedEvent e)
    {
        SetupLockSprite();
    }

    /// <summary>
    /// The lock shows only while the item's package is still locked. It reads oItemData, which
    /// starts null, so Setup must run before any unlock event reaches the cell.
    /// </summary>
    void SetupLockSprite()
    {
        if (lockSprite != null)
        {
            NGUITools.SetActive(lockSprite.gameObject, (unlockabledata.IsPackageUnlocked(oItemData.m_ePackage) == false));
        }
    }

    public void Setup(ItemData oData, int nItemIndex, UISystem uiSystem, bool bMakePixelPerfect = false)
    {
        oItemData = oData;
        itemIndex = nItemIndex;
        if (icon != null)
        {
            icon.atlas = uiSystem.GetAtlas(oData.m_sIconAtlas);
            icon.spriteName = oData.m_sIconSprite;
            // This is optional: it resizes the icon to the sprite's own pixel size instead of the
            // prefab's size.
            if (bMakePixelPerfect)
            {
                icon.MakePixelPerfect();
            }
        }

        if (fontItem != null)
        {
            // Text cells show the item's m_sItemSprite string as the label text.
            fontItem.text = oData.m_sItemSprite;
        }
        
        SetupLockSprite();
    }
}
