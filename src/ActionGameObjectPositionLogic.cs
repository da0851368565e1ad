/*
 * Moves the object's local position between two points as the factor that ActionEngine drives goes
 * from 0 to 1; Begin starts from where the object stands now.
 */
using UnityEngine;

/// <summary>
/// Tween the GameObject's local position.
/// </summary>
public class ActionGameObjectPositionLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Linear blend, e.g. factor 0.25 from (0,0,0) to (4,0,0) gives (1,0,0).
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Start the tweening operation from the current position.
    /// </summary>
    public static ActionGameObjectPositionLogic Begin(GameObject go, float fDuration, Vector3 pos)
    {
        ActionGameObjectPositionLogic comp = ActionEngine.Begin<ActionGameObjectPositionLogic>(go, fDuration);
        comp.from = go.transform.localPosition;
        comp.to = pos;

        // A zero or negative duration jumps straight to the target and stops the component before
        // its frame loop runs.
        if (fDuration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localPosition; }

    public override void SetEndToCurrentValue() { to = transform.localPosition; }
}
