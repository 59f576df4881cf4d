namespace AnimationOrTween
{
	/// <summary>
    /// Direction that the animation should play.
    /// </summary>

    public enum Direction
    {
		/// <summary>
		/// The values are explicit, so reordering members keeps Reverse -1, Toggle 0 and Forward 1.
		/// </summary>
		Reverse = -1,
        Toggle  = 0,
		Forward = 1,
    }

	/// <summary>
    /// Determines whether a tween should be disabled when it finishes playing.
    /// </summary>

    public enum DisableCondition
    {
		/// <summary>
		/// Signs follow Direction: -1 means after Reverse, 1 means after Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
    }

	/// <summary>
    /// Determines how a tween handles being enabled.
    /// </summary>

	public enum EnableCondition
	{
		DoNothing				= 0,
		EnableThenPlay			= 1,
		IgnoreDisabledState		= 2,
	}

	/// <summary>
    /// Which event will trigger the tween.
    /// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The values are implicit from 0, so inserting a member shifts every later value that is
		/// already stored.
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
	}
}
