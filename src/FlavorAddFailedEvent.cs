/*
 * Froyo sends this when a flavor arrives but four swirls already exist.
 */
using UnityEngine;

public class FlavorAddFailedEvent : GameEvent
{
    public FlavorAddFailedEvent()
    {

    }
}
