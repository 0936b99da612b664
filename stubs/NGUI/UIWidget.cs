// Stand-in for NGUI's widgets (UIWidget, UISprite, UIFilledSprite, UILabel, UITexture): what each would draw; there is no renderer.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;

	public void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
	public bool invert;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Material material;
}
