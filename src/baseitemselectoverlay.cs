using UnityEngine;

/// <summary>
/// Base of the item selection steps: fills the grid from a catalogue, opens the shop for a locked
/// item, goes on to the next step through Next and back through the back button or key.
/// </summary>
public class baseitemselectoverlay : UIScreen
{
	public UIButton		nextButton;
	public UIButton		undoButton;
	public GameObject	froyoPlacementMarker;
	public GameObject	gridRoot;
	public GameObject	gridItemPrefab;

	/// <summary>
	/// Label of the confirming alert button; the alert reports the clicked label, so handlers
	/// compare against this.
	/// </summary>
	protected const string YesString = "Yes!";

	/// <summary>
	/// Index of the chosen catalogue entry, -1 while none is chosen.
	/// </summary>
	protected int m_nSelectedIndex = -1;

	/// <summary>
	/// While the shop opened from here is up, the back key belongs to the shop.
	/// </summary>
	private bool m_bShopShowing = false;

	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<EscButtonPressed>( OnEscButtonPressed );
		EventSystem.Get().AddListener<ShopScreenDismissed>( OnShopScreenDismissed );
	}

	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<EscButtonPressed>( OnEscButtonPressed );
		EventSystem.Get().RemoveListener<ShopScreenDismissed>( OnShopScreenDismissed );
	}

	protected override void StartInternal()
	{
		base.StartInternal();

		if( froyoPlacementMarker != null )
		{
			EventSystem.Get().Dispatch( new MoveFroyoEvent( froyoPlacementMarker ) );
		}
	}

	/// <summary>
	/// One grid item per catalogue entry, named by its index; its button message comes back to
	/// OnGridItemClicked here.
	/// </summary>
	protected void PopulateGrid( ItemList oList, int nSelectedIndex, bool bMakePixelPerfect )
	{
		for( int i = 0; i < oList.GetItemCount(); ++i )
		{
			GameObject itemObj = NGUITools.AddChild( gridRoot, gridItemPrefab );
			itemObj.name = i.ToString();

			griditem item = itemObj.GetComponent<griditem>();
			item.Setup( oList.GetItem( i ), i, uiSystem, bMakePixelPerfect );

			UIButtonMessage msg = itemObj.GetComponent<UIButtonMessage>();
			if( msg != null )
			{
				msg.target = gameObject;
			}
		}

		UITable table = gridRoot.GetComponent<UITable>();
		if( table != null )
		{
			table.repositionNow = true;
		}

		m_nSelectedIndex = nSelectedIndex;
	}

	private void OnGridItemClicked( GameObject itemObj )
	{
		griditem item = itemObj.GetComponent<griditem>();

		if( unlockabledata.IsPackageUnlocked( item.oItemData.m_ePackage ) )
		{
			m_nSelectedIndex = item.itemIndex;
			ItemSelected( item.oItemData );
		}
		else
		{
			m_bShopShowing = true;
			shopscreen.m_eFeaturedPackage = item.oItemData.m_ePackage;
			uiSystem.AddOverlay( "shopoverlay" );
		}
	}

	protected virtual void ItemSelected( ItemData oItem )
	{
	}

	protected void EnableNextButton( bool bEnable )
	{
		if( nextButton != null )
		{
			nextButton.isEnabled = bEnable;
		}
	}

	protected virtual int GetNumAddedItems()
	{
		return 0;
	}

	protected void CheckUndoButtonEnabled()
	{
		OnCheckUndoButtonEnabled();
	}

	protected virtual void OnCheckUndoButtonEnabled()
	{
		if( undoButton != null )
		{
			undoButton.isEnabled = GetNumAddedItems() > 0;
		}
	}

	private void OnNextButtonPressed()
	{
		StartOutro();
	}

	protected override void OutroDone()
	{
		EventSystem.Get().Dispatch( new CurrentStepCompleteEvent() );
	}

	private void OnShopScreenDismissed( ShopScreenDismissed e )
	{
		m_bShopShowing = false;
	}

	private void OnEscButtonPressed( EscButtonPressed e )
	{
		if( !m_bShopShowing )
		{
			OnBackButtonPresed();
		}
	}

	/// <summary>
	/// Leaves at once, without the outro. Subclasses that would lose added items ask first and call
	/// this base once confirmed.
	/// </summary>
	protected virtual void OnBackButtonPresed()
	{
		BackButtonPressed();
		EventSystem.Get().Dispatch( new ReturnToPreviousStepEvent() );
	}

	protected virtual void BackButtonPressed()
	{
	}
}
