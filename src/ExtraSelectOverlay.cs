using UnityEngine;

/// <summary>
/// Extras screen: each accepted placement becomes a PlacedItem added to the froyo.
/// </summary>
public class extraselectoverlay : basemultitouchadjustoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<ExtraAddedEvent>( OnExtraAddedEvent );
		EventSystem.Get().AddListener<ExtraRemovedEvent>( OnExtraRemovedEvent );
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<ExtraAddedEvent>( OnExtraAddedEvent );
		EventSystem.Get().RemoveListener<ExtraRemovedEvent>( OnExtraRemovedEvent );
	}

	protected override ItemData GetItemData( int nItemIndex )
	{
		return FroyoApp.extrasTable.GetItem(nItemIndex);
	}
	
	protected override void StartInternal()
	{
		base.StartInternal();
		CheckUndoButtonEnabled();
		// No item is preselected here, hence -1.
		PopulateGrid( FroyoApp.extrasTable, -1, true );
	}
	
	// Update the depth when an extra is added
	private void OnExtraAddedEvent( ExtraAddedEvent e )
	{
		CheckUndoButtonEnabled();
		// A new extra draws one level above the last added one; removal lowers it by one.
		m_nDepth = e.m_nToppingNumber + 1;
	}
	
	// Create the empty placed item data for the locator
	protected override void OnAdjustAcceptInternal()
	{
		Vector3 localPos = extraScript.gameObject.transform.localPosition;
		
		// The position is local to the placement marker; the final -1 is passed unchanged.
		PlacedItem item = new PlacedItem( m_nSelectedIndex, localPos, extraScript.m_fAngleAdjust, 
										  extraScript.m_fScaleAdjust, -1 );
		
		EventSystem.Get().Dispatch( new ExtraSelectedEvent( item ) );
	}

	// Tell the froyo class to remove the last extra that was added
	private void OnUndoPressed()
	{
		EventSystem.Get().Dispatch( new ExtraRemoveRequestEvent() );
	}	

	private void OnExtraRemovedEvent(ExtraRemovedEvent e)
	{
		CheckUndoButtonEnabled();
		// Keeps the depth in step with the undo so the next extra reuses the freed level.
		m_nDepth--;
	}
	
	protected override int GetNumAddedItems()
	{
		return Froyo.Get().mExtras.Count;
	}
}
