/*
 * A spoon that turns itself every frame. It mirrors about y to face the marker, then tilts about z
 * by how far it sits from the cup's centre. Setup must run before the first Update, because Update
 * reads mFroyoMarker.
 */
using UnityEngine;

public class uispoon : MonoBehaviour 
{
    public UISprite spoonSprite;
    private GameObject mFroyoMarker;

    /// <summary>
    /// This sets the tilt scale: at local x = 125 the spoon tilts -40 degrees, and at -125 it tilts
    /// +40.
    /// </summary>
    private float CUP_WIDTH = 125f;
    
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Get the left/right rotation
        // - Facing froyo faces left
        // - Facing go away from froyo faces right
        float fLRRotation = 0.0f;
        // When the spoon is to the right of the marker, it turns by PI radians (180 degrees) about
        // y and is drawn mirrored.
        float fMarkerX = mFroyoMarker.transform.position.x;
        if (gameObject.transform.position.x > fMarkerX)
        {
            fLRRotation = Mathf.PI;
        }
        // The rotation is reset every frame, so the turns below never build up across frames.
        spoonSprite.gameObject.transform.rotation = Quaternion.identity;
        spoonSprite.gameObject.transform.RotateAround(new Vector3(0.0f, 1.0f, 0.0f), fLRRotation);

        // Get the cup rotation
        float fXRatio = -gameObject.transform.localPosition.x / CUP_WIDTH;
        // For example, at local x = 62.5 the ratio is -0.5, giving -20 degrees, which is about
        // -0.349 radians.
        float fCupRotation = 40.0f * fXRatio * Mathf.Deg2Rad;
        spoonSprite.gameObject.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), fCupRotation);
	}

    public void Setup(int nSpoonIndex, GameObject FroyoMarker, int nDepth, UISystem uiSystem)
    {
        mFroyoMarker = FroyoMarker;
        ItemData oItem = FroyoApp.spoonsTable.GetItem(nSpoonIndex);
        spoonSprite.spriteName = oItem.m_sItemSprite;
        spoonSprite.atlas = uiSystem.GetAtlas(oItem.m_sItemAtlas);
        spoonSprite.MakePixelPerfect();
        spoonSprite.gameObject.transform.rotation = Quaternion.identity;
        // The spoon number raises the sprite depth, so later spoons draw above earlier ones.
        spoonSprite.depth += nDepth;
        spoonSprite.MakePixelPerfect();
    }

    public void PlaceWorld(Vector3 vPos)
    {
        gameObject.transform.position = new Vector3(vPos.x, vPos.y, gameObject.transform.position.z);
    }

    public void PlaceLocal(Vector3 vPos)
    {
        gameObject.transform.localPosition = vPos;
        // Calling Update at once gives the spoon its correct facing and tilt before the next frame
        // runs.
        Update();
    }
}
