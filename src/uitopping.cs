/*
 * A topping sprite. Setup picks the sprite by topping index and variation, sizes it to its pixels,
 * sets an absolute rotation about z and adds a depth offset. PlaceWorld and PlaceLocal then
 * position it.
 */
using UnityEngine;

public class uitopping : MonoBehaviour 
{
    public UISprite toppingSprite;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Setup(int nToppingIndex, int nVariation, float fRotation, int nDepth)
    {
        toppingSprite.spriteName = FroyoApp.toppingsTable.GetToppingSprite(nToppingIndex, nVariation);
        toppingSprite.MakePixelPerfect();
        // The world rotation is reset first so fRotation is absolute, in radians, instead of
        // adding to the prefab's rotation.
        toppingSprite.gameObject.transform.rotation = Quaternion.identity;
        toppingSprite.gameObject.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), fRotation);
        toppingSprite.depth += nDepth;
    }

    public void PlaceWorld(Vector3 vPos)
    {
        // PlaceWorld sets z to 0, while PlaceLocal keeps the whole local vector.
        gameObject.transform.position = new Vector3(vPos.x, vPos.y, 0.0f);
    }

    public void PlaceLocal(Vector3 vPos)
    {
        gameObject.transform.localPosition = vPos;
    }
}
