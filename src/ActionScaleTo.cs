/*
 * Scales a GameObject toward a target scale over a duration. The constructor stores the target and
 * passes the rest to the base Init, Run starts ActionScaleToLogic with the object, duration and
 * target, and Begin constructs, runs and returns the wrapper.
 */
using UnityEngine;
public class ActionScaleTo : ActionBase
{
    public ActionScaleTo(GameObject go, float duration, float fDelay, Vector3 vToScale,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_Aim = vToScale;
        Init(go, duration, fDelay, objCallBack, eStyle);
    }

    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
        Start(ActionScaleToLogic.Begin(m_aGameObject, m_fDuration, m_Aim));
        return true;
    }

    public static ActionScaleTo Begin(GameObject go, float duration, Vector3 vToScale, float fDelay = 0f,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        ActionScaleTo comp = new ActionScaleTo(go, duration, fDelay, vToScale, objCallBack, eStyle);
        comp.Run();
        return comp;
    }
    private Vector3 m_Aim;
}
