using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class represents the current state of the player's Froyo
/// </summary>
public class Froyo : MonoBehaviour
{
    /// <summary>
    /// Maximum number of swirls that will be placed on your froyo
    /// </summary>
    public const int MAX_SWIRLS = 4;

    /// <summary>
    /// The Cup Index - what flavour of cup does the player selected
    /// </summary>
    [HideInInspector]
    public int m_nCupIndex = -1;

    /// <summary>
    /// A new froyo resets this to the default background, not to -1 as it does the cup.
    /// </summary>
    [HideInInspector]
    public int m_nBGIndex = backgroundsdata.DefaultBackgroundIndex;

    /// <summary>
    /// The set of player flavors
    /// </summary>
    public Stack<int> mFlavors = new Stack<int>();

    /// <summary>
    /// The set of player toppings - managed as a stack in case we want to pulll the last one off
    /// </summary>
    public Stack<PlacedItem> mToppings = new Stack<PlacedItem>();
    /// <summary>
    /// Same last-in, first-out rule as toppings. Each count is also the zero-based index the next
    /// pushed item gets.
    /// </summary>
    public Stack<PlacedItem> mSpoons = new Stack<PlacedItem>();
    public Stack<PlacedItem> mExtras = new Stack<PlacedItem>();
    public Stack<PlacedItem> mFont = new Stack<PlacedItem>();

    /// <summary>
    /// Set in Start, so Get returns null until a Froyo has started. It then returns the last Froyo
    /// whose Start ran.
    /// </summary>
    private static Froyo instance = null;
    public static Froyo Get()
    {
        return instance;
    }

    /// <summary>
    /// Calculates the total weight of all the flavors and toppings in the calories object
    /// </summary>
    /// <returns>The weight of all flavors and toppings</returns>
    public float CalcWeight()
    {
        // Spoons and lettering are not weighed. For example, 2 flavours, 10 toppings and 1 extra
        // give 3 + 0.73 + 0.32 = 4.05.
        return mFlavors.Count * 1.5f + mToppings.Count * 0.073f + mExtras.Count * 0.32f;
    }


    /// <summary>
    /// Start function
    /// </summary>
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Initial Listener Registration
    /// </summary>
    void OnEnable()
    {
        // Listeners exist only while enabled, so a disabled Froyo ignores menu events but keeps
        // its state. EventSystem.Get() must already return an instance here.
        EventSystem.Get().AddListener<CupSelectedEvent>(OnCupSelectedEvent);
        EventSystem.Get().AddListener<BackgroundSelectedEvent>(OnBackgroundSelectedEvent);
        EventSystem.Get().AddListener<FlavorSelectedEvent>(OnFlavorSelectedEvent);
        EventSystem.Get().AddListener<FlavorRemoveRequestEvent>(OnFlavorRemoveRequestEvent);
        EventSystem.Get().AddListener<ToppingSelectedEvent>(OnToppingSelectedEvent);
        EventSystem.Get().AddListener<ToppingRemoveRequestEvent>(OnToppingRemoveRequestEvent);
        EventSystem.Get().AddListener<SpoonSelectedEvent>(OnSpoonSelectedEvent);
        EventSystem.Get().AddListener<SpoonRemoveRequestEvent>(OnSpoonRemoveRequestEvent);
        EventSystem.Get().AddListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().AddListener<ExtraSelectedEvent>( OnExtraSelectedEvent );
        EventSystem.Get().AddListener<ExtraRemoveRequestEvent>( OnExtraRemoveRequestEvent );
        EventSystem.Get().AddListener<FontSelectedEvent>( OnFontSelectedEvent );
        EventSystem.Get().AddListener<FontRemoveRequestEvent>( OnFontRemoveRequestEvent );
    }

    /// <summary>
    /// Must mirror OnEnable entry for entry, or a handler keeps being invoked after disable.
    /// </summary>
    void OnDisable()
    {
        EventSystem.Get().RemoveListener<CupSelectedEvent>(OnCupSelectedEvent);
        EventSystem.Get().RemoveListener<BackgroundSelectedEvent>(OnBackgroundSelectedEvent);
        EventSystem.Get().RemoveListener<FlavorSelectedEvent>(OnFlavorSelectedEvent);
        EventSystem.Get().RemoveListener<FlavorRemoveRequestEvent>(OnFlavorRemoveRequestEvent);
        EventSystem.Get().RemoveListener<ToppingSelectedEvent>(OnToppingSelectedEvent);
        EventSystem.Get().RemoveListener<ToppingRemoveRequestEvent>(OnToppingRemoveRequestEvent);
        EventSystem.Get().RemoveListener<SpoonSelectedEvent>(OnSpoonSelectedEvent);
        EventSystem.Get().RemoveListener<SpoonRemoveRequestEvent>(OnSpoonRemoveRequestEvent);
        EventSystem.Get().RemoveListener<MakeNewFroyoEvent>(OnMakeNewFroyoEvent);
        EventSystem.Get().RemoveListener<ExtraSelectedEvent>( OnExtraSelectedEvent );
        EventSystem.Get().RemoveListener<ExtraRemoveRequestEvent>( OnExtraRemoveRequestEvent );
        EventSystem.Get().RemoveListener<FontSelectedEvent>( OnFontSelectedEvent );
        EventSystem.Get().RemoveListener<FontRemoveRequestEvent>( OnFontRemoveRequestEvent );
    }

