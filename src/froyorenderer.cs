/*
 * Builds the on-screen frozen yogurt as children of froyoRoot, driven by events from EventSystem
 * that are subscribed while the screen is enabled and unsubscribed when it is disabled. A cup
 * selection adds a new cup object and plays the old cup's outro, while swirl events show, restyle
 * and animate reused entries of the swirls list. Toppings, extras, spoons and fonts are each
 * created from their own prefab under froyoRoot and pushed onto their own stack. Removal events
 * ignore which item they name and pop the newest item of that kind, so removal is
 * last-in-first-out. A make-new event clears froyoRoot's children, and a move event tweens
 * froyoRoot's position and scale toward another object.
 */
using UnityEngine;
using System.Collections.Generic;

public class froyorenderer : UIScreen
{
    public GameObject cupPrefab;
    public GameObject toppingPrefab;
    public GameObject spoonPrefab;
    public GameObject extrasPrefab;
    public GameObject fontPrefab;
    public GameObject froyoRoot;
    /// <summary>
    /// The cup now on screen; it is replaced on each cup selection and destroyed when the screen is
    /// disabled.
    /// </summary>
    private cupsprite curCup;
    /// <summary>
    /// Swirl objects are reused rather than created; they are looked up by swirl index and switched
    /// on or off.
    /// </summary>
    public List<GameObject> swirls = new List<GameObject>();
    /// <summary>
    /// Each added object is pushed here, and each removal event pops it again in reverse order of
    /// adding.
    /// </summary>
    protected Stack<GameObject> mToppings = new Stack<GameObject>();
    protected Stack<GameObject> mExtras = new Stack<GameObject>();
    protected Stack<GameObject> mSpoons = new Stack<GameObject>();
    protected Stack<GameObject> mFonts = new Stack<GameObject>();



    /// <summary>
    /// Every AddListener here has a matching RemoveListener in OnDisableInternal, so handlers are
    /// not called while the screen is disabled.
    /// </summary>
    protected override void OnEnableInternal()
    {
        base.OnEnableInternal();

        EventSystem.Get().AddListener<CupSelectedEvent>(OnCupSelectedEvent);
        EventSystem.Get().AddListener<MoveFroyoEvent>(OnMoveFroyoEvent);
        EventSystem.Get().AddListener<FlavorAddedEvent>(OnFlavorAddedEvent);
        EventSystem.Get().AddListener<FlavorRemovedEvent>(OnFlavorRemovedEvent);
        EventSystem.Get().AddListener<StartSwirlEvent>(OnStartSwirlEvent);
        EventSystem.Get().AddListener<ToppingAddedEvent>(OnToppingAddedEvent);
        EventSystem.Get().AddListener<ToppingRemovedEvent>(OnToppingRemovedEvent);
        EventSystem.Get().AddListener<SpoonAddedEvent>(OnSpoonAddedEvent);
        EventSystem.Get().AddListener<SpoonRemovedEvent>(OnSpoonRemovedEvent);
        EventSystem.Get().AddListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().AddListener<ExtraAddedEvent>(OnExtraAddedEvent);
        EventSystem.Get().AddListener<ExtraRemovedEvent>(OnExtraRemovedEvent);
        EventSystem.Get().AddListener<FontAddedEvent>(OnFontAddedEvent);
        EventSystem.Get().AddListener<FontRemovedEvent>(OnFontRemovedEvent);
    }

    protected override void OnDisableInternal()
    {
        base.OnDisableInternal();

        EventSystem.Get().RemoveListener<CupSelectedEvent>(OnCupSelectedEvent);
        EventSystem.Get().RemoveListener<MoveFroyoEvent>(OnMoveFroyoEvent);
        EventSystem.Get().RemoveListener<FlavorAddedEvent>(OnFlavorAddedEvent);
        EventSystem.Get().RemoveListener<FlavorRemovedEvent>(OnFlavorRemovedEvent);
        EventSystem.Get().RemoveListener<StartSwirlEvent>(OnStartSwirlEvent);
        EventSystem.Get().RemoveListener<ToppingAddedEvent>(OnToppingAddedEvent);
        EventSystem.Get().RemoveListener<ToppingRemovedEvent>(OnToppingRemovedEvent);
        EventSystem.Get().RemoveListener<SpoonAddedEvent>(OnSpoonAddedEvent);
        EventSystem.Get().RemoveListener<SpoonRemovedEvent>(OnSpoonRemovedEvent);
        EventSystem.Get().RemoveListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().RemoveListener<ExtraAddedEvent>(OnExtraAddedEvent);
        EventSystem.Get().RemoveListener<ExtraRemovedEvent>(OnExtraRemovedEvent);
        EventSystem.Get().RemoveListener<FontAddedEvent>(OnFontAddedEvent);
        EventSystem.Get().RemoveListener<FontRemovedEvent>(OnFontRemovedEvent);

        // The cup is destroyed along with the screen; the other stacked objects stay under
        // froyoRoot.
        if (curCup != null)
        {
            curCup.DestroySelf();
        }
    }

