/*
 * Froyo sends this only after a topping was actually popped.
 */
using UnityEngine;

public class ToppingRemovedEvent : GameEvent
{
    public ToppingRemovedEvent()
    {

    }
}
