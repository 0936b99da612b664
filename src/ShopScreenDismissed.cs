/*
 * Carries no data; shopscreen dispatches it once its outro is done.
 */
using UnityEngine;

public class ShopScreenDismissed : GameEvent
{
	public ShopScreenDismissed()
	{
	}
}