    private void OnMakeNewFroyoEvent(MakeNewFroyoEvent e)
    {
        // Removes the cup and every added topping, extra, spoon and font in one pass, because all
        // of them are created as children of froyoRoot.
        foreach (Transform child in froyoRoot.transform)
        {
            Destroy(child.gameObject);
        }
    }


    private void OnStartSwirlEvent(StartSwirlEvent e)
    {
        // e.m_nSwirlIndex must be a valid index into swirls, or the list lookup throws.
        GameObject swirl = swirls[e.m_nSwirlIndex];
        NGUITools.SetActive(swirl, true);
        UITweener tween = swirl.GetComponentInChildren<UITweener>();
        if (tween)
        {
            // Reset before Play restarts the tween from its beginning each time a reused swirl is
            // shown.
            tween.Reset();
            tween.Play(true);
        }
        UISprite swirlsprite = swirl.GetComponentInChildren<UISprite>();
        if (swirlsprite != null)
        {
            // The atlas comes from the flavor, and the sprite comes from both flavor and swirl
            // index, so one swirl slot can show different art for each flavor.
            swirlsprite.atlas = uiSystem.GetAtlas(FroyoApp.flavorTable.GetItem(e.m_nFlavorIndex).m_sItemAtlas);
            swirlsprite.spriteName = FroyoApp.flavorTable.GetSwirlSprite(e.m_nFlavorIndex, e.m_nSwirlIndex);
        }
        TweenScale scaletween = swirl.GetComponentInChildren<TweenScale>();
        if (scaletween != null)
        {
            // The scale tween reports its finish to this object rather than to the swirl, so the
            // finish can be passed on by OnSwirlAnimComplete.
            scaletween.eventReceiver = this.gameObject;
        }
    }

    /// <summary>
    /// Adding a flavor changes nothing on screen; swirls only appear through StartSwirlEvent.
    /// </summary>
    private void OnFlavorAddedEvent(FlavorAddedEvent e)
    {

    }

    private void OnFlavorRemovedEvent(FlavorRemovedEvent e)
    {
        // The swirl is only hidden, not destroyed, so a later StartSwirlEvent can show it again.
        GameObject swirl = swirls[e.mSwirlIndex];
        NGUITools.SetActive(swirl, false);
    }

    /// <summary>
    /// Passes the finished swirl animation on as a SwirlAnimDoneEvent for other listeners.
    /// </summary>
    private void OnSwirlAnimComplete()
    {
        EventSystem.Get().Dispatch(new SwirlAnimDoneEvent());
    }

    private void OnCupSelectedEvent(CupSelectedEvent e)
    {
        // The old cup is not destroyed here; its outro plays while the new cup's intro plays, and
        // both sit under froyoRoot.
        if (curCup != null)
        {
            curCup.outroTransition.Play(true);
        }
        var cdata = cupsdata.cupData[e.m_nItemIndex];
        GameObject cupobj = NGUITools.AddChild(froyoRoot, this.cupPrefab);
        curCup = cupobj.GetComponent<cupsprite>();
        curCup.LoadAndSetup(cdata);

        // The intro's finish is reported to this object, the same way as the swirl scale tween.
        curCup.introTransition.eventReceiver = this.gameObject;
        curCup.introTransition.Play(true);
    }

    private void OnToppingAddedEvent(ToppingAddedEvent e)
    {
        // e.m_nToppingNumber becomes a depth offset in uitopping.Setup, so later toppings with
        // higher numbers draw above earlier ones.
        GameObject toppingObj = NGUITools.AddChild(froyoRoot, this.toppingPrefab);
        uitopping topping = toppingObj.GetComponentInChildren<uitopping>();
        if (topping != null)
        {
            topping.Setup(e.m_oItem.m_nItemIndex, e.m_oItem.m_nItemVariation, e.m_oItem.m_fRotation, e.m_nToppingNumber);
            topping.PlaceLocal(e.m_oItem.m_vPos);
        }
        // The object is pushed even if it has no uitopping, which keeps one stack entry for each
        // add event.
        mToppings.Push(toppingObj);
    }

