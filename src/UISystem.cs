/*
 * Creates named overlay prefabs under a root panel and tracks the latest instance for each name.
 * It also looks up atlases by their object name. Init must run before GetAtlas can find anything.
 * Init fills the atlas lookup from the atlases list and then calls InitInternal, where subclasses
 * register their prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISystem : MonoBehaviour 
{
	public GameObject rootPanel;
    protected Dictionary<string,GameObject> overlayPrefabs = new Dictionary<string,GameObject>();
	
	protected Dictionary<string,GameObject> activeOverlays = new Dictionary<string,GameObject>();
	
	public List<UIAtlas> atlases = new List<UIAtlas>();
	private Dictionary<string,UIAtlas> atlasDictionary = new Dictionary<string,UIAtlas>();
	
	public UIAtlas GetAtlas( string sAtlasName ) 
	{
		if( atlasDictionary.ContainsKey(sAtlasName) )
		{
			return atlasDictionary[sAtlasName];
		}
		
		Debug.LogError("Atlas not included in uisystem: " + sAtlasName);
		return null;
	}

	protected virtual void StartInternal()
	{
	}

	protected virtual void InitInternal()
	{
	}
	public void Init()
	{
		foreach(UIAtlas atlas in atlases)
		{
			// Atlas names must be unique, because Dictionary.Add throws on a duplicate.
			atlasDictionary.Add(atlas.name, atlas);
		}
		
		InitInternal();
	}
	
	// Use this for initialization
	void Start () 
	{
		StartInternal();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void AddOverlay(string sOverlay)
	{
        if( overlayPrefabs.ContainsKey(sOverlay) )
        {
            GameObject p = overlayPrefabs[sOverlay];
            // Adding a name that already has a live instance creates a second one and replaces the
            // tracked reference, so RemoveOverlay only reaches the newest.
            GameObject newOverlay = NGUITools.AddChild(rootPanel, p);
			
			UIScreen screen = newOverlay.GetComponent<UIScreen>();
			if(screen != null)
			{
				// Screens get this back-reference so they can open further overlays themselves, as
				// the title screen does for the shop and credits.
				screen.uiSystem = this;				
			}
			
			activeOverlays[sOverlay] = newOverlay;
        }
	}
	
	public void RemoveOverlay(string sOverlay)
	{
		if( activeOverlays.ContainsKey(sOverlay) && activeOverlays[sOverlay] != null )
        {
			NGUITools.Destroy(activeOverlays[sOverlay]);
          	// The key stays in the dictionary with a null value, so a second RemoveOverlay for
          	// that name does nothing.
          	activeOverlays[sOverlay] = null;

        }
	}
}
