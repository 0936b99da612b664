/*
 * Froyo sends this after pushing a flavor; the swirl index is its slot, 0 to 3.
 */
using UnityEngine;

public class FlavorAddedEvent : GameEvent
{
    public int m_nFlavorIndex;
    public int m_nSwirlIndex;

    public FlavorAddedEvent( int nFlavorIndex, int nSwirlIndex )
    {
        m_nFlavorIndex = nFlavorIndex;
        m_nSwirlIndex = nSwirlIndex;
    }
}
