/*
 * Fills the froyo by dragging a machine handle. The drag maps touch height to one of six handle
 * sprites, and from index 2 on, with a flavor chosen, a FlavorSelectedEvent is sent. Each added
 * flavor plays the strip tween forward and then starts a swirl. When the swirl ends, the request
 * repeats if the handle is still down; otherwise the strip plays backward and the fill returns to
 * idle. Handle position also sets the global Time.timeScale, and alertShowing records which alert
 * a reply belongs to.
 */
using UnityEngine;

public class flavorselectoverlay : baseitemselectoverlay 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	public UIFilledSprite 				froyoStrip				= null;
	public UISprite 					handleSprite			= null;
	public GameObject					handleTopMarker			= null;
	public GameObject					handleBottomMarker		= null;
	
	/// <summary>
	/// Handle indices run from 0 to 5, which match the sprites taylor_handle_0 to taylor_handle_5.
	/// </summary>
	private int 						NUM_HANDLE_SPRITES 		= 6;
	
	/// <summary>
	/// Set to -1 while the handle is released, and ShouldFillFroyo reads it.
	/// </summary>
	private int							m_nHandleIndex			= -1;
	
	/// <summary>
	/// The flavor and swirl are copied when a fill starts, so a selection change during the
	/// animation cannot alter what StartSwirlEvent receives.
	/// </summary>
	private int 						m_nFillFlavor			= -1;
	private int 						m_nFillSwirl			= -1;
	
	private fillState					mFillState				= fillState.None;
	
	private AlertType					alertShowing			= AlertType.None;
	
	/// <summary>
	/// None means idle, Start means the strip is playing forward or swirls are running, and End
	/// means the strip is playing backward.
	/// </summary>
	private enum fillState { None, Start, End };
	
	/// <summary>
	/// Only one alert is shown at a time, a new one appears only in None, and any reply resets the
	/// value.
	/// </summary>
	private enum AlertType { None, NoFlavorSelected, BackButtonRemoveFlavors, FroyoFull };

	protected override void StartInternal()
	{
		base.StartInternal();
		CheckUndoButtonEnabled();
		PopulateGrid( FroyoApp.flavorTable, -1, false );
		mFillState = fillState.None;
		SetupHandle( 0 );
	}	
	
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<FlavorAddedEvent>( OnFlavorAddedEvent );
		EventSystem.Get().AddListener<SwirlAnimDoneEvent>( OnSwirlAnimDoneEvent );
		EventSystem.Get().AddListener<FlavorRemovedEvent>( OnFlavorRemovedEvent );
		EventSystem.Get().AddListener<FlavorAddFailedEvent>( OnFlavorAddFailedEvent );
		
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<FlavorAddedEvent>( OnFlavorAddedEvent );
		EventSystem.Get().RemoveListener<SwirlAnimDoneEvent>( OnSwirlAnimDoneEvent );
		EventSystem.Get().RemoveListener<FlavorRemovedEvent>( OnFlavorRemovedEvent );
		EventSystem.Get().RemoveListener<FlavorAddFailedEvent>( OnFlavorAddFailedEvent );
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	// Called from the handle UI object on drag
	private void OnFroyoMachineHandleDragged()
	{
		float fYPos			= UICamera.currentTouch.pos.y;
		
		float fTopY			= UICamera.currentCamera.WorldToScreenPoint( handleTopMarker.transform.position ).y;
		
		float fBottomY		= UICamera.currentCamera.WorldToScreenPoint( handleBottomMarker.transform.position ).y;
		
		// Clamping keeps fPct in the range 0 to 1.
		fYPos				= Mathf.Clamp( fYPos, fBottomY, fTopY );
		
		float fPct		= ( fYPos - fBottomY ) / ( fTopY - fBottomY );
		
		float fStep		= 1.0f / ( NUM_HANDLE_SPRITES - 1 );
		
		// For example, fStep is 0.2, so a touch 70% of the way up gives 0.7 / 0.2 = 3.5, which
		// truncates to 3 and flips to index 2, the first filling position. A touch at the very top
		// gives 5, which flips to 0.
		int nIndex		= (int)(fPct / fStep);
		
		// Flip the handle - sprite 0 is up and sprite 5 is down
		nIndex			= NUM_HANDLE_SPRITES - 1 - nIndex;
		m_nHandleIndex	= nIndex;
		
		SetupHandle( nIndex );
		
		// Only a drag from idle starts a fill; during a fill, OnSwirlAnimDoneEvent continues it.
		if( mFillState == fillState.None )
			CheckAddFlavor();
	}
	
	private void SetupHandle( int nHandleIndex )
	{
		string handleStr 	= "taylor_handle_" + nHandleIndex.ToString();
		handleSprite.spriteName	= handleStr;
		
		// Set the tween time scale, so the faster the handle 
		// is down, the faster the tween is
		if( mFillState == fillState.None )
		{
			// Time.timeScale is global, so while a fill runs every time-scaled animation speeds up
			// or slows down with the handle.
			Time.timeScale = 1.0f;
		}
		else if( ShouldFillFroyo() )
		{
			int nMin	= 2;
			int nMax	= NUM_HANDLE_SPRITES -1;
			
			// The condition reads m_nHandleIndex, but the fraction uses the argument. Index 2
			// gives 0, so 0.4; index 3 gives 1/3, so 1.1; index 5 gives 1, so 2.5. A fill with the
			// handle above index 2 leaves the scale unchanged.
			float fPct	= (float)(nHandleIndex - nMin)/(nMax - nMin);
			
			Time.timeScale =  Mathf.Lerp( 0.4f, 2.5f, fPct );
		}
	}
	
	private bool ShouldFillFroyo()
	{
		return (m_nHandleIndex >= 2);
	}
	
	private void OnFroyoHandleReleased()
	{
		// Releasing the handle does not stop a running fill; in that case OnStripDone resets the
		// handle sprite later.
		m_nHandleIndex = -1;
		if( mFillState == fillState.None )
			SetupHandle( 0 );
	}
	
	// Check to see if the froyo punch strip animation should be played
	private void CheckAddFlavor()
	{
		// User has no flavor selected
		if( ShouldFillFroyo() && ( m_nSelectedIndex < 0 ) )
		{
			if( alertShowing == AlertType.None )
			{
				alertShowing = AlertType.NoFlavorSelected;
				EtceteraAndroid.showAlert("No Flavor!", "You need to choose a flavor first", "Ok" ); 
			}	
		}
		else if( m_nSelectedIndex >= 0 )
		{
			if( ShouldFillFroyo() )
				EventSystem.Get().Dispatch( new FlavorSelectedEvent( m_nSelectedIndex ) );
		}
		else if( m_nHandleIndex < 0 && ( mFillState == fillState.None ) )
		{
			SetupHandle(0);
		}
	}
	
	// Show the strip and start the whip cream on / off animation
	private void OnFlavorAddedEvent( FlavorAddedEvent e )
	{
		EnableNextButton( true );
		CheckUndoButtonEnabled();
		
		NGUITools.SetActive( froyoStrip.gameObject, true );
		
		// Setup the strip to start drawing the flavor
		froyoStrip.invert = true;
		froyoStrip.atlas = uiSystem.GetAtlas( FroyoApp.flavorTable.GetItem(e.m_nFlavorIndex).m_sItemAtlas );
		froyoStrip.spriteName = FroyoApp.flavorTable.GetStripSprite( e.m_nFlavorIndex );

		m_nFillFlavor    = e.m_nFlavorIndex;       // Store the current index in case something changes in the middle of the animatino
		m_nFillSwirl     = e.m_nSwirlIndex;
		
		// Play the animation
		TweenFill tween	= froyoStrip.gameObject.GetComponent<TweenFill>();

		// If a fill is already in Start, the forward tween is skipped and the code goes straight
		// to OnStripDone, which starts the next swirl.
		if( mFillState == fillState.Start )
		{
			OnStripDone( tween );
		}
		else
		{
			mFillState = fillState.Start;	
			
			// Play forward
			if( tween != null )
			{
				tween.Play( true );
				audiomanager.PlayClip("froyo machine");
			}
		}
	}
	
	private void OnFlavorAddFailedEvent( FlavorAddFailedEvent e )
	{
		if( alertShowing == AlertType.None )
		{
			alertShowing = AlertType.FroyoFull;
			EtceteraAndroid.showAlert("Froyo Done!", "Touch the \"Next\" button to contune", "Ok" ); 
		}	
	}
	
	// When the strip goes away tween is fininshed - set up the material
	// Called from froyo strip tween
	private void OnStripDone( UITweener tween )
	{	
		// A forward finish starts the swirl; a backward finish, in the End state, returns to idle
		// and hides the strip.
		if( mFillState == fillState.Start )
		{
			EventSystem.Get().Dispatch( new StartSwirlEvent( m_nFillSwirl, m_nFillFlavor ) );	
		}
		else
		{
			mFillState = fillState.None;
			
			if( m_nHandleIndex < 0 )
				SetupHandle( 0 );
			
			NGUITools.SetActive( froyoStrip.gameObject, false );
		}
	}
	
	private void OnSwirlAnimDoneEvent( SwirlAnimDoneEvent e )
	{
		bool bIsCap = false;
		// Swirl index 3 is treated as the cap, which always ends the fill.
		if( m_nFillSwirl == 3 )
		{
			bIsCap = true;	
		}
		
		// The fill continues only if the same flavor is still selected and the handle is still
		// down; otherwise the strip plays backward.
		if( !bIsCap && ( m_nFillFlavor == m_nSelectedIndex ) && ShouldFillFroyo() )
		{
			CheckAddFlavor();
		}
		else
		{
			TweenFill tween	= froyoStrip.gameObject.GetComponent<TweenFill>();
			if( tween != null )
			{
				mFillState = fillState.End;
				
				froyoStrip.invert = false;
				
				// Play backwards
				tween.Play( false );
				audiomanager.StopClip("froyo machine");		
			}
		}
	}
	
	// Delete the last flavor
	private void OnUndoPressed()
	{
		EventSystem.Get().Dispatch( new FlavorRemoveRequestEvent() );
	}
	
	private void OnFlavorRemovedEvent( FlavorRemovedEvent e )
	{
		CheckUndoButtonEnabled();
	}
	
	private void alertButtonClickedEvent( string positiveButton )
	{
		// Only a yes to the back alert removes flavors; replies to the other alerts just clear
		// alertShowing.
		if( alertShowing == AlertType.BackButtonRemoveFlavors )
		{
			if( positiveButton == YesString )
			{
				Debug.Log ("removing flavors");
				// remove all flavors
				while( Froyo.Get().mFlavors.Count > 0 )
					OnUndoPressed();
				
				// Calls the base method directly, bypassing this class's override, which would
				// otherwise check the count again.
				base.OnBackButtonPresed();
			}
		}

		alertShowing = AlertType.None;
	}
	
	protected override int GetNumAddedItems()
	{
		return Froyo.Get().mFlavors.Count;
	}
	
	protected override void OnCheckUndoButtonEnabled()
	{
		base.OnCheckUndoButtonEnabled();
		// The next button follows the undo button's enabled state as the base check sets it.
		EnableNextButton( undoButton.isEnabled );
	}
	
	protected override void OnBackButtonPresed()
	{
		Debug.Log ("Back button pressed");
		if( Froyo.Get().mFlavors.Count > 0 )
		{
			alertShowing = AlertType.BackButtonRemoveFlavors;
			EtceteraAndroid.showAlert("Go Back?", "All the froyo you added will be removed", YesString, "No" ); 
		}
		else
		{
			base.OnBackButtonPresed();
		}
	}
}
