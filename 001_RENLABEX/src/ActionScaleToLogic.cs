using UnityEngine;

/// <summary>
/// Scales an object from its current local scale to the given one.
/// </summary>
public class ActionScaleToLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static ActionScaleToLogic Begin(GameObject go, float duration, Vector3 scale)
    {
        ActionScaleToLogic comp = ActionEngine.Begin<ActionScaleToLogic>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localScale; }

    public override void SetEndToCurrentValue() { to = transform.localScale; }
}
