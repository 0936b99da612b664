/*
 * Froyo sends this only after a spoon was actually popped.
 */
using UnityEngine;

public class SpoonRemovedEvent : GameEvent
{
    public SpoonRemovedEvent()
    {

    }
}
