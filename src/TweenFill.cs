using UnityEngine;

/// <summary>
/// Tweens the fill amount of the object's filled sprite.
/// </summary>

[RequireComponent(typeof(UIFilledSprite))]
[AddComponentMenu("NGUI/Tween/Fill")]
public class TweenFill : UITweener
{
	/// <summary>
	/// factor runs 0 to 1 and is used as the fill amount directly.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		UIFilledSprite fillSprite = gameObject.GetComponent<UIFilledSprite>();

		fillSprite.fillAmount = factor;		
	}


}
