/*
 * Cup picker. The grid opens on the stored cup index, the next button is enabled only once a cup
 * is chosen, and selecting a cup broadcasts its index with a sound.
 */
using UnityEngine;

public class cupselectoverlay : baseitemselectoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	protected override void StartInternal()
	{
		base.StartInternal();
		PopulateGrid( FroyoApp.cupTable, Froyo.Get().m_nCupIndex, false );
		
		// A negative selected index means no cup is chosen yet, so the next button stays disabled.
		EnableNextButton( m_nSelectedIndex >= 0 );
	}
	
	protected override void ItemSelected( ItemData oItem )
	{
		EnableNextButton( true );	
		EventSystem.Get().Dispatch( new CupSelectedEvent( m_nSelectedIndex ) );
		audiomanager.PlayClip("whoosh");
	}
	
	// Called from froyo machine object
	private void OnFroyoMachineHandleClicked()
	{
	}
}
