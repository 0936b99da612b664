/*
 * Registers every overlay prefab under the string key that UISystem.AddOverlay looks up, then sets
 * the padding of each sprite in each configured atlas to zero. InitInternal is called from
 * UISystem.Init after the atlas lookup is built. It can only run once, because Dictionary.Add
 * throws on a key that is already present.
 */
using UnityEngine;

public class FroyoUISystem : UISystem 
{
	public GameObject titleScreenPrefab;
	public GameObject bgOverlayPrefab;
	public GameObject froyoRendererPrefab;
	public GameObject cupselectOverlay;
	public GameObject flavorSelectOverlay;
	public GameObject toppingSelectOverlay;
	public GameObject extraSelectOverlay;
	public GameObject weighOverlay;
	public GameObject spoonSelectOverlay;
	public GameObject bgSelectOverlay;
	public GameObject shopOverlay;
	public GameObject shareOverlay;
	public GameObject fontOverlay;
	public GameObject creditsScreen;
	public GameObject tutorialScreen;
	
	protected override void InitInternal()
	{
		base.StartInternal ();
		
		// AddOverlay matches these keys exactly and ignores unknown ones. Callers pass literals
		// such as "shopoverlay" and "creditsscreen", so if a key is renamed here, those callers
		// quietly stop opening anything.
		overlayPrefabs.Add("titlescreen", titleScreenPrefab);
		overlayPrefabs.Add("bgoverlay", bgOverlayPrefab);
		overlayPrefabs.Add("froyorenderer", froyoRendererPrefab);
		overlayPrefabs.Add("cupselectoverlay", cupselectOverlay);
		overlayPrefabs.Add("flavorselectoverlay", flavorSelectOverlay);
		overlayPrefabs.Add("toppingselectoverlay", toppingSelectOverlay);
		overlayPrefabs.Add("weighoverlay", weighOverlay);
		overlayPrefabs.Add("spoonselectoverlay", spoonSelectOverlay);
		overlayPrefabs.Add("bgselectoverlay",bgSelectOverlay);
		overlayPrefabs.Add("shopoverlay",shopOverlay);
		overlayPrefabs.Add("shareoverlay",shareOverlay);
		// The key is "extrasselectoverlay" with an s, even though the field is extraSelectOverlay.
		overlayPrefabs.Add("extrasselectoverlay",extraSelectOverlay);
		overlayPrefabs.Add("fontselectoverlay",fontOverlay);
		overlayPrefabs.Add("creditsscreen",creditsScreen);
		overlayPrefabs.Add("tutorialscreen",tutorialScreen);
		// disable outer padding
		foreach( UIAtlas curAtlas in atlases)
		{
			// This goes through each sprite name the atlas lists, so every widget that draws from
			// these atlases loses its outer padding, not just the overlays.
			BetterList<string> spriteList = curAtlas.GetListOfSprites();
			
			foreach(string spriteName in spriteList)
			{
				UIAtlas.Sprite curSprite = curAtlas.GetSprite(spriteName);
				
				curSprite.paddingBottom = curSprite.paddingTop = 0;
				curSprite.paddingLeft = curSprite.paddingRight = 0;
			}
		}
	}
	
	private void Update()
	{
	}
}
