/*
 * Froyo pops the latest spoon on this, and ignores it when none exist.
 */
using UnityEngine;

public class SpoonRemoveRequestEvent : GameEvent
{
    public SpoonRemoveRequestEvent()
    {

    }
}
