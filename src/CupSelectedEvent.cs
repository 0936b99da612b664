using UnityEngine;

/// <summary>
/// This event is sent when a cup is selected in the menu
/// </summary>
public class CupSelectedEvent : GameEvent {
    /// <summary>
    /// Froyo copies this into m_nCupIndex, where -1 means no cup.
    /// </summary>
    public int m_nItemIndex;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="nCupIndex"></param>
    public CupSelectedEvent(int nCupIndex)
    {
        m_nItemIndex = nCupIndex;
    }   
}
