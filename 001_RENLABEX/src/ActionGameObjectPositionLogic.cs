using UnityEngine;

/// <summary>
/// Moves an object's local position from 'from' to 'to'.
/// </summary>
public class ActionGameObjectPositionLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Starts from where the object is now.
    /// </summary>
    public static ActionGameObjectPositionLogic Begin(GameObject go, float duration, Vector3 pos)
    {
        ActionGameObjectPositionLogic comp = ActionEngine.Begin<ActionGameObjectPositionLogic>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localPosition; }

    public override void SetEndToCurrentValue() { to = transform.localPosition; }
}
