/*
 * Froyo pops the latest topping on this, and ignores it when none exist.
 */
using UnityEngine;

public class ToppingRemoveRequestEvent : GameEvent
{
    public ToppingRemoveRequestEvent()
    {

    }
}
