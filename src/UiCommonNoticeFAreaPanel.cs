/*
 * A notice strip with a timed lifecycle. Init sets the text, widens the background and rewinds
 * both tween lists. StartExecute plays the start tweens; when they finish, a repeating 0.1-second
 * poll waits out a stay time that gets shorter as more notices queue up. The end tweens play only
 * after that time has passed, SetCanEnd has been called and no Move is running; once they finish,
 * the callback receives this panel and its text. Move slides the panel under its own timer key, so
 * moving and the lifecycle timers do not cancel each other.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiCommonNoticeFAreaPanel : RENLABEX.Ui.NGUIPanelBase
{
    [SerializeField]
    [Tooltip("基础长度")]
    private int m_aBaseWidth = 440;
    [SerializeField]
    [Tooltip("边距长度")]
    private int m_aPaddingWidth = 35;

    /// <summary>
    /// Timer key shared by the start, stay-poll and end phases; each phase stops the previous
    /// phase's timers before scheduling its own.
    /// </summary>
    private object aTimer = new object();
    private string strTxt = string.Empty;
    public UILabel m_ulableTxt;
    public UITable m_UiTable;
    [SerializeField]
    [Tooltip("bg")]
    private RenlabexUISprite m_uiSpriteNoticeBg;

    [SerializeField]
    [Header("开始播放的Tween动画集合")]
    private List<UITweener> m_ltStartTweener = null;

    [SerializeField]
    [Header("结束时播放的Tween动画集合")]
    private List<UITweener> m_ltEndTweener = null;

    /// <summary>
    /// Completion callback, given this panel and the text passed to Init.
    /// </summary>
    private System.Action<UiCommonNoticeFAreaPanel, string> EventCallBack;
    /// <summary>
    /// Returns how many notices are waiting; each one trims 0.1 seconds from the stay time.
    /// </summary>
    public DelegateGetNum EventGetNum;
    public delegate int DelegateGetNum();

    private bool m_bQuicken = false;

    private bool bEndPlay;
    /// <summary>
    /// Tick count taken when the start tweens finished, or -1 once the stay time has elapsed.
    /// </summary>
    private int nTime;
    private const int nRefreshFrame = 10;
    [Header("停留时间 排除Tweener动画外的时间")]
    [SerializeField]
    [Tooltip("东西多的时候停留时间")]
    public float m_fShortRstayTime = 1f;
    [SerializeField]
    [Tooltip("正常的停留时间")]
    public float m_fRstayTime = 3f;

    public float m_fPlayStartTweenerTime = 0.3f;
    public float m_fPlayEndTweenerTime = 0.3f;

    private float fIndex = 0;
    /// <summary>
    /// Fraction of the move covered per step; -1 until the first Move sets it to 0.1, which gives
    /// ten steps per move.
    /// </summary>
    private float fRefreshFrame = -1;

    private Vector3 m_v3TargetPos = Vector3.zero;
    private Vector3 m_v3StartPos = Vector3.zero;

    private System.Action EventMoveFinsh;

    private object aMoveObject = null;

    private bool bMove = false;

    public void Init(string str, System.Action<UiCommonNoticeFAreaPanel, string> callBack, DelegateGetNum _eventQuicken)
    {
        if (m_ulableTxt != null)
        {
            m_ulableTxt.text = str;
        }
        strTxt = str;
        EventGetNum = _eventQuicken;

        // The label text must be set first because SetAnchor measures the label.
        SetAnchor();
        if (m_UiTable != null)
        {
            m_UiTable.Reposition();
        }
        EventCallBack = callBack;

        InitTime();
        RestoreTweener();
    }

    private void InitTime()
    {
        if(m_ltStartTweener != null)
        {
            for (int i = 0; i < m_ltStartTweener.Count; i++)
            {
                if(m_ltStartTweener[i] != null)
                {
                    // Only the first non-null tweener's duration is used as the phase length;
                    // other tweeners in the list are not waited for.
                    m_fPlayStartTweenerTime = m_ltStartTweener[i].duration;
                    break;
                }
            }
        }

        if(m_ltEndTweener != null)
        {
            for(int i = 0; i < m_ltEndTweener.Count; i++)
            {
                if(m_ltEndTweener[i] != null)
                {
                    m_fPlayEndTweenerTime = m_ltEndTweener[i].duration;
                    break;
                }
            }
        }
    }

    private void RestoreTweener()
    {
        for (int i = 0; i < m_ltStartTweener.Count; i++)
        {
            if (m_ltStartTweener[i] != null)
            {
                m_ltStartTweener[i].ResetToBeginning();
                // Rewound and disabled so nothing plays until StartExecute or EndExecute.
                m_ltStartTweener[i].enabled = false;
            }
        }
        for (int i = 0; i < m_ltEndTweener.Count; i++)
        {
            if (m_ltEndTweener[i] != null)
            {
                m_ltEndTweener[i].ResetToBeginning();
                m_ltEndTweener[i].enabled = false;
            }
        }
    }

    public void StartExecute(System.Action _eventMoveFinsh = null)
    {
        this.EventMoveFinsh = _eventMoveFinsh;
        for(int i = 0; i < m_ltStartTweener.Count; i++)
        {
            if(m_ltStartTweener[i] != null)
            {
                m_ltStartTweener[i].PlayForward();
            }
        }

        TimeCallBack.StopAllSelf(aTimer);
        // The start phase lasts m_fPlayStartTweenerTime, which InitTime takes from the first start
        // tweener.
        TimeCallBack.BeginForNormalCallBack(aTimer, m_fPlayStartTweenerTime, StartTweenerFinsh, TimeCallBack.E_Style.E_Style_Once);
    }

    private void EndExecute()
    {
         for (int i = 0; i < m_ltEndTweener.Count; i++)
        {
            if (m_ltEndTweener[i] != null)
            {
                m_ltEndTweener[i].PlayForward();
            }
        }
        // Cleared so that ending again requires another SetCanEnd call.
        bEndPlay = false;
        // Stopping aTimer ends the repeating stay poll before the one-shot end timer is scheduled.
        TimeCallBack.StopAllSelf(aTimer);
        TimeCallBack.BeginForNormalCallBack(aTimer, m_fPlayEndTweenerTime, EndTweenerFinsh, TimeCallBack.E_Style.E_Style_Once);
    }

    private void EndExecute(object iTarget)
    {
        if (nTime != -1)
        {
            int nQuickenNum = 0;
            if (EventGetNum != null)
            {
                nQuickenNum = EventGetNum.Invoke();
            }
            // Example: with a 3-second stay and 5 queued notices the stay is 2.5 seconds; with 25
            // queued it would be 0.5 and is raised to m_fShortRstayTime (1 second).
            float fStayTime = m_fRstayTime - nQuickenNum * 0.1f;
            if (fStayTime < m_fShortRstayTime) { fStayTime = m_fShortRstayTime; }
            // The stay is turned into milliseconds and added to the tick count recorded in
            // StartTweenerFinsh.
            if (fStayTime * 1000 + nTime < CTools.TickCount())
            {
                nTime = -1;
            }
        }
        // If SetCanEnd has not been called or a Move is in progress, the poll keeps running and
        // tries again every 0.1 seconds.
        if (nTime == -1 && bEndPlay && !bMove)
        {
            EndExecute();
        }
    }

    public void SetCanEnd()
    {
        bEndPlay = true;
    }


    public void StartTweenerFinsh(object obj)
    {
        nTime = CTools.TickCount();
        TimeCallBack.StopAllSelf(aTimer);
        TimeCallBack.BeginForNormalCallBack(aTimer, 0.1f, EndExecute, TimeCallBack.E_Style.E_Style_Repeat);

        // Runs after the stay poll is scheduled, so a caller reacting here finds the panel already
        // in its stay phase.
        if (EventMoveFinsh != null)
        {
            EventMoveFinsh();
        }
    }

    public void EndTweenerFinsh(object obj)
    {
        OnFinished();
    }

    /// <summary>
    /// The nTime parameter is a duration in seconds and hides the nTime field; -1 means use the
    /// start tween duration.
    /// </summary>
    public void Move(Vector3 pos, float nTime = -1)
    {
        if(nTime == -1)
        {
            nTime = m_fPlayStartTweenerTime;
        }

        if (this.fRefreshFrame == -1)
        {
            this.fRefreshFrame = 0.1f;
        }
        

        this.m_v3TargetPos = pos;

        float distance = Vector3.Distance(pos, this.transform.localPosition);

        // Targets closer than one unit are snapped to at once, without starting a timer.
        if (distance < 1)
        {
            MoveEnd();
            return;
        }

        if (this.aMoveObject == null)
        {
            this.aMoveObject = new object();
        }

        this.m_v3StartPos = this.transform.localPosition;

        TimeCallBack.StopAllSelf(this.aMoveObject);

        this.fIndex = 0;
        this.bMove = true;

        // The first step is applied immediately, and each later step comes every nTime * 0.1
        // seconds; with 0.3 seconds, steps come every 0.03 seconds and fIndex rises by 0.1 each
        // time.
        this.UpdateMove(null);

        TimeCallBack.BeginForNormalCallBack(this.aMoveObject, nTime * this.fRefreshFrame , UpdateMove, TimeCallBack.E_Style.E_Style_Repeat);
    }

    private void UpdateMove(object iTarget)
    {
        this.fIndex += this.fRefreshFrame;
        // Vector3.Lerp clamps fIndex to 1, and MoveEnd then snaps to the exact target.
        this.transform.localPosition = Vector3.Lerp(this.m_v3StartPos, this.m_v3TargetPos, this.fIndex);

        if (this.fIndex >= 1)
        {
            this.MoveEnd();
        }
    }

    private void MoveEnd()
    {
        // Clearing bMove lets the stay poll go on to the end phase.
        bMove = false;
        this.transform.localPosition = m_v3TargetPos;
        if (this.aMoveObject != null)
        {
            TimeCallBack.StopAllSelf(this.aMoveObject);
        }
    }

    private void OnFinished()
    {
        if (EventCallBack != null)
        {
            EventCallBack(this, strTxt);
        }
    }

    private void ResetProperty()
    {
        if (m_ulableTxt != null)
        {
            m_ulableTxt.text = string.Empty;
        }
        EventCallBack = null;
        TimeCallBack.StopAllSelf(this);

        RestoreTweener();
    }

    private void SetAnchor()
    {
        if (m_uiSpriteNoticeBg != null && !string.IsNullOrEmpty(m_ulableTxt.text))
        {
            Bounds WildgetBounds = NGUIMath.CalculateRelativeWidgetBounds(m_ulableTxt.transform);
            int width = m_aBaseWidth;
            if (width < WildgetBounds.size.x)
            {
                width = (int)WildgetBounds.size.x;
            }
            // Example: a 300-wide label gives 440 + 35 = 475, and a 500-wide label gives 535.
            m_uiSpriteNoticeBg.width = width + m_aPaddingWidth;
        }
    }

    public override void Release()
    {
        // Both the move timer and the lifecycle timer are stopped before the panel is removed from
        // its logic.
        if (aMoveObject != null)
        {
            TimeCallBack.StopAllSelf(aMoveObject);
        }
        if (aTimer != null)
        {
            TimeCallBack.StopAllSelf(aTimer);
        }
        ResetProperty();
        if (UiLogic != null)
        {
            UiLogic.RemovePanel(this.gameObject);
        }
        base.Release();
    }
}
