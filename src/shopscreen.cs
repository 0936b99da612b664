/*
 * Builds and runs the in-app store screen. StartInternal rebuilds storeTable: it lists the
 * featured package first, then the others, and adds a restore button only when not on the Amazon
 * store. Pressing a package remembers it in m_oCurPackage and queries that one SKU. On Google Play
 * the inventory result either unlocks an owned item or starts purchaseProduct; on Amazon the item
 * data result starts a purchase if the SKU is available. Restore queries every SKU with mRestoring
 * set, and the callbacks then unlock what is owned instead of buying. Which store's callbacks are
 * hooked depends on FroyoApp.instance.IsAmazonAppStore. A PackageUnlockedEvent, or an alert click
 * after mPurchaseCompleted is set, closes the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class shopscreen : UIScreen 
{
	// Unity Editor Vars
	public GameObject 	packagePrefab;
	public GameObject	unlockAllPrefab;
	public GameObject	restorePrefab;
	public UITable		storeTable;
	
	// const vars
	public	static unlockabledata.EPackage m_eFeaturedPackage = unlockabledata.EPackage.ePackage_UnlockAll;

	// member variables
	private PackageData 	m_oCurPackage;
	/// <summary>
	/// Once true, any later alert click closes the shop. Only the restore paths set it, and this
	/// class never resets it.
	/// </summary>
	private bool			mPurchaseCompleted	= false;
	/// <summary>
	/// True from a restore request until the next package press or a failed Amazon updates request.
	/// It changes how the inventory and purchase-failure handlers treat owned items.
	/// </summary>
	private bool			mRestoring			= false;
	
	// event system
	protected override void OnEnableInternal()
	{
		base.OnEnableInternal();
		
		EventSystem.Get().AddListener<PackageUnlockedEvent>(OnPackageUnlockedEvent);
		EventSystem.Get().AddListener<EscButtonPressed>(OnEscButtonPressed);
		
		// Amazon AppStore events
		if (FroyoApp.instance.IsAmazonAppStore)
		{
			// Only the active store's events are hooked. OnDisableInternal repeats the same
			// IsAmazonAppStore test, so the flag must stay the same while the screen is enabled or
			// the removals would not match.
			AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
			AmazonIAPManager.purchaseFailedEvent += amazonPurchaseFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
		}
		else
		{
			// Google Play store events
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		}
		
		
		// Subscribed for both stores.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		
		EventSystem.Get().RemoveListener<PackageUnlockedEvent>(OnPackageUnlockedEvent);
		EventSystem.Get().RemoveListener<EscButtonPressed>(OnEscButtonPressed);
		
		// Amazon AppStore events
		if (FroyoApp.instance.IsAmazonAppStore)
		{
			AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
			AmazonIAPManager.purchaseFailedEvent -= amazonPurchaseFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		}
		else
		{
			// Google Play store events
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		}
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	void OnEscButtonPressed(EscButtonPressed e)
	{
		// Escape behaves exactly like the back button.
		OnBackButtonPressed();
	}
	
	void OnPackageUnlockedEvent(PackageUnlockedEvent e)
	{
		StartOutro();
	}
	
	// lifetime events
	void AddPackage(PackageData oPackage, int nPackageIndex)
	{
		GameObject newPackageObj = null;
		// The unlock-all package uses its own prefab, and every other package shares
		// packagePrefab.
		if (oPackage.m_ePackage == unlockabledata.EPackage.ePackage_UnlockAll)
		{
			newPackageObj = NGUITools.AddChild(storeTable.gameObject, unlockAllPrefab);
		}
		else
		{
			newPackageObj = NGUITools.AddChild(storeTable.gameObject, packagePrefab);
		}
		
		// Named by list position: "0" for the featured package, then "1", "2" and so on, in the
		// order of unlockabledata.packages.
		newPackageObj.name = nPackageIndex.ToString();
		
		// configure buttons
		storepackageprefab script = newPackageObj.GetComponent<storepackageprefab>();
		// A prefab without either component is still added; only its setup step is skipped.
		if (script != null)
		{
			script.Setup(oPackage);
		}
		
		// button message target
		UIButtonMessage msg = newPackageObj.GetComponent<UIButtonMessage>();
		if (msg != null)
		{
			// Points the prefab's button messages at this screen, which lets its handlers run
			// here.
			msg.target = gameObject;
		}
	}

	protected override void StartInternal()
	{
		// first clear the storeTable
		for (int i = storeTable.gameObject.transform.childCount - 1; i >= 0; i--)
		{
			// Walks from the last child down so indices stay valid during removal.
			// DestroyImmediate removes old entries now, so they are not repositioned alongside the
			// new ones.
			DestroyImmediate(storeTable.gameObject.transform.GetChild(i).gameObject);
		}
		
		
		// add the featured package first
		AddPackage(unlockabledata.getPackage(m_eFeaturedPackage), 0);
		
		
		// now add each package
		int nPackageNumber = 1;
		// Example: with packages A, UnlockAll and B, and UnlockAll featured, the names are
		// UnlockAll "0", A "1" and B "2". The counter advances only for packages actually added.
		foreach (PackageData oPackage in unlockabledata.packages)
		{
			if (oPackage.m_ePackage != m_eFeaturedPackage)
			{
				AddPackage(oPackage, nPackageNumber);
				nPackageNumber++;
			}
		}
		
		
		// add restore button at the end
		if (!FroyoApp.instance.IsAmazonAppStore)
		{
			// The restore button is never created for the Amazon store. Its UIButtonMessage is
			// searched among the children, not only on the root.
			GameObject restoreObj = NGUITools.AddChild(storeTable.gameObject, restorePrefab);
			UIButtonMessage msg = restoreObj.GetComponentInChildren<UIButtonMessage>();
			if (msg != null)
			{
				msg.target = gameObject;
			}
		}

		// re-sort the table
		storeTable.repositionNow = true;
		
		// play the menu sound
		audiomanager.PlayClip("whoosh");
	}
	
	private void OnBackButtonPressed()
	{
		audiomanager.PlayClip("click");
		StartOutro();
	}

	private void OnPackageButtonPressed(GameObject packageButton)
	{
		// Without a storepackageprefab component the press is ignored, and no sound plays.
		storepackageprefab script = packageButton.GetComponent<storepackageprefab>();
		if (script != null)
		{
			audiomanager.PlayClip("click");
			
			// Ownership is checked locally before any store call is made.
			if (unlockabledata.IsPackageUnlocked(script.m_oPackage.m_ePackage))
			{
				// show error
				EtceteraAndroid.showAlert("Error", "You already own this content!", "OK");
			}
			else
			{
				// display progress dialog and query for item info
				EtceteraAndroid.showProgressDialog("Querying...", string.Empty);

				// Kept for the store callbacks that arrive later. They purchase, unlock or look up
				// this package.
				m_oCurPackage = script.m_oPackage;
				
				// clear this variable in case we came straight from a restore
				mRestoring = false;

				string[] skus = new string[] {
						script.m_oPackage.m_sProductID
				};
				
				// Amazon answers through itemDataRequestFinishedEvent or
				// itemDataRequestFailedEvent; Google answers through queryInventorySucceededEvent
				// or queryInventoryFailedEvent.
				if (FroyoApp.instance.IsAmazonAppStore)
				{
					AmazonIAP.initiateItemDataRequest(skus);
				}
				else
				{
					GoogleIAB.queryInventory(skus);
				}
			}
		}
	}
	
	private void OnRestorePurchasesClicked()
	{
		// Makes the query callbacks unlock owned items instead of starting a purchase.
		// m_oCurPackage is left as it was.
		mRestoring = true;
		
		// The array is sized to packages.Length, so every slot is filled with a product ID, in
		// package order.
		string[] list = new string[unlockabledata.packages.Length];
		int nIndex = 0;
		foreach (PackageData package in unlockabledata.packages)
		{
			list[nIndex] = package.m_sProductID;
			nIndex++;
		}
		
		EtceteraAndroid.showProgressDialog("Restoring Purchases...", string.Empty);
		
		// Uses the same query calls as a single purchase, but with every SKU.
		if (FroyoApp.instance.IsAmazonAppStore)
		{
			AmazonIAP.initiateItemDataRequest(list);
		}
		else
		{
			GoogleIAB.queryInventory(list);
		}
	}
	
	protected override void OutroDone()
	{
		// The base outro runs first. Then the shop announces its dismissal and removes the
		// "shopoverlay" overlay.
		base.OutroDone();
		EventSystem.Get().Dispatch(new ShopScreenDismissed());
		uiSystem.RemoveOverlay("shopoverlay");
	}
	
	// events
	private void alertButtonClickedEvent(string positiveButton)
	{
		// The button label is ignored: any click closes the shop once a restore has completed.
		if (mPurchaseCompleted)
		{
			StartOutro();
		}
	}
	
	private void IAPErrorPrompt(string sReason)
	{
		// The failure handlers call this so the progress dialog is hidden before the reason
		// appears. An empty reason shows the title with no message.
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Error purchasing Product", sReason, "OK");
	}
	
	private void OnIAPSuccess()
	{
		// Shared by the Google and Amazon success events. Flushing sends the unlocked state to
		// storage at once.
		unlockabledata.UnlockPackage(m_oCurPackage);
		PreviewLabs.PlayerPrefs.Flush();
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Purchase Complete", "Enjoy your new content!", "OK");
	}
	
	private void IAPRestoredPrompt()
	{
		EtceteraAndroid.hideProgressDialog();
		
		EtceteraAndroid.showAlert("Purchases Restored", "Enjoy your content", "OK");
	}
	
	
	// Google IAB
	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		// Replaces the querying dialog with a verification dialog, which stays until a later
		// handler hides it.
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showProgressDialog("Purchase Complete Awaiting Verification...", string.Empty);
	}
	
	
	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		OnIAPSuccess();
	}
	
	private void purchaseFailedEvent(string error)
	{
		// "-1002 = "purchase cancelled
		if (error.Contains("-1002"))
		{
			return;
		}
		
		// check for the already purchased error
		bool bRestored = false;
		// Matches either capitalisation of "already". Outside a restore, the owned package counts
		// as bought: it is unlocked, mPurchaseCompleted is set and the restored prompt is shown.
		// During a restore the error is shown instead.
		if (error.Contains("Already") || error.Contains("already"))
		{
			if (!mRestoring)
			{
				// restore the purchase
				unlockabledata.UnlockPackage(m_oCurPackage);
				mPurchaseCompleted = true;
				
				IAPRestoredPrompt();
				
				bRestored = true;
			}
		}
		
		// not already owned, outsput error message
		if (!bRestored)
		{
			IAPErrorPrompt(error);
		}
	}
	
	// called when the inventory query has finished
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// Example: a package press returning no purchases leaves bRestored and mRestoring false,
		// so purchaseProduct runs. A restore returning one Purchased item with a known productId
		// unlocks it and shows the restored prompt. Unknown product IDs and other states are
		// ignored.
		bool bRestored = false;
		string purchaseString = string.Empty;
		
		foreach (var purchase in purchases)
		{
			purchaseString += purchase.productId + " " + purchase.purchaseState.ToString() + "\n";

			if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
			{
				PackageData oPackage = unlockabledata.getPackage(purchase.productId);
				if (oPackage != null)
				{
					bRestored = true;
					unlockabledata.UnlockPackage(oPackage);
				}
			}
		}
		
		
		// if not restoring, and the package isn't already unlocked, start the purchase flow
		if (!mRestoring && !bRestored)
		{
			EtceteraAndroid.hideProgressDialog();
			
			// The purchase result then arrives in purchaseSucceededEvent, purchaseFailedEvent or
			// the awaiting-verification event.
			GoogleIAB.setAutoVerifySignatures(true);

			GoogleIAB.purchaseProduct(m_oCurPackage.m_sProductID);
		}
		else if (bRestored)
		{
			mPurchaseCompleted = true;
			IAPRestoredPrompt();
		}
		else
		{
			// Only a restore that found nothing owned reaches here.
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showAlert("No Purhases were found", string.Empty, "OK");
		}
	}
	
	private void queryInventoryFailedEvent(string error)
	{
		IAPErrorPrompt(error);
	}
		
	// Amazon IAP
	private void itemDataRequestFailedEvent()
	{
		IAPErrorPrompt("Data request failed");
	}
	
	private void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		Debug.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count 
		          + ", avaiable items: " + availableItems.Count);

		
		// A purchase starts only if m_oCurPackage's SKU is among the available items. Unavailable
		// SKUs are only counted in the log.
		bool packageFound = false;
		foreach (var item in availableItems)
		{
			if (item.sku == m_oCurPackage.m_sProductID)
			{
				packageFound = true;
				break;
			}
		}
		
		if (packageFound)
		{
			EtceteraAndroid.hideProgressDialog();
			
			AmazonIAP.initiatePurchaseRequest(m_oCurPackage.m_sProductID);
		}
		else
		{
			IAPErrorPrompt("Couldn't find package");
		}
	}
	
	private void amazonPurchaseFailedEvent(string reason)
	{
		IAPErrorPrompt(reason);
	}
	
	private void purchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		OnIAPSuccess();
	}
	
	private void purchaseUpdatesRequestFailedEvent()
	{
		// Shows an error only if a restore was running. Either way, restore mode ends here.
		if (mRestoring)
		{
			IAPErrorPrompt(string.Empty);
		}
		
		mRestoring = false;
	}
}
