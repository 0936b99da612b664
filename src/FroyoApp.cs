/*
 * Runs a step-by-step builder app. On enable it subscribes to game events and store SDK callbacks.
 * In Start it creates the UI prefab, initializes the ad, social and billing plugins, maps each
 * step to an overlay name, and shows either the tutorial or the title screen. The player then
 * moves through the Steps enum one overlay at a time: finishing a step opens the next value, and
 * going back opens the previous one but skips WeighFroyo. m_eCurStep records which overlay is open
 * so that it can be removed before the next one is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class FroyoApp : MonoBehaviour
{
    /// <summary>
    /// Order matters here, because step navigation adds or subtracts one from the current value;
    /// reordering these members changes the flow.
    /// </summary>
    public enum Steps { SelectCup, SelectFlavors, SelectToppings, SelectExtras, WeighFroyo, SelectSpoon, SelectBG, SelectFont, Share };
    UISystem uiSystem;

    public GameObject froyoUIPrefab;

    /// <summary>
    /// The step whose overlay is currently shown. Only StartStep sets it, and the handlers read it
    /// to remove that overlay before moving on.
    /// </summary>
    Steps m_eCurStep;

    string TutorialSeenKey = "TutorialSeen";

    /// <summary>
    /// Maps each of the nine steps to its overlay name. It is filled in Start, so the step handlers
    /// depend on Start having run.
    /// </summary>
    Dictionary<Steps, string> stepsDictionary = new Dictionary<Steps, string>();

    // Data Tables
    public static cupsdata cupTable = new cupsdata();
    public static flavorsdata flavorTable = new flavorsdata();
    public static toppingsdata toppingsTable = new toppingsdata();
    public static spoonsdata spoonsTable = new spoonsdata();
    public static backgroundsdata backgroundTable = new backgroundsdata();
    public static extrasdata extrasTable = new extrasdata();
    public static freakomixdata fontTable = new freakomixdata();

    public bool IsFullVersion;
    public bool IsAmazonAppStore;

    /// <summary>
    /// Set in OnEnable, which Unity runs before Start, so Start can safely read
    /// instance.IsAmazonAppStore.
    /// </summary>
    public static FroyoApp instance = null;

    /// <summary>
    /// Each subscription made here is undone in OnDisable, so handlers do not fire while the object
    /// is disabled.
    /// </summary>
    private void OnEnable()
    {
		instance = this;
        EventSystem.Get().AddListener<StartGameRequestEvent>(OnStartGameRequest);
        EventSystem.Get().AddListener<CurrentStepCompleteEvent>(OnCurrentStepCompleteEvent);
        EventSystem.Get().AddListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().AddListener<ReturnToPreviousStepEvent>(OnReturnToPreviousStepEvent);
        EventSystem.Get().AddListener<TutorialDone>(OnTutorialDone);

        TwitterAndroidManager.twitterInitializedEvent += twitterInitializedEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent += onAmazonSDKAvailable;
    }

    private void OnDisable()
    {
        EventSystem.Get().RemoveListener<StartGameRequestEvent>(OnStartGameRequest);
        EventSystem.Get().RemoveListener<CurrentStepCompleteEvent>(OnCurrentStepCompleteEvent);
        EventSystem.Get().RemoveListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().RemoveListener<ReturnToPreviousStepEvent>(OnReturnToPreviousStepEvent);
        EventSystem.Get().RemoveListener<TutorialDone>(OnTutorialDone);

        TwitterAndroidManager.twitterInitializedEvent -= twitterInitializedEvent;
        AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
        AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
        AmazonIAPManager.onSdkAvailableEvent -= onAmazonSDKAvailable;

        // Also releases the Google billing service that GoogleIAB.init bound in Start.
        GoogleIAB.unbindService();
    }

    // Use this for initialization
    void Start()
    {
        GameObject uiGob = NGUITools.AddChild(this.gameObject, froyoUIPrefab);
        uiSystem = uiGob.GetComponentInChildren<FroyoUISystem>();
        if (uiSystem == null)
            Debug.LogError("coudln't find ui");
        uiSystem.Init();

		ChartBoostAndroid.init("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.onStart();
		ChartBoostAndroid.cacheInterstitial(null);

		// init twitter
		TwitterAndroid.init( "TWITTER_CONSUMER_KEY", "TWITTER_CONSUMER_SECRET" );

		// facebook init
		FacebookAndroid.init();
        
		// init Google IAB
        GoogleIAB.init( "GOOGLE_PLAY_PUBLIC_KEY" );
        // init Amazon IAP
        if (instance.IsAmazonAppStore)
        {
            // Builds one product ID per package, in package order, and requests item data from
            // Amazon with them.
            string[] availableSkus = new string[unlockabledata.packages.Length];
            int i = 0;
            foreach (PackageData pData in unlockabledata.packages)
            {
                availableSkus[i] = pData.m_sProductID;
                ++i;
            }
            AmazonIAP.initiateItemDataRequest(availableSkus);
        }
        stepsDictionary.Add(Steps.SelectCup, "cupselectoverlay");
        stepsDictionary.Add(Steps.SelectFlavors, "flavorselectoverlay");
        stepsDictionary.Add(Steps.SelectToppings, "toppingselectoverlay");
        stepsDictionary.Add(Steps.WeighFroyo, "weighoverlay");
        stepsDictionary.Add(Steps.SelectSpoon, "spoonselectoverlay");
        stepsDictionary.Add(Steps.SelectBG, "bgselectoverlay");
        stepsDictionary.Add(Steps.Share, "shareoverlay");
        stepsDictionary.Add(Steps.SelectExtras, "extrasselectoverlay");
        stepsDictionary.Add(Steps.SelectFont, "fontselectoverlay");

        // In the editor all saved preferences are wiped on every run, so the tutorial counter
        // restarts at zero and the tutorial shows each time.
        if (Application.isEditor)
            PreviewLabs.PlayerPrefs.DeleteAll();

        if (IsFullVersion)
            unlockabledata.UnlockPackage(unlockabledata.getPackage(unlockabledata.EPackage.ePackage_UnlockAll));


        // Seeds the counter at 0 on first launch so the GetInt check below reads a defined value.
        if (!PreviewLabs.PlayerPrefs.HasKey(TutorialSeenKey))
		{
            PreviewLabs.PlayerPrefs.SetInt(TutorialSeenKey, 0);
        }

        uiSystem.AddOverlay("bgoverlay");
        uiSystem.AddOverlay("froyorenderer");
        

        // The tutorial keeps showing until it has been completed three times. For example, a count
        // of 2 still shows it, while 3 shows the title screen.
        if (PreviewLabs.PlayerPrefs.GetInt(TutorialSeenKey)< 3)
        {
            uiSystem.AddOverlay("tutorialscreen");
        }
        else
        {
            uiSystem.AddOverlay("titlescreen");
        }

        audiomanager.PlayClip("goodtimes");
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as Escape. It is rebroadcast as an event instead of
        // being handled here.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EventSystem.Get().Dispatch(new EscButtonPressed());
        }
    }

    #region Handlers

    private void OnStartGameRequest(StartGameRequestEvent e)
    {
        uiSystem.RemoveOverlay("titlescreen");
        StartStep(Steps.SelectCup);
    }

    private void OnCurrentStepCompleteEvent(CurrentStepCompleteEvent e)
    {
        uiSystem.RemoveOverlay(stepsDictionary[m_eCurStep]);

        // Advances by enum value; for example, SelectExtras + 1 is WeighFroyo. The overlay that
        // appears is looked up in stepsDictionary.
        Steps newStep = m_eCurStep + 1;
        StartStep(newStep);
    }

    private void OnReturnToPreviousStepEvent(ReturnToPreviousStepEvent e)
    {
        uiSystem.RemoveOverlay(stepsDictionary[m_eCurStep]);

        // Backing out of the first step returns to the title screen through MakeNewFroyoEvent
        // instead of moving to an earlier step.
        if (m_eCurStep == Steps.SelectCup)
        {
            EventSystem.Get().Dispatch(new MakeNewFroyoEvent());
        }
        else
        {
            Steps prevStep = m_eCurStep - 1;
            // WeighFroyo is passed over when going back. For example, from SelectSpoon the
            // previous step becomes SelectExtras.
            if (prevStep == Steps.WeighFroyo)
                prevStep = prevStep - 1;

            StartStep(prevStep);
        }
    }

    void StartStep(Steps eStep)
    {
        m_eCurStep = eStep;
        uiSystem.AddOverlay(stepsDictionary[eStep]);
    }

    private void OnMakeNewFroyoEvent(MakeNewFroyoEvent e)
    {
        // froyorenderer is removed and then added again after titlescreen, so it becomes the most
        // recently added of the two overlays.
        uiSystem.RemoveOverlay("froyorenderer");
        uiSystem.RemoveOverlay("shareoverlay");
        uiSystem.AddOverlay("titlescreen");
        uiSystem.AddOverlay("froyorenderer");
    }

    private void OnTutorialDone(TutorialDone e)
    {
        // Each completion increments the saved count and flushes it immediately, so the count
        // persists even if the app quits right after.
        int tutorialCounter = PreviewLabs.PlayerPrefs.GetInt(TutorialSeenKey);
        tutorialCounter += 1;
        PreviewLabs.PlayerPrefs.SetInt(TutorialSeenKey, tutorialCounter);
        PreviewLabs.PlayerPrefs.Flush();

        uiSystem.RemoveOverlay("tutorialscreen");
        uiSystem.AddOverlay("titlescreen");
    }

    #endregion Handlers


#region Twitter
	void twitterInitializedEvent()
	{
	}
#endregion
#region Amazon IAP
	private void purchaseUpdatesRequestFailedEvent()
	{
        EtceteraAndroid.hideProgressDialog();
	}

	private void purchaseUpdatesRequestSuccessfulEvent( List<string> revokedSkus, List<AmazonReceipt> receipts )
	{
        bool bUnlockedItems = false;

        // Only receipts whose SKU maps to a known package that is still locked unlock anything.
        foreach (AmazonReceipt receipt in receipts)
        {
            PackageData pData = unlockabledata.getPackage(receipt.sku);
            if (pData != null && !unlockabledata.IsPackageUnlocked(pData.m_ePackage))
            {
                // unlock this pack
                unlockabledata.UnlockPackage(pData);
                bUnlockedItems = true;
            }
        }
        // The progress dialog is hidden and the alert shown only when at least one package was
        // newly unlocked.
        if (bUnlockedItems)
        {
            EtceteraAndroid.hideProgressDialog();
            EtceteraAndroid.showAlert("Purchases Restored", "Enjoy your content", "OK");
        }
	}

	
	private void onAmazonSDKAvailable( bool isSDKAvailable )
	{
	}
#endregion
}
