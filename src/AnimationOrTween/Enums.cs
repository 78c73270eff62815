namespace AnimationOrTween
{
	/// <summary>
	/// The direction that the animation will play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are opposite signs around Toggle at 0. Unity stores enums by number,
		/// so renumbering breaks saved settings.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the faded out widgets will be disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// This follows the sign layout of Direction, with 0 meaning never disable.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Whether a disabled game object should be enabled when an animation plays forward.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Event notification trigger type.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Saved objects refer to these values by number, so new triggers go at the end.
		/// </summary>
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
