using UnityEngine;

/// <summary>
/// This event is sent when an extra is selected in the menu
/// </summary>
public class ExtraSelectedEvent : GameEvent
{
    /// <summary>
    /// Pushed onto Froyo's extras stack. Each extra adds 0.32 to CalcWeight.
    /// </summary>
    public PlacedItem m_oItem;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oItem"></param>
    public ExtraSelectedEvent( PlacedItem oItem )
    {
        m_oItem = oItem;
    }    
}
