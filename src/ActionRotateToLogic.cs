/*
 * Tweens a GameObject's local rotation between two Euler angle sets. Begin takes the current
 * angles as the start, and each OnUpdate sets the rotation for the given factor.
 */
using UnityEngine;

/// <summary>
/// Tween the GameObject's local rotation.
/// </summary>
public class ActionRotateToLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Each axis is lerped on its own, so a y angle going from 350 to 10 turns 340 degrees back
        // through 180 instead of 20 degrees forward.
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }

    /// <summary>
    /// Start the tweening operation from the current rotation.
    /// </summary>
    public static ActionRotateToLogic Begin(GameObject go, float fDuration, Vector3 eulerAngles, Style eStyle = Style.Once)
    {
        ActionRotateToLogic comp = ActionEngine.Begin<ActionRotateToLogic>(go, fDuration);
        comp.from = go.transform.localEulerAngles;
        comp.to = eulerAngles;
        comp.style = eStyle;

        // With zero or negative duration there is nothing to tween, so the end state (factor 1,
        // finished) is sampled at once and the component is disabled.
        if (fDuration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localEulerAngles; }

    public override void SetEndToCurrentValue() { to = transform.localEulerAngles; }
}
