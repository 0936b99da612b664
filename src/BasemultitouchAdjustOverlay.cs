/*
 * Base for overlays that place an item by touch and then adjust it. A place press sets up the
 * uiextra child with the selected item's data at the touched world point, then enters instruction
 * mode, hiding both bars. Accept or cancel leaves that mode, and only accept calls
 * OnAdjustAcceptInternal. Subclasses supply GetItemData and that hook, and keep m_nDepth up to
 * date.
 */
using UnityEngine;

public class basemultitouchadjustoverlay : baseitemselectoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////

	public GameObject  	multitouchItemPrefab	= null;	
	public GameObject 	bottomBarButtons  		= null; 
	public GameObject 	multitouchInstructionsPrefab = null;
	public GameObject	topBarRoot				= null;	
	
	protected uiextra	extraScript 			= null;
	protected int 		m_nDepth;
	protected GameObject adjustInstructions 	= null;
	public GameObject placementInput 			= null;
	/// <summary>
	/// Mirrors instruction mode and blocks another place press until the player accepts or cancels.
	/// </summary>
	bool IsPlacing 								= false;
	
	
	
	private void ShowInstructions( bool bInstructions )
	{
		IsPlacing = bInstructions;
		// extraScript is used here before the null check below, so this needs StartInternal to
		// have created it.
		extraScript.AdjustmentsEnabled = bInstructions;
		NGUITools.SetActive( adjustInstructions, bInstructions );
		if( topBarRoot != null )
			NGUITools.SetActive( topBarRoot, !bInstructions );
		if( bottomBarButtons != null )
			NGUITools.SetActive( bottomBarButtons, !bInstructions );
		if( extraScript != null )
			NGUITools.SetActive( extraScript.gameObject, bInstructions );
	}
	
	protected override void StartInternal()
	{
		base.StartInternal();
		adjustInstructions = NGUITools.AddChild( gameObject, multitouchInstructionsPrefab );
		UIButtonMessage[] buttons = adjustInstructions.GetComponentsInChildren<UIButtonMessage>();
		foreach( UIButtonMessage  b in buttons )
		{
			// Points every button in the instructions prefab at this overlay, so their messages
			// reach the handlers here.
			b.target = this.gameObject;
		}
		
		GameObject extraGO = NGUITools.AddChild( froyoPlacementMarker, multitouchItemPrefab );
		extraScript = extraGO.GetComponentInChildren<uiextra>();
		// Starts out of instruction mode, with the bars visible and the instructions and
		// adjustable item inactive.
		ShowInstructions(false);
		
	}
	
	private void OnPlaceItemPressed()
	{
		if( IsPlacing )
			return;
		// A value of -1 means nothing is selected in the grid, and the press is then ignored.
		if( m_nSelectedIndex != -1 ) 
		{
			extraScript.ResetAdjustments();
			extraScript.Setup( GetItemData( m_nSelectedIndex ), m_nDepth, 0.0f, 1.0f );
			// Places the item at the world point of the UI camera's last raycast hit, which is
			// where the player touched.
			extraScript.PlaceWorld( UICamera.lastHit.point  );
			audiomanager.PlayClip("slurp");	
			ShowInstructions( true );
		}
	}
	
	private void OnPlaceExtraReleased()
	{
		if( IsPlacing )
			return;
	}
	
	protected virtual void OnAdjustAcceptInternal()
	{
		
	}
	
	// Override for child classes
	protected virtual ItemData GetItemData( int nItemIndex )
	{
		return null;
	}
	
	private void OnAdjustAccept()
	{
		ShowInstructions( false );
		OnAdjustAcceptInternal();
	}

	private void OnAdjustCanceled()
	{
		ShowInstructions( false );
	}
}
