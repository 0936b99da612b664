/*
 * Shows a cup from two textures named by a CupData. Each texture goes on a private copy of its
 * widget's material, so other widgets sharing the original material are left unchanged.
 * LoadAndSetup takes texture references through TextureManager. DestroySelf releases them,
 * destroys both material copies and then the object. OnOutroDone also leads to DestroySelf.
 */
using UnityEngine;

public class cupsprite : MonoBehaviour 
{
	private CupData mCupData;
	public UITexture cupFront;
	
	public UITexture cupBack;
	
	public TweenPosition introTransition;
	public TweenPosition outroTransition;
	
	private Material materialCopyFront;
	private Material materialCopyBack;

	public void LoadAndSetup (CupData cupData)
	{
		mCupData = cupData;

		// set the cupFront to the texture
		if (cupFront != null)
		{
			Texture2D tex = TextureManager.LoadTexture(cupData.m_sItemSprite);
			// Object.Instantiate returns a new material. Setting mainTexture on it changes only
			// this cup's front widget.
			materialCopyFront = (Material)Object.Instantiate(cupFront.material);
			materialCopyFront.mainTexture = tex;
			cupFront.material = materialCopyFront;
		}
		
		if (cupBack != null)
		{
			Texture2D tex = TextureManager.LoadTexture(cupData.m_sCupBack);
			materialCopyBack = (Material)Object.Instantiate(cupBack.material);
			materialCopyBack.mainTexture = tex;
			cupBack.material = materialCopyBack;
		}
		
	}
		
	public void DestroySelf()
	{
		// Releases are keyed by the same names used for loading, which keeps TextureManager's
		// reference counts balanced.
		TextureManager.UnloadTexture(mCupData.m_sItemSprite);
		TextureManager.UnloadTexture(mCupData.m_sCupBack);
		
		Object.Destroy(materialCopyFront);		
		Object.Destroy(materialCopyBack);
		Object.Destroy(gameObject);
	}
	
	private void OnOutroDone()
	{
		DestroySelf();
	}
}
