/*
 * Base for item catalogs: callers read the count, then fetch items by an index below it.
 */
using UnityEngine;

public abstract class ItemList
{
	public abstract ItemData GetItem( int nItemIndex );
	public abstract int GetItemCount();
}
