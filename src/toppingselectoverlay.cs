/*
 * Topping picker built on baseitemselectoverlay. A single reusable topping object is created
 * hidden under the froyo placement marker. On press it is set up with a random angle and
 * variation. It follows the pointer while dragged. On release it is reported as a
 * ToppingSelectedEvent and hidden again. m_nDepth follows the topping count from the added and
 * removed events. Going back with toppings present asks for confirmation first.
 */
using UnityEngine;

public class toppingselectoverlay : baseitemselectoverlay
{	
	public GameObject toppingPrefab;
	
	private uitopping toppingScript;
	private float fToppingAngle;
	private int m_nDepth = 0;
	private int m_nToppingVariation = -1;
	
	protected override void OnEnableInternal ()
	{
		base.OnEnableInternal ();
		
		EventSystem.Get().AddListener<ToppingAddedEvent>(OnToppingAddedEvent);
		EventSystem.Get().AddListener<ToppingRemovedEvent>(OnToppingRemovedEvent);
				EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal ();
		
		EventSystem.Get().RemoveListener<ToppingAddedEvent>(OnToppingAddedEvent);
		EventSystem.Get().RemoveListener<ToppingRemovedEvent>(OnToppingRemovedEvent);		

		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}	
	
	private void OnToppingAddedEvent(ToppingAddedEvent e)
	{
		// The depth is set from the event rather than incremented. Example: an event with topping
		// number 2 sets the depth to 3.
		m_nDepth = e.m_nToppingNumber + 1;
		
		CheckUndoButtonEnabled();
	}
	
	protected override void StartInternal()
	{
		base.StartInternal();
		
		CheckUndoButtonEnabled();
		
		GameObject curToppingObj = NGUITools.AddChild(froyoPlacementMarker,toppingPrefab);
		toppingScript = curToppingObj.GetComponentInChildren<uitopping>();
		
		NGUITools.SetActive(curToppingObj,false);
		
		PopulateGrid(FroyoApp.toppingsTable, -1, true);
	}

	private void OnPlaceToppingPressed()
	{
		// An index of -1 means nothing is selected, and press, drag and release all do nothing
		// then.
		if (m_nSelectedIndex != -1)
		{
			NGUITools.SetActive(toppingScript.gameObject,true);
			
			// The random angle and variation are kept in fields so that the release records the
			// same look the preview showed.
			fToppingAngle = UnityEngine.Random.Range(0, Mathf.PI * 2);
			m_nToppingVariation = FroyoApp.toppingsTable.GetRandomVariationIndex(m_nSelectedIndex);
			
			toppingScript.Setup(m_nSelectedIndex, m_nToppingVariation, fToppingAngle,m_nDepth);
			audiomanager.PlayClip("slurp");
			
			// The preview is placed at the current hit point on the same frame as the press.
			OnToppingDragged();
		}
	}
	
	private void OnToppingDragged()
	{
		if (m_nSelectedIndex != -1)
		{
			// UICamera.lastHit is NGUI's latest raycast hit, so the topping follows the pointer in
			// world space.
			toppingScript.PlaceWorld(UICamera.lastHit.point);			
		}
	}	

	private void OnToppingReleased()
	{
		if (m_nSelectedIndex != -1)
		{
			Vector3 pos = toppingScript.gameObject.transform.localPosition;
			// The position is local to the topping object's parent and the scale is fixed at 1.
			PlacedItem item = new PlacedItem(m_nSelectedIndex, pos, fToppingAngle, 1.0f, m_nToppingVariation);
			
			EventSystem.Get().Dispatch(new ToppingSelectedEvent(item));
			
			NGUITools.SetActive(toppingScript.gameObject, false);			
		}
	}	
	
	private void alertButtonClickedEvent( string positiveButton )
	{
		if( positiveButton == YesString )
		{
			// These loops end only if handling each remove request shrinks the Froyo's lists
			// before Dispatch returns.
			while(Froyo.Get().mToppings.Count > 0)
			{
				EventSystem.Get().Dispatch(new ToppingRemoveRequestEvent());
			}
			
			while(Froyo.Get().mExtras.Count > 0)
			{
				EventSystem.Get().Dispatch(new ExtraRemoveRequestEvent());
			}			
			
			OnBackButtonPresed();
		}
	}
	
	private void OnUndoPressed()
	{
		EventSystem.Get().Dispatch(new ToppingRemoveRequestEvent());
	}
	
	private void OnToppingRemovedEvent(ToppingRemovedEvent e)
	{
		CheckUndoButtonEnabled();
		m_nDepth--;
	}
	
	/// <summary>
	/// The base class gets its item count from the toppings on the shared Froyo.
	/// </summary>
	protected override int GetNumAddedItems()
	{
		return Froyo.Get().mToppings.Count;
	}
	
	protected override void OnBackButtonPresed ()
	{
		// Only toppings trigger the confirmation. With extras but no toppings, the base back
		// action runs without asking.
		if(Froyo.Get().mToppings.Count > 0)
		{			
			EtceteraAndroid.showAlert("Go Back?","All the toppings and extras will be removed", YesString, "No");			
		}
		else
		{
			base.OnBackButtonPresed ();
		}
	}		
}
