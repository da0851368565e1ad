/*
 * Tweens a GameObject's local scale. Begin takes the current scale as the start, and each OnUpdate
 * blends start and end by the factor.
 */
using UnityEngine;

/// <summary>
/// Tween the GameObject's local scale.
/// </summary>
public class ActionScaleToLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // This is a linear blend: factor 0.25 from (1,1,1) to (3,3,3) gives (1.5,1.5,1.5).
        transform.localScale = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Start the tweening operation from the current scale.
    /// </summary>
    public static ActionScaleToLogic Begin(GameObject go, float fDuration, Vector3 scale)
    {
        ActionScaleToLogic comp = ActionEngine.Begin<ActionScaleToLogic>(go, fDuration);
        comp.from = go.transform.localScale;
        comp.to = scale;

        // With zero or negative duration there is nothing to tween, so the end scale is applied
        // now and the component is disabled.
        if (fDuration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localScale; }

    public override void SetEndToCurrentValue() { to = transform.localScale; }
}
