/*
 * A tween component that writes a bar's value on each update by linear interpolation between from
 * and to. Begin attaches it to the bar's object and fills its fields.
 */
using UnityEngine;

/// <summary>
/// Runs a progress bar's value from 'from' to 'to'.
/// </summary>
public class ActionProgressBarValueToLogic : ActionEngine
{
    public UIProgressBar bar;
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (bar != null)
        {
            // With from 0, to 1 and factor 0.25 the value becomes 0.25; an unset or destroyed bar
            // skips the write.
            bar.value = from * (1f - factor) + to * factor;
        }
    }

    public static ActionProgressBarValueToLogic Begin(UIProgressBar aBar, float duration, float fFrom, float fTo)
    {
        ActionProgressBarValueToLogic comp = ActionEngine.Begin<ActionProgressBarValueToLogic>(aBar.gameObject, duration);
        comp.bar = aBar;
        comp.from = fFrom;
        comp.to = fTo;
        // A zero or negative duration sets the end value at once and disables the component.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
