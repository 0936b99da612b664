// The scene a Unity build would load, built in code: UI camera, audio, screen capturer, Froyo, FroyoApp and the UI prefabs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code every object the app needs, keeping templates under one inactive holder. Builders
/// depend on order: the holder must exist before any template, atlases before the shared templates
/// that look them up, and the shared templates before the screens that reference them.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Each name becomes a child of audiomanager carrying an AudioSource whose clip has that name.
	/// </summary>
	private static readonly string[] ClipNames = { "goodtimes", "whoosh", "slurp", "smoosh", "froyo machine", "ticktick", "bell", "yeah", "click" };

	/// <summary>
	/// Parent of every template; it is deactivated at once so, by Unity's rule, all objects under
	/// it are inactive in the hierarchy and Runner's Find and Show pass over them.
	/// </summary>
	private static GameObject s_holder;
	/// <summary>
	/// One UIAtlas per distinct non-empty atlas name found in the item tables.
	/// </summary>
	private static List<UIAtlas> s_atlases;
	/// <summary>
	/// The shared templates below are filled in by SharedPrefabs and read by the screen builders,
	/// so they are null until it has run.
	/// </summary>
	private static GameObject s_topping;
	private static GameObject s_spoon;
	private static GameObject s_extra;
	private static GameObject s_letter;
	private static GameObject s_gridItem;
	private static GameObject s_letterItem;
	private static GameObject s_adjustBar;

	/// <summary>
	/// Each call replaces the static fields with new objects, so a second build makes a fresh set
	/// instead of reusing the first. FroyoApp is made last, with its UI template, store flag and
	/// the non-full version already set.
	/// </summary>
	public static void Build(bool bAmazon)
	{
		GameObject cameraObj = Make("UICamera", null, 0, 0);
		cameraObj.AddComponent<Camera>();
		cameraObj.AddComponent<UICamera>();

		GameObject audio = Make("audiomanager", null, 0, 0);
		audio.AddComponent<audiomanager>();
		foreach (string clip in ClipNames)
		{
			Make(clip, audio, 0, 0).AddComponent<AudioSource>().clip = new AudioClip(clip);
		}

		Make("screencapturer", null, 0, 0).AddComponent<screencapturer>();
		Make("Froyo", null, 0, 0).AddComponent<Froyo>();

		s_holder = Make("Prefabs", null, 0, 0);
		// Deactivated before any template is parented under it.
		s_holder.SetActive(false);
		GameObject ui = UIPrefab();

		FroyoApp app = Make("FroyoApp", null, 0, 0).AddComponent<FroyoApp>();
		app.froyoUIPrefab = ui;
		app.IsAmazonAppStore = bAmazon;
		app.IsFullVersion = false;
	}

	/// <summary>
	/// Atlases must run before SharedPrefabs, whose atlas lookups would otherwise find nothing, and
	/// SharedPrefabs before the screen builders that copy its templates into their fields.
	/// </summary>
	private static GameObject UIPrefab()
	{
		Atlases();
		SharedPrefabs();

		GameObject root = Prefab("UI");
		FroyoUISystem ui = root.AddComponent<FroyoUISystem>();
		ui.rootPanel = Make("Panel", root, 0, 0);
		// A copy, so the screen system's list does not change if s_atlases is later rebuilt.
		ui.atlases = new List<UIAtlas>(s_atlases);
		ui.titleScreenPrefab = TitleScreen();
		ui.bgOverlayPrefab = BGOverlay();
		ui.froyoRendererPrefab = FroyoRenderer();
		ui.cupselectOverlay = CupSelect();
		ui.flavorSelectOverlay = FlavorSelect();
		ui.toppingSelectOverlay = ToppingSelect();
		ui.extraSelectOverlay = ExtraSelect();
		ui.weighOverlay = WeighOverlay();
		ui.spoonSelectOverlay = SpoonSelect();
		ui.bgSelectOverlay = ItemScreen<bgselectoverlay>("BGSelectOverlay", s_gridItem, false).gameObject;
		ui.shopOverlay = ShopScreen();
		ui.shareOverlay = ShareOverlay();
		ui.fontOverlay = FontSelect();
		ui.creditsScreen = CreditsScreen();
		ui.tutorialScreen = TutorialScreen();
		return root;
	}

	/// <summary>
	/// Walks every catalogue item and adds an atlas for each new icon or item atlas name, so two
	/// items naming the same atlas share one, and null or empty names are skipped.
	/// </summary>
	private static void Atlases()
	{
		s_atlases = new List<UIAtlas>();
		GameObject group = Make("Atlases", s_holder, 0, 0);
		ItemList[] tables = { FroyoApp.cupTable, FroyoApp.flavorTable, FroyoApp.toppingsTable, FroyoApp.spoonsTable, FroyoApp.backgroundTable, FroyoApp.extrasTable, FroyoApp.fontTable };
		foreach (ItemList table in tables)
		{
			for (int i = 0; i < table.GetItemCount(); i++)
			{
				ItemData item = table.GetItem(i);
				if (Atlas(item.m_sIconAtlas) == null && !string.IsNullOrEmpty(item.m_sIconAtlas))
				{
					s_atlases.Add(Make(item.m_sIconAtlas, group, 0, 0).AddComponent<UIAtlas>());
				}
				if (Atlas(item.m_sItemAtlas) == null && !string.IsNullOrEmpty(item.m_sItemAtlas))
				{
					s_atlases.Add(Make(item.m_sItemAtlas, group, 0, 0).AddComponent<UIAtlas>());
				}
			}
		}
	}

	/// <summary>
	/// Returns the first atlas with that name, or null when none matches.
	/// </summary>
	private static UIAtlas Atlas(string name)
	{
		return s_atlases.Find(a => a.name == name);
	}

	/// <summary>
	/// The topping and extra sprites use the item atlas of the first entry in their tables, so
	/// those tables must not be empty; a name with no atlas leaves the sprite's atlas null. The
	/// topping sprite sits on the template itself, while spoon and extra put it on a child.
	/// </summary>
	private static void SharedPrefabs()
	{
		s_topping = Prefab("Topping");
		s_topping.AddComponent<uitopping>().toppingSprite = Sprite(s_topping, string.Empty, Atlas(FroyoApp.toppingsTable.GetItem(0).m_sItemAtlas), 20);

		s_spoon = Prefab("Spoon");
		s_spoon.AddComponent<uispoon>().spoonSprite = Sprite(Make("SpoonSprite", s_spoon, 0, 0), string.Empty, null, 30);

		s_extra = Prefab("Extra");
		s_extra.AddComponent<uiextra>().extraSprite = Sprite(Make("ExtraSprite", s_extra, 0, 0), string.Empty, Atlas(FroyoApp.extrasTable.GetItem(0).m_sItemAtlas), 15);

		s_letter = Prefab("Letter");
		UILabel letterLabel = Make("LetterLabel", s_letter, 0, 0).AddComponent<UILabel>();
		letterLabel.depth = 40;
		s_letter.AddComponent<uiextra>().fontLabel = letterLabel;

		s_gridItem = Prefab("GridItem");
		griditem item = s_gridItem.AddComponent<griditem>();
		// The target stays null here; baseitemselectoverlay.PopulateGrid points each copy's
		// message at the overlay that made it.
		Message(s_gridItem, null, "OnGridItemClicked", UIButtonMessage.Trigger.OnClick);
		item.icon = Sprite(Make("Icon", s_gridItem, 0, 0), string.Empty, null, 2);
		// The lock sprite sits at the corner offset (30, -30) above the icon, at depth 3 over the
		// icon's 2; Runner reports it as locked or unlocked from its active state.
		item.lockSprite = Sprite(Make("Lock", s_gridItem, 30, -30), "lock", null, 3);

		s_letterItem = Prefab("LetterItem");
		griditem letterItem = s_letterItem.AddComponent<griditem>();
		Message(s_letterItem, null, "OnGridItemClicked", UIButtonMessage.Trigger.OnClick);
		letterItem.fontItem = Make("Label", s_letterItem, 0, 0).AddComponent<UILabel>();
		letterItem.lockSprite = Sprite(Make("Lock", s_letterItem, 30, -30), "lock", null, 3);

		// Both buttons have no target set.
		s_adjustBar = Prefab("AdjustBar");
		Button(s_adjustBar, "Accept", 400, -270, null, "OnAdjustAccept");
		Button(s_adjustBar, "Cancel", -400, -270, null, "OnAdjustCanceled");
	}

	private static GameObject TitleScreen()
	{
		GameObject root = Prefab("TitleScreen");
		titlescreen screen = root.AddComponent<titlescreen>();
		GameObject logo = Make("Logo", root, 0, 150);
		Sprite(logo, "title_logo", null, 1);
		// The logo grows from 0.8 to full size over 0.5 s as part of the title screen's intro.
		screen.titleAnim = Grow(logo, Scale(0.8f), Scale(1f), 0.5f, null, null);
		screen.introTransitions.Add(screen.titleAnim);
		Button(root, "Start", 0, -40, root, "OnStartGameClicked");
		screen.storeButton = Button(root, "Store", -300, -240, root, "OnStoreButtonClicked");
		Button(root, "RateMe", -100, -240, root, "OnRateMeButtonClicked");
		Button(root, "Gallery", 100, -240, root, "OnFroyoSocialClicked");
		Button(root, "FacebookPage", 300, -240, root, "OnGotoFacebookPagePressed");
		Button(root, "Credits", 400, 260, root, "OnCreditsButtonPressed");
		Outro(screen);
		return root;
	}

	private static GameObject CreditsScreen()
	{
		GameObject root = Prefab("CreditsScreen");
		creditsscreen screen = root.AddComponent<creditsscreen>();
		Button(root, "Back", -400, 270, root, "OnBackButtonPressed");
		Outro(screen);
		return root;
	}

	/// <summary>
	/// Three frames sit 350 apart at x 0, 350 and 700 inside the draggable panel, each sending both
	/// a click and a release message to the screen. The three page dots sit at x -40, 0 and 40.
	/// </summary>
	private static GameObject TutorialScreen()
	{
		GameObject root = Prefab("TutorialScreen");
		tutorial screen = root.AddComponent<tutorial>();
		GameObject pages = Make("Pages", root, 0, 20);
		UIDraggablePanel panel = pages.AddComponent<UIDraggablePanel>();
		panel.viewSize = 420f;
		screen.centerOnChild = pages.AddComponent<UICenterOnChild>();
		screen.panelTransform = pages.transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject frame = Make("Frame", pages, 350 * i, 0);
			Sprite(frame, "tutorial_" + (i + 1), null, 1);
			frame.AddComponent<UIDragPanelContents>().draggablePanel = panel;
			Message(frame, root, "OnFrameClicked", UIButtonMessage.Trigger.OnClick);
			Message(frame, root, "OnFrameReleased", UIButtonMessage.Trigger.OnRelease);
		}
		screen.scrollbar = Make("ScrollBar", root, 0, -220).AddComponent<UIScrollBar>();
		panel.horizontalScrollBar = screen.scrollbar;
		for (int i = 0; i < 3; i++)
		{
			screen.pageDots.Add(Sprite(Make("Dot" + (i + 1), root, 40 * i - 40, -260), "point_down", null, 2));
		}
		Button(root, "Close", 420, 280, root, "OnCloseClicked");
		Outro(screen);
		return root;
	}

	/// <summary>
	/// The background template slides in from x 960 to 0 over 0.5 s and out to -960, and its outro
	/// calls BGOutroDone on the background object itself.
	/// </summary>
	private static GameObject BGOverlay()
	{
		GameObject bg = Prefab("Background");
		uibackground background = bg.AddComponent<uibackground>();
		GameObject texture = Make("BGTexture", bg, 0, 0);
		// Scales the texture to 960 by 640.
		texture.transform.localScale = new Vector3(960f, 640f, 1f);
		background.backgroundSprite = Texture(texture, "background", -10);
		background.intro = Move(bg, Pos(960, 0), Vector3.zero, 0.5f, null, null);
		background.outro = Move(bg, Vector3.zero, Pos(-960, 0), 0.5f, bg, "BGOutroDone");

		GameObject root = Prefab("BGOverlay");
		bgoverlay screen = root.AddComponent<bgoverlay>();
		screen.bgPrefab = bg;
		Outro(screen);
		return root;
	}

	private static GameObject FroyoRenderer()
	{
		GameObject cup = Prefab("Cup");
		cupsprite cupScript = cup.AddComponent<cupsprite>();
		cupScript.cupBack = Texture(Make("CupBack", cup, 0, 0), "cup_back", 1);
		cupScript.cupFront = Texture(Make("CupFront", cup, 0, 0), "cup_front", 10);
		// The cup slides in from x 600 and out to -600 over 0.4 s, its outro calling OnOutroDone
		// on the cup.
		cupScript.introTransition = Move(cup, Pos(600, 0), Vector3.zero, 0.4f, null, null);
		cupScript.outroTransition = Move(cup, Vector3.zero, Pos(-600, 0), 0.4f, cup, "OnOutroDone");

		GameObject root = Prefab("FroyoRenderer");
		froyorenderer screen = root.AddComponent<froyorenderer>();
		screen.cupPrefab = cup;
		screen.toppingPrefab = s_topping;
		screen.spoonPrefab = s_spoon;
		screen.extrasPrefab = s_extra;
		screen.fontPrefab = s_letter;
		screen.froyoRoot = Make("FroyoRoot", root, 0, -80);
		// Both tweens start and end at the same value.
		Move(screen.froyoRoot, Vector3.zero, Vector3.zero, 0.25f, null, null);
		Grow(screen.froyoRoot, Vector3.one, Vector3.one, 0.25f, null, null);
		// Four swirls stack at y 30, 65, 100 and 135 with depths 5 to 8, each growing from 0.2 to
		// full size in 0.4 s and reporting OnSwirlAnimComplete to the renderer. They start
		// inactive.
		for (int i = 0; i < 4; i++)
		{
			GameObject swirl = Make("Swirl" + (i + 1), screen.froyoRoot, 0, 30 + 35 * i);
			Sprite(swirl, string.Empty, null, 5 + i);
			Grow(swirl, Scale(0.2f), Scale(1f), 0.4f, root, "OnSwirlAnimComplete");
			swirl.SetActive(false);
			screen.swirls.Add(swirl);
		}
		Outro(screen);
		return root;
	}

	private static GameObject CupSelect()
	{
		cupselectoverlay screen = ItemScreen<cupselectoverlay>("CupSelectOverlay", s_gridItem, false);
		Button(screen.gameObject, "Machine", 330, 40, screen.gameObject, "OnFroyoMachineHandleClicked");
		return screen.gameObject;
	}

	/// <summary>
	/// The strip is hidden at first and its fill tween reports OnStripDone after 0.5 s. The handle
	/// starts at the top marker's position, and the two markers sit 200 units apart at y 100 and
	/// -100.
	/// </summary>
	private static GameObject FlavorSelect()
	{
		flavorselectoverlay screen = ItemScreen<flavorselectoverlay>("FlavorSelectOverlay", s_gridItem, true);
		GameObject root = screen.gameObject;
		GameObject strip = Make("Strip", root, 120, 90);
		screen.froyoStrip = strip.AddComponent<UIFilledSprite>();
		screen.froyoStrip.depth = 4;
		Tween<TweenFill>(strip, 0.5f, root, "OnStripDone");
		strip.SetActive(false);
		GameObject handle = Make("Handle", root, 330, 100);
		screen.handleSprite = Sprite(handle, "taylor_handle_0", null, 3);
		Message(handle, root, "OnFroyoMachineHandleDragged", UIButtonMessage.Trigger.OnDrag);
		Message(handle, root, "OnFroyoHandleReleased", UIButtonMessage.Trigger.OnRelease);
		screen.handleTopMarker = Make("HandleTop", root, 330, 100);
		screen.handleBottomMarker = Make("HandleBottom", root, 330, -100);
		return root;
	}

	private static GameObject ToppingSelect()
	{
		toppingselectoverlay screen = ItemScreen<toppingselectoverlay>("ToppingSelectOverlay", s_gridItem, true);
		screen.toppingPrefab = s_topping;
		PlaceInput(screen.gameObject, "OnPlaceToppingPressed", "OnToppingDragged", "OnToppingReleased");
		return screen.gameObject;
	}

	private static GameObject SpoonSelect()
	{
		spoonselectoverlay screen = ItemScreen<spoonselectoverlay>("SpoonSelectOverlay", s_gridItem, true);
		screen.spoonPrefab = s_spoon;
		PlaceInput(screen.gameObject, "OnPlaceSpoonPressed", "OnSpoonDragged", "OnSpoonReleased");
		return screen.gameObject;
	}

	private static GameObject ExtraSelect()
	{
		extraselectoverlay screen = ItemScreen<extraselectoverlay>("ExtraSelectOverlay", s_gridItem, true);
		screen.multitouchItemPrefab = s_extra;
		screen.placementInput = PlaceInput(screen.gameObject, "OnPlaceItemPressed", null, "OnPlaceExtraReleased");
		return screen.gameObject;
	}

	private static GameObject FontSelect()
	{
		fontselectoverlay screen = ItemScreen<fontselectoverlay>("FontSelectOverlay", s_letterItem, true);
		screen.multitouchItemPrefab = s_letter;
		screen.placementInput = PlaceInput(screen.gameObject, "OnPlaceItemPressed", null, "OnPlaceExtraReleased");
		return screen.gameObject;
	}

	/// <summary>
	/// Builds the parts every selection step shares and returns the added component. The back
	/// message name must match baseitemselectoverlay's OnBackButtonPresed exactly, since the
	/// message calls it by name. Undo is only added when asked, and the multitouch fields are only
	/// set when the screen derives from basemultitouchadjustoverlay.
	/// </summary>
	private static T ItemScreen<T>(string name, GameObject gridItem, bool bUndo) where T : baseitemselectoverlay
	{
		GameObject root = Prefab(name);
		T screen = root.AddComponent<T>();
		screen.froyoPlacementMarker = Make("FroyoMarker", root, 120, -80);
		screen.gridRoot = Make("Grid", root, -330, 200);
		screen.gridRoot.AddComponent<UITable>();
		screen.gridItemPrefab = gridItem;
		GameObject top = Make("TopBar", root, 0, 270);
		GameObject bottom = Make("BottomBar", root, 0, -270);
		Button(top, "Back", -400, 0, root, "OnBackButtonPresed");
		if (bUndo)
		{
			screen.undoButton = StateButton(bottom, "Undo", 250, 0, root, "OnUndoPressed");
		}
		screen.nextButton = StateButton(bottom, "Next", 400, 0, root, "OnNextButtonPressed");
		basemultitouchadjustoverlay adjust = screen as basemultitouchadjustoverlay;
		if (adjust != null)
		{
			adjust.topBarRoot = top;
			adjust.bottomBarButtons = bottom;
			adjust.multitouchInstructionsPrefab = s_adjustBar;
		}
		Outro(screen);
		return screen;
	}

	/// <summary>
	/// Press and release messages are always added and drag only when a name is given. The returned
	/// object is kept by the extra and font screens as their placementInput.
	/// </summary>
	private static GameObject PlaceInput(GameObject root, string press, string drag, string release)
	{
		GameObject place = Make("Place", root, 120, -20);
		Caption(place, "Place");
		Message(place, root, press, UIButtonMessage.Trigger.OnPress);
		if (drag != null)
		{
			Message(place, root, drag, UIButtonMessage.Trigger.OnDrag);
		}
		Message(place, root, release, UIButtonMessage.Trigger.OnRelease);
		return place;
	}

	/// <summary>
	/// The four digit sprites sit 60 units apart, at x -90, -30, 30 and 90, and all start on
	/// "lcdfont_0".
	/// </summary>
	private static GameObject WeighOverlay()
	{
		GameObject root = Prefab("WeighOverlay");
		weighoverlay screen = root.AddComponent<weighoverlay>();
		GameObject counter = Make("Counter", root, 0, 200);
		screen.counterTable = counter.AddComponent<UITable>();
		screen.Tens = Sprite(Make("Tens", counter, -90, 0), "lcdfont_0", null, 2);
		screen.Ones = Sprite(Make("Ones", counter, -30, 0), "lcdfont_0", null, 2);
		screen.tenths = Sprite(Make("Tenths", counter, 30, 0), "lcdfont_0", null, 2);
		screen.hundreths = Sprite(Make("Hundredths", counter, 90, 0), "lcdfont_0", null, 2);
		screen.froyoPlacementMarker = Make("FroyoMarker", root, 0, -60);
		screen.nextButton = StateButton(root, "Continue", 400, -270, root, "OnContinueButtonClicked");
		Outro(screen);
		return root;
	}

	/// <summary>
	/// The restore template has no message target set.
	/// </summary>
	private static GameObject ShopScreen()
	{
		GameObject restore = Prefab("Restore");
		Sprite(restore, "store_restore", null, 2);
		Message(restore, null, "OnRestorePurchasesClicked", UIButtonMessage.Trigger.OnClick);

		GameObject root = Prefab("ShopScreen");
		shopscreen screen = root.AddComponent<shopscreen>();
		screen.packagePrefab = Package("Package");
		screen.unlockAllPrefab = Package("UnlockAll");
		screen.restorePrefab = restore;
		screen.storeTable = Make("Packages", root, 0, 220).AddComponent<UITable>();
		Button(root, "Back", -400, 270, root, "OnBackButtonPressed");
		Outro(screen);
		return root;
	}

	/// <summary>
	/// The buy and owned sprites share the same spot at (150, 0).
	/// </summary>
	private static GameObject Package(string name)
	{
		GameObject go = Prefab(name);
		storepackageprefab package = go.AddComponent<storepackageprefab>();
		Message(go, null, "OnPackageButtonPressed", UIButtonMessage.Trigger.OnClick);
		package.packageSprite = Sprite(Make("Icon", go, -100, 0), string.Empty, null, 2);
		package.buyItSprite = Sprite(Make("Buy", go, 150, 0), "store_buy", null, 3);
		package.ownItSprite = Sprite(Make("Own", go, 150, 0), "store_owned", null, 3);
		return go;
	}

	/// <summary>
	/// The share button column starts hidden and is handed to the screen as rootObj; the wipe-off
	/// marker lies far off screen at x -1000.
	/// </summary>
	private static GameObject ShareOverlay()
	{
		GameObject root = Prefab("ShareOverlay");
		shareoverlay screen = root.AddComponent<shareoverlay>();
		GameObject buttons = Make("ShareButtons", root, 330, 0);
		Button(buttons, "SaveToGallery", 0, 200, root, "OnSaveToGalleryPressed");
		Button(buttons, "Email", 0, 120, root, "OnEmailButtonClicked");
		Button(buttons, "Facebook", 0, 40, root, "OnFacebookButtonPressed");
		Button(buttons, "Twitter", 0, -40, root, "OnTwitterButtonPressed");
		Button(buttons, "Upload", 0, -120, root, "OnUploadToR2Pressed");
		Button(buttons, "MakeAnother", 0, -220, root, "OnMakeNewFroyoPressed");
		buttons.SetActive(false);
		screen.rootObj = buttons;
		screen.wipeoffMarker = Make("WipeOff", root, -1000, -80);
		Outro(screen);
		return root;
	}

	/// <summary>
	/// The parent is set before localPosition, so the given x and y end up relative to the parent.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = Pos(x, y);
		return go;
	}

	private static GameObject Prefab(string name)
	{
		return Make(name, s_holder, 0, 0);
	}

	private static Vector3 Pos(float x, float y)
	{
		return new Vector3(x, y, 0f);
	}

	private static Vector3 Scale(float f)
	{
		return new Vector3(f, f, 1f);
	}

	private static UISprite Sprite(GameObject go, string spriteName, UIAtlas atlas, int depth)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.atlas = atlas;
		sprite.depth = depth;
		return sprite;
	}

	private static UILabel Caption(GameObject go, string text)
	{
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		// Depth 50 draws captions above every sprite depth used here.
		label.depth = 50;
		return label;
	}

	private static UITexture Texture(GameObject go, string materialName, int depth)
	{
		UITexture texture = go.AddComponent<UITexture>();
		texture.material = new Material(materialName);
		texture.depth = depth;
		return texture;
	}

	private static UIButtonMessage Message(GameObject go, GameObject target, string functionName, UIButtonMessage.Trigger trigger)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		message.trigger = trigger;
		return message;
	}

	private static GameObject Button(GameObject parent, string name, float x, float y, GameObject target, string functionName)
	{
		GameObject go = Make(name, parent, x, y);
		Caption(go, name);
		Message(go, target, functionName, UIButtonMessage.Trigger.OnClick);
		return go;
	}

	private static UIButton StateButton(GameObject parent, string name, float x, float y, GameObject target, string functionName)
	{
		return Button(parent, name, x, y, target, functionName).AddComponent<UIButton>();
	}

	/// <summary>
	/// Created disabled, so the tween does not run until something enables it; when it finishes it
	/// calls the named method on the receiver.
	/// </summary>
	private static T Tween<T>(GameObject go, float duration, GameObject receiver, string callWhenFinished) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		tween.duration = duration;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = callWhenFinished;
		return tween;
	}

	private static TweenPosition Move(GameObject go, Vector3 from, Vector3 to, float duration, GameObject receiver, string callWhenFinished)
	{
		TweenPosition tween = Tween<TweenPosition>(go, duration, receiver, callWhenFinished);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	private static TweenScale Grow(GameObject go, Vector3 from, Vector3 to, float duration, GameObject receiver, string callWhenFinished)
	{
		TweenScale tween = Tween<TweenScale>(go, duration, receiver, callWhenFinished);
		tween.from = from;
		tween.to = to;
		return tween;
	}

	/// <summary>
	/// Every screen gets the same outro: a 0.25 s slide from the origin to x -960.
	/// </summary>
	private static void Outro(UIScreen screen)
	{
		screen.outroTransitions.Add(Move(screen.gameObject, Vector3.zero, Pos(-960, 0), 0.25f, null, null));
	}
}
