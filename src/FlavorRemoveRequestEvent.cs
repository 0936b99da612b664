/*
 * Froyo pops the top flavor on this, and ignores it when empty.
 */
using UnityEngine;

public class FlavorRemoveRequestEvent : GameEvent
{
    public FlavorRemoveRequestEvent()
    {

    }
}
