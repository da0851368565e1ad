/*
 * Rotates a sprite over a duration by wrapping ActionSpriteRotateToLogic. The constructor stores
 * the sprite, angles, duration, delay, callback and style. Run starts the logic with the sprite,
 * duration, angles and style, and Begin builds, runs and returns the wrapper in one call.
 */
using UnityEngine;
using RENLABEX.Game;

public class ActionSpriteRotateTo : ActionBase
{
    public ActionSpriteRotateTo(CSprite aSpr, float fDuration, float fDelay, Vector3 eulerAngles,
        ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_vecAim = eulerAngles;
        m_aTargetSpr = aSpr;
        m_fDuration = fDuration;
        m_fDelay = fDelay;
        OnActionFinishWithGameObject = objCallBack;
        m_eStyle = eStyle;
    }
    private Vector3 m_vecAim;
    private CSprite m_aTargetSpr;
    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
         // The angles become the rotation the logic adds over the whole tween, because the logic
         // turns the transform by increments rather than setting an absolute orientation.
         Start(ActionSpriteRotateToLogic.Begin(m_aTargetSpr, m_fDuration, m_vecAim, m_eStyle));
        return true;
    }

    public static ActionSpriteRotateTo Begin(CSprite aSpr, float fDuration, Vector3 eulerAngles,
        float fDelay = 0f, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        ActionSpriteRotateTo comp = new ActionSpriteRotateTo(aSpr, fDuration, fDelay, eulerAngles, objCallBack, eStyle);
        comp.Run();
        return comp;
    }
}
