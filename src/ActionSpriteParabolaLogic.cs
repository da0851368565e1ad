/*
 * Drives a sprite's position along an arc: x and z move linearly from start to end, while height
 * follows a downward parabola around a cached peak. Begin attaches the component to the sprite's
 * model object, stores the endpoints and gravity, then calls ResolveUpdateNeedCache; that call
 * must come before any sample, because position updates read the cached peak and middle factor. A
 * duration of zero or less samples the end at once and disables the component.
 */
using UnityEngine;
using RENLABEX.Game;
public class ActionSpriteParabolaLogic : ActionEngine
{
    /// <summary>
    /// Lazily creates one GameObject that survives scene loads and returns that same object on
    /// every later call.
    /// </summary>
    public static GameObject ActionSpriteParabolaObj
    {
        get
        {
            if (null == m_objActionSpriteParabolaObj)
            {
                m_objActionSpriteParabolaObj = new GameObject("ActionSpriteParabolaObj");
                DontDestroyOnLoad(m_objActionSpriteParabolaObj);
            }
            return m_objActionSpriteParabolaObj;
        }
    }
    private static GameObject m_objActionSpriteParabolaObj = null;

    public Vector3 m_vecFrom;
    public Vector3 m_vecTo;
    public float m_fGravity;
    public CSprite m_aTargetSprite;

    private float m_fMaxHeight;
    private float m_fMiddleFactor;

    private void ResolveUpdateNeedCache()
    {
        //H^2 = H0^2 + 2*g*h
        float H_ = m_vecTo.y - m_vecFrom.y;
        // Worked example with gravity 10, duration 1 and start and end heights of 0: H_ is 0,
        // VelocityY is (10*1*1/2 + 0)/(10*1) = 0.5, the peak is 0.5*0.5*10/2 + 0 = 1.25 and
        // m_fMiddleFactor is 0.5.
        float VelocityY = (m_fGravity * duration * duration / 2.0f + H_) / (m_fGravity * duration);
        m_fMaxHeight = VelocityY * VelocityY * m_fGravity / 2.0f + m_vecFrom.y;                    //最大高度
        m_fMiddleFactor = VelocityY / duration;                   //高度达到最高时的进度
    }

    public Vector3 value
    {
        set
        {
            // Writes are dropped when the sprite or its model component is missing.
            if (m_aTargetSprite != null && m_aTargetSprite.ModelComponent != null)
            {
                m_aTargetSprite.Position = value;
            }
        }
    }
    protected override void OnUpdate(float fFactor, bool bIsFinished)
    {
        value = GetPositionByFactor(fFactor);
    }

    private Vector3 GetPositionByFactor(float fFactor)
    {
        // Exact factors 0 and 1 return the given endpoints directly rather than going through the
        // height formula.
        if (fFactor == 0.0f)
            return m_vecFrom;
        if (fFactor == 1.0f)
            return m_vecTo;
        Vector3 vecCurrentPosition = new Vector3();
        vecCurrentPosition = Vector3.Lerp(m_vecFrom, m_vecTo, fFactor);
        // Height is measured back from the peak: with the example numbers, factor 0.25 gives |0.5
        // - 0.25| = 0.25 and y = 1.25 - 10*0.25*0.25/2 = 0.9375, while factor 0.5 gives y = 1.25.
        float height = Mathf.Abs(duration * m_fMiddleFactor - duration * fFactor);
        vecCurrentPosition.y = m_fMaxHeight - m_fGravity * height * height / 2.0f;
        return vecCurrentPosition;
    }
    public static ActionSpriteParabolaLogic Begin(CSprite aTargetSprite, float fDuration, Vector3 vecFrom, Vector3 vecTo, float _fGravity)
    {
        ActionSpriteParabolaLogic comp = ActionEngine.Begin<ActionSpriteParabolaLogic>(aTargetSprite.ModelTransform.gameObject, fDuration);
        comp.m_fGravity = _fGravity;
        comp.m_aTargetSprite = aTargetSprite;
        comp.m_vecFrom = vecFrom;
        comp.m_vecTo = vecTo;
        comp.ResolveUpdateNeedCache();
        if (fDuration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Context menu functions are nice so that you don't have to create an editor for every single utilty script you create.
    /// </summary>
    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = m_vecFrom; }

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = m_vecTo; }
}
