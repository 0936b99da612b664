using UnityEngine;

/// <summary>
/// A Froyo Placed item - this is the instance of a specific items placement, as always with the player
/// Froyo Fun. NOT recallable from a UID afterwards - use the DefaultItemTable and this struct to
/// inform the placement of things in froyo.
/// </summary>
public class PlacedItem
{
    public Vector3 m_vPos;
    public int m_nItemIndex;
    public int m_nItemVariation;
    public float m_fRotation;
    public float m_fScale;

    /// <summary>
    /// A reference type, so Froyo's stacks hold this instance and edits after pushing change the
    /// stored item. Scale defaults to 1 and variation to -1.
    /// </summary>
    public PlacedItem( int nIndex, Vector3 vPos, float fRotation, float fScale = 1.0f, int nVariation = -1 )
    {
        m_vPos = vPos;
        m_nItemIndex = nIndex;
        m_nItemVariation = nVariation;
        m_fRotation = fRotation;
        m_fScale = fScale;
    }
}
