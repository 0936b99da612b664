using UnityEngine;

/// <summary>
/// This event is sent when a background is selected in the menu
/// </summary>
public class BackgroundSelectedEvent : GameEvent
{
    public int m_nItemIndex;
    /// <summary>
    /// Defaults to false. Froyo reads only m_nItemIndex and never this flag.
    /// </summary>
    public bool m_bPlaySound;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="nIndex"></param>
    public BackgroundSelectedEvent( int nIndex, bool bPlaySound = false )
    {
        m_nItemIndex = nIndex;
        m_bPlaySound = bPlaySound;
    }
}
