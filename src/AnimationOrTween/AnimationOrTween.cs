using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Which direction to animate the tween group in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do if the target game object happens to be disabled.
	/// EnableThenPlay = enables the game object, then plays the tween,
	/// IgnoreDisabledState = leaves the game object disabled, and doesn't play the tween,
	/// DoNothing = do nothing.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the value a new field starts with.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// What to do with the target game object after animation.
	/// DoNotDisable = don't alter,
	/// DisableAfterForward = disables after playing in forward direction,
	/// DisableAfterReverse = disables after playing in reverse direction.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1 and 1 values as Direction.Reverse and Direction.Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Trigger tells when to trigger the action.
	/// OnClick = only works if there is a collider on the game object, mouse down, release while hovering, mouse up.
	/// OnPress = when the value of 'isPressed' changes.
	/// OnHover = when the value of 'isHover' changes.
	/// OnActivate = when the connected boolean value becomes 'true'.
	/// OnDoubleClick = only works if there is a collider on the game object.
	/// OnSelect = when the game object is selected in any way (controller, keyboard, etc).
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Members take their int values from this order, so new entries belong at the end to keep
		/// stored values pointing at the same trigger.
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
