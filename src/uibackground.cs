/*
 * A full-screen background that gets its own material. LoadAndSetup loads the texture by name and
 * puts it on a copy of the material. The intro and outro tweens slide the background sideways by
 * its scaled width. DestroyBG frees the texture, the copied material and the object.
 */
using UnityEngine;

public class uibackground : MonoBehaviour
{
    private ItemData mBGData;
    public UITexture backgroundSprite;
    private Material backgroundMaterial;
    public TweenPosition intro;
    public TweenPosition outro;
    [HideInInspector]
    public Camera uiCamera;
    
    // Use this for initialization
    void Start()
    {
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    public void LoadAndSetup(ItemData bgData)
    {
        mBGData = bgData;
        if (backgroundSprite != null)
        {
            Texture2D bgTexture = TextureManager.LoadTexture(bgData.m_sItemSprite);
            // A copy is made so that setting mainTexture does not change the shared material used
            // by other UITextures.
            backgroundMaterial = (Material)Instantiate(backgroundSprite.material);
            backgroundMaterial.mainTexture = bgTexture;
            backgroundSprite.material = backgroundMaterial;
        }
    }

    public void DestroyBG()
    {
        // This unloads the same name LoadAndSetup loaded, so LoadAndSetup must have run first.
        TextureManager.UnloadTexture(mBGData.m_sItemSprite);
        Destroy(backgroundMaterial);
        Destroy(gameObject);
    }

    public void PlayIntro()
    {
        // The intro starts one width to the right; for example, a scale x of 1024 makes it slide
        // in from x = 1024.
        intro.from.x = backgroundSprite.gameObject.transform.localScale.x;
        Debug.Log(intro.from.x.ToString());
        intro.Play(true);
    }

    public void PlayOutro()
    {
        // The outro ends one width to the left, at -1024 for the same width, and Reset restarts it
        // each time.
        outro.to.x = -backgroundSprite.gameObject.transform.localScale.x;
        outro.Reset();
        outro.Play(true);
    }

    /// <summary>
    /// Not called inside this class; when the outro's finish callback invokes it, the background is
    /// destroyed.
    /// </summary>
    void BGOutroDone()
    {
        DestroyBG();
    }
}
