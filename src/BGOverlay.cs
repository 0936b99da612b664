/*
 * Swaps the background shown under this overlay. On start it adds one instance of the background
 * prefab, set up with the default table item. Each BackgroundSelectedEvent plays the current
 * background's outro, adds a fresh instance for the chosen item and plays its intro. The listener
 * exists only while the component is enabled.
 */
using UnityEngine;

public class bgoverlay : UIScreen 
{
	/////////////////////////////// VARS /////////////////////////
	
	public GameObject 	bgPrefab	 = null;
	public uibackground	curBG		 = null;


	
	private void OnEnable()
	{
		EventSystem.Get().AddListener<BackgroundSelectedEvent>( OnBackgroundSelectedEvent );
	}
	
	private void OnDisable()
	{
		EventSystem.Get().RemoveListener<BackgroundSelectedEvent>( OnBackgroundSelectedEvent );
	}
	
	
	private void OnBackgroundSelectedEvent( BackgroundSelectedEvent e )
	{
		// Relies on StartInternal having already set curBG to the first instance.
		curBG.PlayOutro();
		
		GameObject bgGO 	= NGUITools.AddChild( gameObject, bgPrefab );
		curBG 				= bgGO.GetComponent<uibackground>();
		curBG.LoadAndSetup( FroyoApp.backgroundTable.GetItem( e.m_nItemIndex ) );
		curBG.PlayIntro();
		
		// The flag allows a silent switch, which the selector's back button uses when it restores
		// the default.
		if( e.m_bPlaySound )
		{
			audiomanager.PlayClip("whoosh");
		}
	}
	
	
	protected override void StartInternal()
	{
		base.StartInternal();
		GameObject bgGO		= NGUITools.AddChild( gameObject, bgPrefab );
		curBG				= bgGO.GetComponent<uibackground>();
		curBG.LoadAndSetup( FroyoApp.backgroundTable.GetItem( backgroundsdata.DefaultBackgroundIndex ) );
	}
}
