/*
 * Froyo sends this after pushing a spoon; the number is its zero-based position.
 */
using UnityEngine;

public class SpoonAddedEvent : SpoonSelectedEvent
{
    public int m_nSpoonNumber;

    public SpoonAddedEvent( PlacedItem oItem, int nSpoonNumber ) : base( oItem )
    {
        m_nSpoonNumber = nSpoonNumber;
    }
}
