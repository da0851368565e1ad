/*
 * Throws a sprite along an arc from one point to another under a given gravity, by starting
 * ActionSpriteParabolaLogic under the ActionBase lifecycle. Begin builds the wrapper and starts it
 * through Run(float), so the arc can begin partway along instead of at its start.
 */
using UnityEngine;
using RENLABEX.Game;

public class ActionSpriteParabola : ActionBase
{
    public ActionSpriteParabola(CSprite _aTarget, float _fDuration, Vector3 _vecFrom, Vector3 _vecTo, float _fGravity = 9.8f, ActionFinishGameObjectCallBackDelegate _delCallBack = null, ActionEngine.Style _eStyle = ActionEngine.Style.Once)
    {
        m_fGravity = _fGravity;
        m_aTarget = _aTarget;
        m_fDuration = _fDuration;
        m_vecFrom = _vecFrom;
        m_vecTo = _vecTo;
        m_eStyle = _eStyle;
        OnActionFinishWithGameObject = _delCallBack;
    }
    public override bool Run()
    {
        Start(ActionSpriteParabolaLogic.Begin(m_aTarget, m_fDuration, m_vecFrom, m_vecTo, m_fGravity));
        return true;
    }

    /// <summary>
    /// Starts the arc at progress fFactor: the logic's tweenFactor is set and the logic is sampled
    /// at that factor immediately, flagged finished when fFactor is 1 or more, before it is handed
    /// to Start. Begin's default factor of 0 samples the start of the arc.
    /// </summary>
    public bool Run(float fFactor)
    {
        ActionSpriteParabolaLogic comp = ActionSpriteParabolaLogic.Begin(m_aTarget, m_fDuration, m_vecFrom, m_vecTo, m_fGravity);
        comp.tweenFactor = fFactor;
        comp.Sample(fFactor, fFactor >= 1.0f);
        Start(comp);
        return true;
    }
    public static ActionSpriteParabola Begin(CSprite _aTarget, float _fDuration, Vector3 _vecFrom, Vector3 _vecTo, float _fGravity = 9.8f, ActionFinishGameObjectCallBackDelegate _delCallBack = null, float _fFactor = 0.0f, ActionEngine.Style _eStyle = ActionEngine.Style.Once)
    {
        ActionSpriteParabola comp = new ActionSpriteParabola(_aTarget, _fDuration, _vecFrom, _vecTo, _fGravity, _delCallBack, _eStyle);
        comp.Run(_fFactor);
        return comp;
    }

    private CSprite m_aTarget;
    private Vector3 m_vecFrom;
    private Vector3 m_vecTo;
    private float m_fGravity;
}
