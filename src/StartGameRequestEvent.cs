using UnityEngine;

/// <summary>
/// This event is sent when the player selects visit froyo from the main menu
/// </summary>
public class StartGameRequestEvent : GameEvent
{
    /// <summary>
    /// Carries no data, so the event type alone is the request.
    /// </summary>
    public StartGameRequestEvent()
    {

    }
}
