using UnityEngine;

/// <summary>
/// This event is sent when a spoon is selected in the menu
/// </summary>
public class SpoonSelectedEvent : GameEvent
{
    /// <summary>
    /// Pushed onto Froyo's spoon stack. Spoons do not count toward CalcWeight.
    /// </summary>
    public PlacedItem m_oItem;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oItem"></param>
    public SpoonSelectedEvent( PlacedItem oItem )
    {
        m_oItem = oItem;
    }    
}
