/*
 * Froyo sends this only after an extra was actually popped.
 */
using UnityEngine;

public class ExtraRemovedEvent : GameEvent
{
    public ExtraRemovedEvent()
    {

    }
}
