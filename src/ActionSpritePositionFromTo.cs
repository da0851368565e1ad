/*
 * Moves a sprite in a straight line between two positions by wrapping
 * ActionSpritePositionFromToLogic. Run creates the logic and keeps it in m_ActionLogic, which
 * Logic exposes and FitWithTerrain configures. Begin constructs and runs the wrapper immediately,
 * so the logic already exists when the caller gets the wrapper back, unless the sprite could not
 * be used.
 */
using UnityEngine;
using RENLABEX.Game;

public class ActionSpritePositionFromTo : ActionBase
{
	public ActionEngine Logic { get { return m_ActionLogic; } }
	public ActionSpritePositionFromTo(CSprite aTarget, float duration, float fDelay, Vector3 from, Vector3 to,
        ActionEngine.Method eMethod = ActionEngine.Method.Linear, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        m_fDuration = duration;
        From = from;
        To = to;
        m_fDelay = fDelay;
        m_eStyle = eStyle;
        Target = aTarget;
        OnActionFinishWithGameObject = objCallBack;
    }
    /// <summary>
    /// Tween the value.
    /// </summary>
    public override bool Run()
    {
        m_ActionLogic =  ActionSpritePositionFromToLogic.Begin(Target, m_fDuration, From, To);

        // The logic's Begin returns null when the sprite or its model transform is missing; then
        // nothing is started and Run reports false.
        if (m_ActionLogic != null)
        {
            Start(m_ActionLogic);
            return true;
        }
        return false;
    }

    public static ActionSpritePositionFromTo Begin(CSprite aTarget, float duration, Vector3 from, Vector3 to,
        float fDelay = 0f, ActionEngine.Method eMethod = ActionEngine.Method.Linear, ActionFinishGameObjectCallBackDelegate objCallBack = null, ActionEngine.Style eStyle = ActionEngine.Style.Once)
    {
        ActionSpritePositionFromTo comp = new ActionSpritePositionFromTo(aTarget, duration, fDelay, from, to, eMethod, objCallBack, eStyle);
        comp.Run();
        return comp;
    }

    /// <summary>
    /// Has effect only after Run has created the logic. The flag is read on every position write,
    /// so it can be toggled while the move is under way.
    /// </summary>
    public void FitWithTerrain(bool bFit)
    {
        if (m_ActionLogic != null)
        {
            m_ActionLogic.m_bFitTerrain = bFit;
        }
    }

    private Vector3 From;
    private Vector3 To;
    private CSprite Target;
    private ActionSpritePositionFromToLogic m_ActionLogic = null;
}
