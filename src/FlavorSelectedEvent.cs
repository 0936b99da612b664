using UnityEngine;

/// <summary>
/// This event is sent when a flavor is selected
/// </summary>
public class FlavorSelectedEvent : GameEvent
{
    /// <summary>
    /// Froyo pushes this only while fewer than MAX_SWIRLS flavours are stacked.
    /// </summary>
    public int m_nFlavorIndex;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="nFlavorIndex"></param>
    public FlavorSelectedEvent( int nFlavorIndex )
    {
        m_nFlavorIndex = nFlavorIndex;
    }
}
