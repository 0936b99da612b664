/*
 * Froyo sends this after pushing an extra; the number is its zero-based stack position.
 */
using UnityEngine;

public class ExtraAddedEvent : ToppingSelectedEvent
{
    public int m_nToppingNumber;

    public ExtraAddedEvent( PlacedItem oItem, int nToppingNumber ) : base( oItem )
    {
        m_nToppingNumber = nToppingNumber;
    }
}
