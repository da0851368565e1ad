/*
 * Shows a short area-name notice that stays for a set time, fades out and then asks its owner to
 * remove it. Init resets any fade and timers, sizes the label and starts the stay timer on this
 * object; StartExecute fades the alpha to zero and starts a second timer, on m_objHideObject, that
 * ends in OnFinished. OnFinished calls the removal delegate once and clears it, and Release goes
 * through it too.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiCommonNoticeHeadAreaNamePanel : RENLABEX.Ui.NGUIPanelBase
{
    public UILabel m_ulableTxt;
    public float m_fResidenceTime = 1.5f;
    public float m_fOutTime = 0.5f;       //透明度变化时间
    string m_cNotice = string.Empty;
    TweenAlpha m_tweenAlpha;
    /// <summary>
    /// Separate owner for the fade-end timer, so it can be stopped apart from the stay timer owned
    /// by the panel.
    /// </summary>
    object m_objHideObject = new object();

    public delegate void RemoveCommonNoticeHeadAreaNamePanel(UiCommonNoticeHeadAreaNamePanel panel);
    public RemoveCommonNoticeHeadAreaNamePanel OnRemoveCommonNoticeHeadAreaNamePanel;

    bool bActive = false;
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }
    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }
    int m_SpriteID=0;
    public int SpriteID
    {
        get { return m_SpriteID; }
        set { m_SpriteID = value; }
    }

    // Use this for initialization
    public void Init(string str,int nLength)
    {
        // These values replace the serialized ones on every Init.
        m_fOutTime = 0.3f;
        m_fResidenceTime = 1.7f;
        if (m_tweenAlpha)
        {
            m_tweenAlpha.enabled = false;
            m_tweenAlpha.ResetToBeginning();
        }
        // Stops both timers, so a reused panel restarts its stay time instead of also running an
        // earlier callback.
        TimeCallBack.StopAllSelf(this);
        TimeCallBack.StopAllSelf(m_objHideObject);
        if (m_ulableTxt!=null)
        {
            int strLength = ToolsForUI.GetRealTextLengthIgnoreBBCode(str);
            // The width is capped at nLength font sizes and otherwise set to half a font size per
            // counted character; with fontSize 20 and nLength 8, a length of 10 gives 20*10/2 =
            // 100 and a length of 20 gives 160.
            if (strLength>=(nLength*2))
            {
                m_ulableTxt.width = m_ulableTxt.fontSize * nLength;
            }else
            {
                m_ulableTxt.width = m_ulableTxt.fontSize * strLength/2;
            }
            
        }
        m_cNotice = str;
        // Applies the current visibility again, which also puts the new text into the label when
        // the panel is shown.
        SetActive(bActive);
        m_TxtSize = new Vector2(m_ulableTxt.width, m_ulableTxt.height);
        TimeCallBack.BeginForNormalCallBack(this, m_fResidenceTime, StartExecute);
    }
    Vector2 m_TxtSize;
    public Vector2 size
    {
        get { return m_TxtSize; }
    }
    public override void SetActive(bool active)
    {
        CommonDesigner.SetObjectVisable(gameObject, active);
        bActive = active;
        if (m_ulableTxt != null && active)
        {
            m_ulableTxt.text = m_cNotice;
        }
    }
    void StartExecute(object iTarget)
    {
        if (m_tweenAlpha == null)
        {
            m_tweenAlpha = TweenAlpha.Begin(gameObject, m_fOutTime, 0);
        }
        else
        {
            // Replays the fade kept from an earlier use from its start.
            m_tweenAlpha.PlayForward();
            m_tweenAlpha.ResetToBeginning();
        }
        TimeCallBack.StopAllSelf(m_objHideObject);
        TimeCallBack.BeginForNormalCallBack(m_objHideObject, m_fOutTime, OnFinished);
    }
    public override void Release()
    {
        if (m_tweenAlpha != null)
        {
            m_tweenAlpha.enabled = false;
        }
        // Releasing also stops the timers and calls the removal delegate if it is still set.
        OnFinished(null);
        OnRemoveCommonNoticeHeadAreaNamePanel = null;
        m_cNotice = string.Empty;
        base.Release();
    }
    void OnFinished(object iTarget)
    {
        TimeCallBack.StopAllSelf(this);
        TimeCallBack.StopAllSelf(m_objHideObject);
        if (OnRemoveCommonNoticeHeadAreaNamePanel != null)
        {
            TT.Engine.TTools.SafelyInvoke(OnRemoveCommonNoticeHeadAreaNamePanel, this);
            // Cleared so the owner is told at most once, whether by the fade ending or by Release.
            OnRemoveCommonNoticeHeadAreaNamePanel = null;
        }
    }
}
