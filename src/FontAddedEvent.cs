/*
 * Froyo sends this after pushing a font item; the number is its zero-based position.
 */
using UnityEngine;

public class FontAddedEvent : ToppingSelectedEvent
{
    public int m_nToppingNumber;

    public FontAddedEvent( PlacedItem oItem, int nToppingNumber ) : base( oItem )
    {
        m_nToppingNumber = nToppingNumber;
    }
}
