/*
 * Lists one item per character of a fixed string, in string order.
 */
using UnityEngine;

public class freakomixdata : ItemList {
	private static string charactersAvailable = "ABCDEFGHIJKLMNOPQRSTUVWXYZ123456789:;\"!@#$*";
	
	public override ItemData GetItem( int nItemIndex )
	{
		// The item sprite is the single character at that index in the Freakomix atlas, and both
		// icon fields stay empty.
		return new ItemData( string.Empty, string.Empty, charactersAvailable[nItemIndex].ToString(), "Freakomix",
				unlockabledata.EPackage.ePackage_Basic );
	}
	
	public override int GetItemCount()
	{
		return charactersAvailable.Length;
	}
}