    /// <summary>
    /// Event Handler - Start a new Froyo - reset the Cup index
    /// </summary>
    private void OnMakeNewFroyoEvent(MakeNewFroyoEvent e)
    {
        // -1 marks no cup chosen. The background returns to its default instead.
        m_nCupIndex = -1;
        m_nBGIndex = backgroundsdata.DefaultBackgroundIndex;
        mFlavors.Clear();
        mToppings.Clear();
        mSpoons.Clear();
        mExtras.Clear();
        mFont.Clear();
    }

    /// <summary>
    /// Grab the Cup Index from the event
    /// </summary>
    /// <param name="e"></param>
    private void OnCupSelectedEvent(CupSelectedEvent e)
    {
        // The index is stored unchecked.
        m_nCupIndex = e.m_nItemIndex;
    }

    private void OnBackgroundSelectedEvent( BackgroundSelectedEvent e)
    {
        m_nBGIndex = e.m_nItemIndex;
    }

    /// <summary>
    /// Flavorful
    /// </summary>
    /// <param name="e"></param>
    private void OnFlavorSelectedEvent(FlavorSelectedEvent e)
    {
        // Only this stack has a cap. The others grow without limit.
        if (mFlavors.Count < MAX_SWIRLS)
        {
            // Read before Push, so the new swirl's zero-based slot equals the old count and the
            // first flavour is swirl 0.
            int nNewSwirlIndex = mFlavors.Count;
            mFlavors.Push(e.m_nFlavorIndex);

            EventSystem.Get().Dispatch(new FlavorAddedEvent(e.m_nFlavorIndex, nNewSwirlIndex));
        }
        else
        {
            // At MAX_SWIRLS the flavour is dropped and listeners are told instead.
            EventSystem.Get().Dispatch(new FlavorAddFailedEvent());
        }
    }

    private void OnFlavorRemoveRequestEvent(FlavorRemoveRequestEvent e)
    {
        // On an empty stack nothing is removed and no event is sent.
        if (mFlavors.Count > 0)
        {
            // Taken before Pop so it names the slot being vacated. With 3 flavours this gives
            // swirl 2.
            int swirlIndex = mFlavors.Count - 1;
            mFlavors.Pop();
            EventSystem.Get().Dispatch(new FlavorRemovedEvent(swirlIndex));
        }
    }

    /// <summary>
    /// Toppings
    /// </summary>
    /// <param name="e"></param>
    private void OnToppingSelectedEvent(ToppingSelectedEvent e)
    {
        // Counted before Push so it is the new topping's zero-based position.
        int nNewToppingIndex = mToppings.Count;
        mToppings.Push(e.m_oItem);

        EventSystem.Get().Dispatch(new ToppingAddedEvent(e.m_oItem, nNewToppingIndex));
    }

    private void OnToppingRemoveRequestEvent(ToppingRemoveRequestEvent e)
    {
        if (mToppings.Count > 0)
        {
            // The popped item is discarded. The removed event carries none of its data.
            mToppings.Pop();
            EventSystem.Get().Dispatch(new ToppingRemovedEvent());
        }
    }

    /// <summary>
    /// Extras
    /// </summary>
    /// <param name="e"></param>
    private void OnExtraSelectedEvent(ExtraSelectedEvent e)
    {
        // Counted before Push, so it gives the new extra's zero-based position.
        int nNewExtraIndex = mExtras.Count;
        mExtras.Push(e.m_oItem);

        EventSystem.Get().Dispatch(new ExtraAddedEvent(e.m_oItem, nNewExtraIndex));
    }

    private void OnExtraRemoveRequestEvent(ExtraRemoveRequestEvent e)
    {
        if (mExtras.Count > 0)
        {
            mExtras.Pop();
            EventSystem.Get().Dispatch(new ExtraRemovedEvent());
        }
    }

    /// <summary>
    /// custom font
    /// </summary>
    /// <param name="e"></param>
    private void OnFontSelectedEvent(FontSelectedEvent e)
    {
        // Counted before Push, so it gives the new lettering's zero-based position.
        int nNewFontIndex = mFont.Count;
        mFont.Push(e.m_oItem);

        EventSystem.Get().Dispatch(new FontAddedEvent(e.m_oItem, nNewFontIndex));
    }

    private void OnFontRemoveRequestEvent(FontRemoveRequestEvent e)
    {
        if (mFont.Count > 0)
        {
            mFont.Pop();
            EventSystem.Get().Dispatch(new FontRemovedEvent());
        }
    }

    /// <summary>
    /// Spoons
    /// </summary>
    /// <param name="e"></param>
    private void OnSpoonSelectedEvent(SpoonSelectedEvent e)
    {
        // Counted before Push, so it gives the new spoon's zero-based position.
        int nNewSpoonIndex = mSpoons.Count;
        mSpoons.Push(e.m_oItem);

        EventSystem.Get().Dispatch(new SpoonAddedEvent(e.m_oItem, nNewSpoonIndex));
    }

    private void OnSpoonRemoveRequestEvent(SpoonRemoveRequestEvent e)
    {
        if (mSpoons.Count > 0)
        {
            mSpoons.Pop();
            EventSystem.Get().Dispatch(new SpoonRemovedEvent());
        }
    }

}
