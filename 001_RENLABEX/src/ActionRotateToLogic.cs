using UnityEngine;

/// <summary>
/// Turns an object's local rotation from where it is to the given Euler angles.
/// </summary>
public class ActionRotateToLogic : ActionEngine
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
    }

    public static ActionRotateToLogic Begin(GameObject go, float duration, Vector3 eulerAngles, Style eStyle = Style.Once)
    {
        ActionRotateToLogic comp = ActionEngine.Begin<ActionRotateToLogic>(go, duration);
        comp.from = go.transform.localEulerAngles;
        comp.to = eulerAngles;
        comp.style = eStyle;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = transform.localEulerAngles; }

    public override void SetEndToCurrentValue() { to = transform.localEulerAngles; }
}