    private void OnToppingRemovedEvent(ToppingRemovedEvent e)
    {
        // With no guard on Count, a removal on an empty stack makes Pop throw
        // InvalidOperationException.
        GameObject toppingObj = mToppings.Pop();
        NGUITools.Destroy(toppingObj);
    }

    private void OnExtraAddedEvent(ExtraAddedEvent e)
    {
        GameObject extraObj = NGUITools.AddChild(froyoRoot, this.extrasPrefab);
        uiextra extra = extraObj.GetComponentInChildren<uiextra>();
        if (extra != null)
        {
            // Extras read their item from extrasTable and get the topping number as depth, plus
            // the event's rotation and scale.
            extra.Setup(FroyoApp.extrasTable.GetItem(e.m_oItem.m_nItemIndex), e.m_nToppingNumber, e.m_oItem.m_fRotation, e.m_oItem.m_fScale);
            extra.PlaceLocal(e.m_oItem.m_vPos);
        }
        mExtras.Push(extraObj);
    }

    private void OnExtraRemovedEvent(ExtraRemovedEvent e)
    {
        // The null check only skips a null entry; an empty stack still throws at Pop.
        GameObject extraObj = mExtras.Pop();
        if (extraObj != null)
        {
            NGUITools.Destroy(extraObj);
        }
    }


    private void OnFontAddedEvent(FontAddedEvent e)
    {
        // Fonts use the same uiextra component as extras but read fontTable and keep their own
        // stack, so removing a font never pops an extra.
        GameObject extraObj = NGUITools.AddChild(froyoRoot, this.fontPrefab);
        uiextra extra = extraObj.GetComponentInChildren<uiextra>();
        if (extra != null)
        {
            extra.Setup(FroyoApp.fontTable.GetItem(e.m_oItem.m_nItemIndex), e.m_nToppingNumber, e.m_oItem.m_fRotation, e.m_oItem.m_fScale);
            extra.PlaceLocal(e.m_oItem.m_vPos);
        }
        mFonts.Push(extraObj);
    }

    private void OnFontRemovedEvent(FontRemovedEvent e)
    {
        // When there is nothing to remove, the removal event is ignored.
        if (mFonts.Count > 0)
        {
            GameObject extraObj = mFonts.Pop();
            NGUITools.Destroy(extraObj);
        }
    }

    private void OnSpoonAddedEvent(SpoonAddedEvent e)
    {
        GameObject spoonObj = NGUITools.AddChild(froyoRoot, this.spoonPrefab);
        uispoon spoon = spoonObj.GetComponentInChildren<uispoon>();
        if (spoon != null)
        {
            // froyoRoot is given as the marker the spoon turns to face, and the spoon number is
            // its depth offset.
            spoon.Setup(e.m_oItem.m_nItemIndex, froyoRoot, e.m_nSpoonNumber, uiSystem);
            spoon.PlaceLocal(e.m_oItem.m_vPos);
        }
        mSpoons.Push(spoonObj);
    }

    private void OnSpoonRemovedEvent(SpoonRemovedEvent e)
    {
        if (mSpoons.Count > 0)
        {
            GameObject spoonObj = mSpoons.Pop();
            NGUITools.Destroy(spoonObj);
        }
    }

    /// <summary>
    /// from is taken from the current pose when the event arrives, so a second move made mid-tween
    /// continues from wherever froyoRoot is. The target's local values are copied as they are.
    /// </summary>
    private void OnMoveFroyoEvent(MoveFroyoEvent e)
    {
        TweenPosition tween = froyoRoot.GetComponent<TweenPosition>();
        if (tween)
        {
            tween.from = froyoRoot.transform.localPosition;
            tween.to = e.m_pMoveToRoot.transform.localPosition;
            tween.Reset();
            tween.Play(true);
        }

        TweenScale scale = froyoRoot.GetComponent<TweenScale>();
        if (scale)
        {
            scale.from = froyoRoot.transform.localScale;
            scale.to = e.m_pMoveToRoot.transform.localScale;
            scale.Reset();
            scale.Play(true);
        }
    }
}
