/*
 * Linearly interpolates a sprite's position between two points on each tween update and writes the
 * result to the sprite's controller. Begin attaches the component to the sprite's model object and
 * sets the endpoints. Each update blends the endpoints by the tween factor and passes the point
 * through the value setter, which can first move it onto the scene surface.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

/// <summary>
/// Tween the object's position.
/// </summary>
public class ActionSpritePositionFromToLogic : ActionEngine
{
    /// <summary>
    /// Lazily creates one GameObject that survives scene loads and returns it on every later call.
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

    public bool m_bFitTerrain = false;

    [HideInInspector]
    public bool worldSpace;

    private float last;

    /// <summary>
    /// Tween's current value.
    /// </summary>
    public Vector3 value
    {
        set
        {
            if (m_aTargetSprite != null)
            {
                // Here value is the setter's own parameter, so the terrain-adjusted point replaces
                // the position about to be written.
                if (m_bFitTerrain)
                {
                    value = CEngineTools.GetScenePos(value);
                }
                // Only CRoamSprite targets are moved; other sprite kinds ignore the write.
                if (m_aTargetSprite is CRoamSprite)
                {
                    (m_aTargetSprite as CRoamSprite).Controller.Position = value;
                }
            }
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Example: from (0,0,0), to (4,0,8) and factor 0.25 give (1,0,2).
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>
    static public ActionSpritePositionFromToLogic Begin(CSprite aTargetSprite, float duration, Vector3 from, Vector3 to)
    {
        if (aTargetSprite == null || aTargetSprite.ModelTransform == null)
        {
            return null;
        }

        ActionSpritePositionFromToLogic comp = ActionEngine.Begin<ActionSpritePositionFromToLogic>(aTargetSprite.ModelTransform.gameObject, duration);
        comp.m_aTargetSprite = aTargetSprite;
        comp.from = from;
        comp.to = to;

        // A duration of zero or less samples the end state at once and disables the component.
        if (duration <= 0f)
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
    void SetCurrentValueToStart() { this.value = from; }

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { this.value = to; }
}
