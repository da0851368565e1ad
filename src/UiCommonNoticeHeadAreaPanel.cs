/*
 * Speech bubble whose background is sized from a given content size. Init starts a 1.7-second
 * residence timer keyed to the panel, after which StartExecute fades the alpha to 0 over 0.3
 * seconds. A second timer, keyed to m_objHideObject, calls OnFinished after the same 0.3 seconds,
 * and OnFinished invokes the removal callback once. Release reaches the same path.
 */
using UnityEngine;
using TT.Engine;

public class UiCommonNoticeHeadAreaPanel : RENLABEX.Ui.NGUIPanelBase
{
    public UISprite m_sprBg;

    private TweenAlpha m_tweenAlpha;

    private object m_objHideObject = new object();

    public RemoveCommonNoticeHeadAreaPanel OnRemoveCommonNoticeHeadAreaPanel;

    private int m_SpriteID;
    public Vector3 position { get { return this.transform.position; } set { this.transform.position = value; } }
    public Vector3 localPosition { get { return this.transform.localPosition; } set { this.transform.localPosition = value; } }
    public int SpriteID { get { return m_SpriteID; } set { m_SpriteID = value; } }
    public float m_fResidenceTime = 1.5f;
    public float m_fOutTime = 0.5f;


    public void Init(string str, Vector2 size)
    {
        // These values override the inspector defaults on every Init.
        m_fOutTime = 0.3f;
        m_fResidenceTime = 1.7f;
        if ((bool)m_tweenAlpha)
        {
            // PlayForward followed by ResetToBeginning and disabling rewinds the tween to its
            // start without running it, so the bubble is visible again.
            m_tweenAlpha.PlayForward();
            m_tweenAlpha.ResetToBeginning();
            m_tweenAlpha.enabled = false;
        }
        // Reapplies the state last passed to SetActive; bActive is false until SetActive is first
        // called.
        SetActive(bActive);
        // Example: a size of 100x40 gives a 107x66 background.
        m_sprBg.width = (int)size.x + 7;
        m_sprBg.height = (int)size.y + 26;

        TimeCallBack.StopAllSelf(this);
        TimeCallBack.StopAllSelf(m_objHideObject);
        TimeCallBack.BeginForNormalCallBack(this, m_fResidenceTime, StartExecute, TimeCallBack.E_Style.E_Style_Once);
    }



    private bool bActive;
    
    public override void SetActive(bool active)
    {
        base.SetActive(active);
        bActive = active;
    }

    public override void Release()
    {
        if (m_tweenAlpha != null)
        {
            m_tweenAlpha.enabled = false;   
        }
        OnFinished(null);
        OnRemoveCommonNoticeHeadAreaPanel = null;
        base.Release();
    }

    private void StartExecute(object iTarget)
    {
        if (m_tweenAlpha == null)
        {
            m_tweenAlpha = TweenAlpha.Begin(this.gameObject, m_fOutTime, 0f);
        }
        else
        {
            m_tweenAlpha.PlayForward();
            m_tweenAlpha.ResetToBeginning();
        }

        TimeCallBack.StopAllSelf(m_objHideObject);
        // The end is timed apart from the tween and waits the same m_fOutTime as the fade.
        TimeCallBack.BeginForNormalCallBack(m_objHideObject, m_fOutTime, OnFinished, TimeCallBack.E_Style.E_Style_Once);
    }

    private void OnFinished(object iTarget)
    {
        TimeCallBack.StopAllSelf(this);
        TimeCallBack.StopAllSelf(m_objHideObject);
        if (OnRemoveCommonNoticeHeadAreaPanel != null)
        {
            TTools.SafelyInvoke(OnRemoveCommonNoticeHeadAreaPanel, this);
            // Nulled after invoking, so the owner is notified at most once even when both the fade
            // timer and Release reach here.
            OnRemoveCommonNoticeHeadAreaPanel = null;
        }
    }

    public delegate void RemoveCommonNoticeHeadAreaPanel(UiCommonNoticeHeadAreaPanel panel);


}
