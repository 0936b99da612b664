/*
 * Froyo resets the cup, the background and every stack when this arrives.
 */
using UnityEngine;

public class MakeNewFroyoEvent : GameEvent
{
    public MakeNewFroyoEvent()
    {

    }
}
