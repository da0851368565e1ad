/*
 * Turns a sprite's model transform by a set of Euler angles spread over a tween. Each update
 * applies only the share of the rotation for the progress made since the previous update, so the
 * full angles have been added once the factor reaches 1. Begin attaches the component to the
 * sprite's model object, records the sprite's current angles as from and the given angles as to,
 * and sets the style.
 */
using UnityEngine;
using RENLABEX.Game;

/// <summary>
/// Tween the transform's rotation.
/// </summary>
public class ActionSpriteRotateToLogic : ActionEngine
{
    /// <summary>
    /// Lazily creates a GameObject that survives scene loads. This static field is separate from
    /// the one in ActionSpritePositionFromToLogic, so each class creates its own object under the
    /// same name.
    /// </summary>
    public static GameObject ActionSpritePositionObj
    {
        get
        {
            if (null == m_aActionSpritePositionObj)
            {
                m_aActionSpritePositionObj = new GameObject("ActionSpritePositionObj");
                DontDestroyOnLoad(m_aActionSpritePositionObj);
            }
            return m_aActionSpritePositionObj;
        }
    }
    private static GameObject m_aActionSpritePositionObj = null;

    public Vector3 from;
    public Vector3 to;

    public CSprite m_aTargetSprite;

    [System.Obsolete("Use 'value' instead")]
    public Quaternion rotation { get { return this.value; } set { this.value = value; } }

    public Quaternion value
    {
        get
        {
            // Without a sprite the getter reports no rotation and the setter does nothing.
            if (m_aTargetSprite == null)
            {
                return Quaternion.identity;
            }
            return Quaternion.Euler(m_aTargetSprite.TransEularRotate);
        }
        set
        {
            if (m_aTargetSprite == null)
            {
                return;
            }
            m_aTargetSprite.SetRotate(value.eulerAngles);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (m_aTargetSprite != null && m_aTargetSprite.ModelTransform != null)
        {
            // Example: with to (0,90,0) and factors 0.25 then 0.5, each call turns the transform
            // by 22.5 degrees about y; m_lastFactor starts at 0.
            m_aTargetSprite.ModelTransform.Rotate(to * (factor - m_lastFactor));
            m_lastFactor = factor;
        }
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>
    public static ActionSpriteRotateToLogic Begin(CSprite aSpr, float fDuration, Vector3 eulerAngles, Style eStyle = Style.Once)
    {
        ActionSpriteRotateToLogic comp = ActionEngine.Begin<ActionSpriteRotateToLogic>(aSpr.ModelTransform.gameObject, fDuration);

        comp.m_aTargetSprite = aSpr;
        comp.from = comp.value.eulerAngles;
        comp.to = eulerAngles;

        if (fDuration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        else
        {
            comp.enabled = true;
        }
        comp.style = eStyle;
        return comp;
    }

    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { from = value.eulerAngles; }

    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { to = value.eulerAngles; }

    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = Quaternion.Euler(from); }

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = Quaternion.Euler(to); }

    private float m_lastFactor;
}
