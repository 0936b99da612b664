/*
 * Letter placement screen built on the touch-adjust base. Each accepted placement is dispatched as
 * a PlacedItem in a FontSelectedEvent. Added and removed events keep the draw depth and the undo
 * button in step, and undo asks for the last letter to be removed. Pressing back while letters
 * exist shows an Android alert, and a yes removes every letter and then goes back.
 */
using UnityEngine;

public class fontselectoverlay : basemultitouchadjustoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<FontAddedEvent>( OnFontAddedEvent );
		EventSystem.Get().AddListener<FontRemovedEvent>( OnFontRemovedEvent );
		
		// The alert handler is attached only while the overlay is enabled, so replies are handled
		// only then.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<FontAddedEvent>( OnFontAddedEvent );
		EventSystem.Get().RemoveListener<FontRemovedEvent>( OnFontRemovedEvent );
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	protected override ItemData GetItemData( int nItemIndex )
	{
		return FroyoApp.fontTable.GetItem(nItemIndex);
	}
	
	protected override void StartInternal()
	{
		base.StartInternal();
		CheckUndoButtonEnabled();
		PopulateGrid( FroyoApp.fontTable, -1, false );
	}
	
	// Update the depth when an extra is added
	private void OnFontAddedEvent( FontAddedEvent e )
	{
		// For example, topping number 3 gives depth 4, so the next letter draws one level above
		// it.
		m_nDepth = e.m_nToppingNumber + 1;
		CheckUndoButtonEnabled();
	}
	
	private void OnFontRemovedEvent(FontRemovedEvent e)
	{
		// Lowers the depth by one so the next letter reuses the level the removed one freed.
		m_nDepth--;
		CheckUndoButtonEnabled();
	}
	
	// Create the empty placed item data for the locator
	protected override void OnAdjustAcceptInternal()
	{
		Vector3 localPos = extraScript.gameObject.transform.localPosition;
		
		// The index, local position, angle and scale all come from the item the player just
		// adjusted.
		PlacedItem item = new PlacedItem( m_nSelectedIndex, localPos, extraScript.m_fAngleAdjust, 
										  extraScript.m_fScaleAdjust, -1 );
		
		EventSystem.Get().Dispatch( new FontSelectedEvent( item ) );
	}	
	
	private void alertButtonClickedEvent( string positiveButton )
	{
		// Any other reply leaves the letters in place and keeps the screen open.
		if( positiveButton == YesString )
		{
			// remov all fonts
			while( GetNumAddedItems() > 0 )
				OnUndoPressed();
			
			// The count is now 0, so the override takes its base path instead of showing the alert
			// again.
			OnBackButtonPresed();
		}
	}
	
	protected override int GetNumAddedItems()
	{
		return Froyo.Get().mFont.Count;
	}

	// Called from UI	
	private void  OnUndoPressed()
	{
		EventSystem.Get().Dispatch( new FontRemoveRequestEvent() );
	}
	
	protected override void OnBackButtonPresed()
	{
		if( GetNumAddedItems() > 0 )
		{
			EtceteraAndroid.showAlert("Go Back?", "All letters will be removed", YesString, "No" ); 
		}
		else
		{
			base.OnBackButtonPresed();
		}
	}
}
