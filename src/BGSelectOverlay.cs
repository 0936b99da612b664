/*
 * Background picker. The grid opens with the stored background index selected, and choosing an
 * item broadcasts that index with sound. Going back restores the default background silently, but
 * only if a different one is current.
 */
using UnityEngine;

public class bgselectoverlay : baseitemselectoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	protected override void StartInternal()
	{
		base.StartInternal();
		PopulateGrid( FroyoApp.backgroundTable, Froyo.Get().m_nBGIndex, false );
	}
	
	protected override void ItemSelected( ItemData oItem )
	{
		EventSystem.Get().Dispatch( new BackgroundSelectedEvent( m_nSelectedIndex, true ) );
	}
	
	public override void StartOutro()
	{
		base.StartOutro();

		NGUITools.SetActive( nextButton.gameObject, false );
	}
	
	protected override void BackButtonPressed()
	{
		// Skips the event when the default is already current, which avoids a needless outro and
		// intro swap.
		if( Froyo.Get().m_nBGIndex != backgroundsdata.DefaultBackgroundIndex )
			EventSystem.Get().Dispatch( new BackgroundSelectedEvent( backgroundsdata.DefaultBackgroundIndex, false ) );
	}
}
