/*
 * Event payloads sent through EventSystem. One carries a target GameObject for the froyo
 * (weighoverlay sends its placement marker), one has no data, and one carries a swirl index and a
 * flavor index.
 */
using UnityEngine;

public class MoveFroyoEvent : GameEvent
{
	public GameObject m_pMoveToRoot;
	
	public MoveFroyoEvent(GameObject newRoot)
	{
		m_pMoveToRoot = newRoot;
	}
}

public class SwirlAnimDoneEvent : GameEvent
{
	public SwirlAnimDoneEvent()
	{
		
	}
}

public class StartSwirlEvent : GameEvent
{
	public int m_nSwirlIndex;
	public int m_nFlavorIndex;
	
	public StartSwirlEvent(int nSwirlIndex, int nFlavorIndex)
	{
		m_nSwirlIndex = nSwirlIndex;
		m_nFlavorIndex = nFlavorIndex;
	}
}
