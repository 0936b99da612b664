/*
 * Lets the player pick a spoon from a grid and drag it onto the froyo. StartInternal creates one
 * hidden spoon instance under froyoPlacementMarker and fills the grid. Pressing place shows and
 * sets up that instance, dragging moves it to the last UI hit point, and releasing dispatches
 * SpoonSelectedEvent with its position and hides it again. m_nDepth follows the spoon added and
 * removed events. Going back with spoons present asks for confirmation, then removes them one at a
 * time.
 */
using UnityEngine;

public class spoonselectoverlay : baseitemselectoverlay 
{
	// Public data
	public GameObject spoonPrefab;
	
	// member variables
	private uispoon spoonscript;
	/// <summary>
	/// Set to one more than the added spoon's number on each SpoonAddedEvent and lowered by one on
	/// each removal. For example, after spoon 2 is added it is 3, and one removal makes it 2.
	/// </summary>
	private int	m_nDepth;
	
	// events
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<SpoonAddedEvent>(OnSpoonAddedEvent);
		EventSystem.Get().AddListener<SpoonRemovedEvent>(OnSpoonRemovedEvent);
				
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<SpoonAddedEvent>(OnSpoonAddedEvent);
		EventSystem.Get().RemoveListener<SpoonRemovedEvent>(OnSpoonRemovedEvent);
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	void OnSpoonAddedEvent(SpoonAddedEvent e)
	{
		m_nDepth = e.m_nSpoonNumber +1;
		
		CheckUndoButtonEnabled();
	}
	
	void OnSpoonRemovedEvent(SpoonRemovedEvent e)
	{
		m_nDepth--;
		
		CheckUndoButtonEnabled();
	}
	
	// lifetime events
	protected override void StartInternal()
	{
		base.StartInternal();
		
		CheckUndoButtonEnabled();
		
		GameObject theSpoonObj = NGUITools.AddChild(froyoPlacementMarker, spoonPrefab);
		spoonscript = theSpoonObj.GetComponentInChildren<uispoon>();
		// Created once and reused for every placement, hidden until OnPlaceSpoonPressed.
		NGUITools.SetActive(theSpoonObj, false);
		
		PopulateGrid(FroyoApp.spoonsTable, -1, true);
	}
	
	// UI Events
	private void OnPlaceSpoonPressed()
	{
		// -1 means nothing is selected. Place, drag and release then all do nothing.
		if (m_nSelectedIndex != -1)
		{
			NGUITools.SetActive(spoonscript.gameObject, true);
	
			spoonscript.Setup(m_nSelectedIndex, froyoPlacementMarker, m_nDepth, uiSystem);
			
			audiomanager.PlayClip("smoosh");
			
			OnSpoonDragged();
		}
	}
	
	private void OnSpoonDragged()
	{
		if (m_nSelectedIndex != -1)
		{
			// UICamera.lastHit.point is the world point of the latest UI raycast, so the spoon
			// follows the touch.
			spoonscript.PlaceWorld(UICamera.lastHit.point);
		}
	}
	private void OnSpoonReleased()
	{
		if (m_nSelectedIndex != -1)
		{
			// The position is read before the spoon is hidden, so the dropped position is what
			// gets dispatched.
			Vector3 		newPos 		= spoonscript.gameObject.transform.localPosition;
			PlacedItem		placedSpoon	= new PlacedItem(m_nSelectedIndex, newPos, 0, 1, -1);
	
			EventSystem.Get().Dispatch(new SpoonSelectedEvent(placedSpoon));
			NGUITools.SetActive(spoonscript.gameObject, false);
		}
	}
	
	private void alertButtonClickedEvent(string positiveButton)
	{
		if (positiveButton == YesString)
		{
			// Loops on the live spoon count. Each undo dispatches SpoonRemoveRequestEvent, so the
			// loop ends only if mSpoons shrinks during Dispatch.
			while(GetNumAddedItems() > 0)
			{
				OnUndoPressed();
			}
			
			// With no spoons left, OnBackButtonPresed takes the base path instead of prompting
			// again.
			OnBackButtonPresed();
		}
	}

	protected override int GetNumAddedItems()
	{
		return Froyo.Get().mSpoons.Count;
	}

	private void OnUndoPressed()
	{
		EventSystem.Get().Dispatch(new SpoonRemoveRequestEvent());
	}
	
	protected override void OnBackButtonPresed()
	{
		// Confirmation is asked only when spoons would be lost.
		if (GetNumAddedItems() > 0)
		{
			EtceteraAndroid.showAlert("Go Back?", "All spoons will be removed", YesString, "No");
		}
		else
		{
			base.OnBackButtonPresed();
		}
	}
}
