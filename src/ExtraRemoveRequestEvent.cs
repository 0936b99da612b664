/*
 * Froyo pops the latest extra on this, and ignores it when none exist.
 */
using UnityEngine;

public class ExtraRemoveRequestEvent : GameEvent
{
    public ExtraRemoveRequestEvent()
    {

    }
}
