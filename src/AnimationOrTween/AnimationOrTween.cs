/*
 * Enums describing playback direction, when to enable or disable an object around a play, and
 * which input event starts it. Direction and DisableCondition share the values -1, 0 and 1, so
 * Reverse lines up numerically with DisableAfterReverse.
 */
namespace AnimationOrTween
{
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

    public enum EnableCondition
    {
        DoNothing = 0,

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
}
