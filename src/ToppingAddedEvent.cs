/*
 * Froyo sends this after pushing a topping; the number is its zero-based position.
 */
using UnityEngine;

public class ToppingAddedEvent : ToppingSelectedEvent
{
    public int m_nToppingNumber;

    public ToppingAddedEvent( PlacedItem oItem, int nToppingNumber ) : base( oItem )
    {
        m_nToppingNumber = nToppingNumber;
    }
}
