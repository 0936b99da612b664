/*
 * Carries the popped swirl's index, which is the flavor count minus one before the pop.
 */
using UnityEngine;

public class FlavorRemovedEvent : GameEvent
{
    public int mSwirlIndex;

    public FlavorRemovedEvent(int nSwirlIndex )
    {
        mSwirlIndex = nSwirlIndex;
    }
}
