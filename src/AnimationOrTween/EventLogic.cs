namespace AnimationOrTween
{
	/// <summary>
	/// Play [in]active state.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// What to do when the target is inactive when play is asked for.
		/// </summary>
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Enable [or disable] state.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match the Direction signs, so a finished direction can be compared with them.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
