/*
 * Title screen. While enabled it listens for the back key and for the shop being dismissed, and it
 * asks for confirmation before quitting. Starting the game plays the outro and then dispatches
 * StartGameRequestEvent. The store button is hidden once all packages are unlocked. When nothing
 * is unlocked, an interstitial ad is shown, either at once or by polling in Update until one is
 * cached. Other buttons open the shop or credits through uiSystem, ask for a review, or open a web
 * page.
 */
using UnityEngine;

public class titlescreen : UIScreen 
{
	public UITweener titleAnim;
	public GameObject storeButton;

	private bool bIsWaitingToShowAd;
	
	protected string YesString = "Quit";
	
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		
		// These listeners are added on enable and removed on disable, so a disabled title screen
		// ignores these events.
		EventSystem.Get().AddListener<EscButtonPressed>(OnEscButtonPressed);
		EventSystem.Get().AddListener<ShopScreenDismissed>(OnShopScreenDismissed);
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}

	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		
		EventSystem.Get().RemoveListener<EscButtonPressed>(OnEscButtonPressed);
		EventSystem.Get().RemoveListener<ShopScreenDismissed>(OnShopScreenDismissed);
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}	
	
	private void alertButtonClickedEvent( string positiveButton )
	{
		// The alert callback gives back the text of the pressed button. The app quits only when it
		// matches YesString, which is the positive label passed to showAlert.
		if( positiveButton == YesString )
		{
			Application.Quit();
		}
	}	
	
	private void OnEscButtonPressed(EscButtonPressed e)
	{
		EtceteraAndroid.showAlert("Quit Froyo Party","Done making Froyo?", YesString, "No");
	}
	
	private void OnShopScreenDismissed(ShopScreenDismissed e)
	{
		CheckStoreButton();
	}
	
	private void OnStartGameClicked()
	{
		if(titleAnim != null)
		{
			// Disabling the tweener and stopping its coroutines halts the title animation, so only
			// the outro tweeners move the screen.
			titleAnim.enabled = false;
			titleAnim.StopAllCoroutines();
		}
		
		StartOutro();
	}
	
	protected override void OutroDone()
	{
		EventSystem.Get().Dispatch(new StartGameRequestEvent());
	}	
	
	private void OnStoreButtonClicked()
	{
		// This static field is set before the shop overlay is created, so the shop can read it
		// when it starts.
		shopscreen.m_eFeaturedPackage = unlockabledata.EPackage.ePackage_UnlockAll;
		uiSystem.AddOverlay("shopoverlay");
	}
	
	private void OnRateMeButtonClicked()
	{
		EtceteraAndroid.resetAskForReview();
		EtceteraAndroid.askForReviewNow("Enjoying Froyo Party?!","Please leave your review!", FroyoApp.instance.IsAmazonAppStore);
	}
	
	private void OnFroyoSocialClicked()
	{
		string sUrl = "http://www.gallery.example/apps/gallery/gallery.php?app=ufroyo2&uid=";
		string sRandomID = string.Empty;
		// Without a stored UID, the id parameter in the address is left empty.
		if (PreviewLabs.PlayerPrefs.HasKey("UID"))
		{
			sRandomID = PreviewLabs.PlayerPrefs.GetString("UID");			
		}
		
		sUrl += sRandomID;
		
		EtceteraAndroid.showCustomWebView(sUrl,true);
	}

	private void CheckStoreButton()
	{
		if(storeButton != null)
			NGUITools.SetActive(storeButton, !unlockabledata.AreAllPackagesUnlocked());
	}
	
	protected override void StartInternal ()
	{
		base.StartInternal ();
		
		bIsWaitingToShowAd = false;
		
		CheckStoreButton();
		
		// Ads are considered only when no package is unlocked. If no interstitial is cached yet,
		// one is requested and Update shows it once it arrives.
		if (!unlockabledata.IsAnyPackageUnlocked())
		{
			if (ChartBoostAndroid.hasCachedInterstitial())
			{
				ShowAd();
			}
			else
			{
				bIsWaitingToShowAd = true;
				ChartBoostAndroid.cacheInterstitial();
			}
		}		
	}
	
	private void Update()
	{
		// The flag is cleared before showing, so each wait shows only one ad.
		if (bIsWaitingToShowAd)
		{
			if (ChartBoostAndroid.hasCachedInterstitial())
			{
				bIsWaitingToShowAd = false;
				ShowAd();
			}
		}
	}
	
	private void ShowAd()
	{
		ChartBoostAndroid.showInterstitial();
		// The next interstitial is requested right after one is shown.
		ChartBoostAndroid.cacheInterstitial();				
	}
	
	private void OnGotoFacebookPagePressed()
	{
		Application.OpenURL("https://www.facebook.com/pages/Example-Studio/000000000000000");
	}
	
	private void OnCreditsButtonPressed()
	{
		uiSystem.AddOverlay("creditsscreen");
	}
}
