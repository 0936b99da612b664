using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// When the player presses on the game object, tween will play in its forward or reverse order.
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// Input that starts a tween; the True and False forms fire only on that state change.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	};
}
