namespace AnimationOrTween
{
	/// <summary>
	/// When used in OnHover or OnActivate, determines if the tween has to play forward or reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The signs give the play direction; Toggle reverses the current one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
