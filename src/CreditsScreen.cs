/*
 * Credits overlay that plays a sound on start. Either the Esc event or its back button starts the
 * outro, and when the outro ends the overlay removes itself by name. The Esc listener is
 * registered only while the overlay is enabled.
 */
using UnityEngine;

public class creditsscreen : UIScreen 
{
	
	/////////////////////////////// VARS /////////////////////////
	
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		EventSystem.Get().AddListener<EscButtonPressed>( OnEscButtonPressed );
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		EventSystem.Get().RemoveListener<EscButtonPressed>( OnEscButtonPressed );
	}
	
	protected override void StartInternal() 
	{
		audiomanager.PlayClip("whoosh");
	}
	
	private void OnEscButtonPressed( EscButtonPressed e )
	{
		// Esc is routed through the same path as the on-screen back button, so both close the
		// overlay the same way.
		OnBackButtonPressed();
	}
	
	// Called by button
	private void OnBackButtonPressed()
	{
		StartOutro();
	}
	
	protected override void OutroDone()
	{
		uiSystem.RemoveOverlay("creditsscreen");
	}
}
