/*
 * Moves a GameObject's position toward a target over a set duration by wrapping
 * ActionGameObjectPositionLogic in the ActionBase lifecycle. The constructor stores the object,
 * duration, delay, target, style and finish callback. Run builds the logic component from the
 * object, duration and target and hands it to Start. The static Begin constructs the wrapper, runs
 * it and returns it in one call.
 */
using UnityEngine;

public class ActionGameObjectPosMoveTo : ActionBase
{
    public ActionGameObjectPosMoveTo(GameObject go, float duration, float fDelay, Vector3 pos,
        ActionEngine.Method eMethod = ActionEngine.Method.Linear, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_fDuration = duration;
        m_vAim = pos;
        m_fDelay = fDelay;
        m_aGameObject = go;
        m_eStyle = eStyle;
        OnActionFinishWithGameObject = objCallBack;
    }

    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
        Start(ActionGameObjectPositionLogic.Begin(m_aGameObject, m_fDuration, m_vAim));
        return true;
    }

    public static ActionGameObjectPosMoveTo Begin(GameObject go, float duration, Vector3 pos, float fDelay = 0f,
        ActionEngine.Method eMethod = ActionEngine.Method.Linear, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        ActionGameObjectPosMoveTo comp = new ActionGameObjectPosMoveTo(go, duration, fDelay, pos, eMethod, objCallBack, eStyle);
        comp.Run();
        return comp;
    }
    private Vector3 m_vAim;
}
