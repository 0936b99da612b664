using UnityEngine;

/// <summary>
/// This event is sent when a font is selected in the menu
/// </summary>
public class FontSelectedEvent : GameEvent
{
    /// <summary>
    /// Pushed onto Froyo's mFont stack. Lettering does not count toward CalcWeight.
    /// </summary>
    public PlacedItem m_oItem;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oItem"></param>
    public FontSelectedEvent( PlacedItem oItem )
    {
        m_oItem = oItem;
    }    
}
