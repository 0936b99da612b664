using UnityEngine;

/// <summary>
/// This event is sent when a topping is selected in the menu
/// </summary>
public class ToppingSelectedEvent : GameEvent
{
    /// <summary>
    /// Froyo pushes this same instance, so later edits to it show in the stack.
    /// </summary>
    public PlacedItem m_oItem;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oItem"></param>
    public ToppingSelectedEvent( PlacedItem oItem )
    {
        m_oItem = oItem;
    }    
}
