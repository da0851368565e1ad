/*
 * Rotates a GameObject toward given Euler angles over a duration. The constructor keeps the target
 * angles and passes the object, duration, delay, callback and style to the base Init. Run starts
 * ActionRotateToLogic with the object, duration, target and style, and Begin builds, runs and
 * returns the wrapper in one call.
 */
using UnityEngine;

public class ActionRotateTo : ActionBase
{
    public ActionRotateTo(GameObject go, float duration, float fDelay, Vector3 eulerAngles,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_Aim = eulerAngles;
        Init(go, duration, fDelay, objCallBack, eStyle);
    }

    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
        Start(ActionRotateToLogic.Begin(m_aGameObject, m_fDuration, m_Aim, m_eStyle));
        return true;
    }

    public static ActionRotateTo Begin(GameObject go, float duration, Vector3 eulerAngles, float fDelay = 0f,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        ActionRotateTo comp = new ActionRotateTo(go, duration, fDelay, eulerAngles, objCallBack, eStyle);
        comp.Run();
        return comp;
    }
    private Vector3 m_Aim;
}
