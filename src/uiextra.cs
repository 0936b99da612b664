/*
 * A placed extra or text item. Setup sets the sprite or label, adds a depth offset, and applies a
 * uniform scale and an absolute rotation about z. The Place methods position it in world or local
 * space.
 */
using UnityEngine;

public class uiextra : MultiTouchAdjuster 
{
    public UILabel fontLabel;
    public UISprite extraSprite;

    public void Setup(ItemData oItem, int nDepth, float fAngle = 0.0f, float fScale = 1.0f)
    {
        if (extraSprite != null)
        {
            extraSprite.spriteName = oItem.m_sItemSprite;
            // The depth is added to the prefab's depth, so calling Setup twice adds the offset
            // twice.
            extraSprite.depth += nDepth;  
            extraSprite.MakePixelPerfect();
        }
        if (fontLabel != null)
        {
            fontLabel.text = oItem.m_sItemSprite;
        }

        gameObject.transform.localScale = new Vector3(fScale, fScale, 1.0f);
        
        // The rotation is reset first so fAngle is absolute. Like uispoon, which converts with
        // Deg2Rad, the angle is taken in radians.
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), fAngle);
    }

    public void PlaceWorld(Vector3 vPos)
    {
        // PlaceWorld sets z to 0, while PlaceLocal keeps the whole vector.
        gameObject.transform.position = new Vector3(vPos.x, vPos.y, 0.0f);
    }

    public void PlaceLocal(Vector3 vPos)
    {
        gameObject.transform.localPosition = vPos;
    }
}
