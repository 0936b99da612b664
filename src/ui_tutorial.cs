/*
 * Declares the TutorialDone event and a swipeable three-page tutorial screen. After each page is
 * centered, it highlights the dot for the current page. TutorialDone is dispatched from the close
 * button, from a tap on the last page, or from a release at the end of the scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialDone : GameEvent
{

}

public class tutorial : UIScreen 
{
	public UICenterOnChild centerOnChild;
	public Transform panelTransform;
	public UIScrollBar scrollbar;
	public List<UISprite> pageDots = new List<UISprite>();
		
	private int m_nCurPage;
	
	protected override void StartInternal ()
	{
		centerOnChild.onFinished = OnPageCentered;
		HighlightPageDot(0);
	}
	
	private void Update()
	{
	}
	
	void OnPageCentered()
	{
		int nIndex = 0;
		
		// The page comes from the panel's x offset. From -300 to -400 is page 1, from -700 to -800
		// is page 2, and any other value is page 0. Example: x = -350 gives page 1, and x = -550
		// falls back to page 0.
		if( ( panelTransform.localPosition.x <= -300 && panelTransform.localPosition.x >= -400 ) )
		{
			nIndex = 1;
		}
		
		if( ( panelTransform.localPosition.x <= -700 && panelTransform.localPosition.x >= -800 ) )
		{
			nIndex = 2;			
		}
		
		
		HighlightPageDot(nIndex);
	}

	void HighlightPageDot(int nPageIndex)
	{
		m_nCurPage = nPageIndex;
		
		for (int i = 0; i < pageDots.Count; ++i)
		{
			// Every dot is reset, so only the dot at the chosen index uses the "point_on" sprite.
			pageDots[i].spriteName = i==nPageIndex?"point_on":"point_down";
			pageDots[i].MakePixelPerfect ();
		}
	}
	
	private void OnCloseClicked()
	{
		EventSystem.Get().Dispatch(new TutorialDone());
	}
	
	private void OnFrameClicked()
	{
		if (m_nCurPage == 2)
		{
			OnCloseClicked();
		}
	}
	
	private void OnFrameReleased()
	{
		// The tutorial closes only when the scroll bar is at its very end and barSize is below
		// 0.358.
		if ( scrollbar != null && scrollbar.scrollValue >= 1.0f && scrollbar.barSize < 0.358f)
		{
			OnCloseClicked();
		}
	}
}
