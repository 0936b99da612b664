/*
 * Froyo sends this only after a font item was actually popped.
 */
using UnityEngine;

public class FontRemovedEvent : GameEvent
{
    public FontRemovedEvent()
    {

    }
}
