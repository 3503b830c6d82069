/*
 * Enums that set up animation and tween playback: how a disabled target is handled, which UI event
 * starts playback, the play direction, and when to disable afterwards. Reverse and
 * DisableAfterReverse are both -1, and Forward and DisableAfterForward are both 1.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Common definitions used by Animation and Tween.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}

	public enum Trigger
	{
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

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
