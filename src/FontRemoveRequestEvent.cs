/*
 * Froyo pops the latest font item on this, and ignores it when none exist.
 */
using UnityEngine;

public class FontRemoveRequestEvent : GameEvent
{
    public FontRemoveRequestEvent()
    {

    }
}
