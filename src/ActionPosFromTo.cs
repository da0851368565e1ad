/*
 * Moves a GameObject's position between two given points. Begin builds the action, which keeps
 * both points, and calls Run. Run wraps the points in an ActionGameObjectPositionLogic and hands
 * that logic to Start.
 */
using UnityEngine;

/// <summary>
/// Moves an object's local position from one point to another.
/// </summary>
public class ActionPosFromTo : ActionBase
{
    public ActionPosFromTo(GameObject go, float duration, float fDelay, Vector3 from, Vector3 to,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_vFrom = from;
        m_vTo = to;
        Init(go, duration, fDelay, objCallBack, eStyle);
    }

    public override bool Run()
    {
        ActionGameObjectPositionLogic aLogic = ActionGameObjectPositionLogic.Begin(m_aGameObject, m_fDuration, m_vTo);
        // The start point is written onto the logic after Begin returns, because Begin takes only
        // the end point; m_vFrom replaces whatever start Begin chose.
        aLogic.from = m_vFrom;
        Start(aLogic);
        return true;
    }

    public static ActionPosFromTo Begin(GameObject go, float duration, float fDelay, Vector3 from, Vector3 to,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once,
        ActionEngine.Method eMethod = ActionEngine.Method.Linear)
    {
        ActionPosFromTo comp = new ActionPosFromTo(go, duration, fDelay, from, to, objCallBack, eStyle);
        comp.Run();
        return comp;
    }

    private Vector3 m_vFrom;
    private Vector3 m_vTo;
}
