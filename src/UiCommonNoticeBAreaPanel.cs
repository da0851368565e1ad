/*
 * Shows one notice entry: it sets the label text, sizes the background to fit it, plays the entry
 * tweens, waits a stay time, then plays the exit tweens and reports back through a callback. Call
 * Init first, then StartExecute. The entry timer hands over to a 0.1-second repeating poll that
 * starts the exit only when the stay time has passed, SetCanEnd has been called and no Move is
 * running. Move slides the panel on its own timer key, separate from the notice timers.
 */
using RENLABEX;
using RENLABEX.Ui;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiCommonNoticeBAreaPanel:NGUIPanelBase
{
    [SerializeField]
    [Tooltip("基础长度")]
    private int m_aBaseWidth = 440;

    [SerializeField]
    [Tooltip("边距长度")]
    private int m_aPaddingWidth = 35;

    [SerializeField]
    [Tooltip("bg")]
    private RenlabexUISprite m_uiSpriteNoticeBg;

    public UILabel m_ulableTxt;

    [SerializeField]
    [Header("开始播放的Tween动画集合")]
    private List<UITweener> m_ltStartTweener;

    [SerializeField]
    [Header("结束时播放的Tween动画集合")]
    private List<UITweener> m_ltEndTweener;

    public UITable m_UiTable;

    /// <summary>
    /// Invoked by OnFinished with this panel and the stored text once the exit tween time has
    /// elapsed; ResetProperty clears it.
    /// </summary>
    private Action<UiCommonNoticeBAreaPanel, string> EventCallBack;

    /// <summary>
    /// Returns a count that shortens the stay: each unit removes 0.1 seconds from m_fRstayTime,
    /// bounded below by m_fShortRstayTime.
    /// </summary>
    public UiCommonNoticeBAreaPanel.DelegateGetNum EventGetNum;

    [Header("停留时间 排除Tweener动画外的时间")]
    [SerializeField]
    [Tooltip("东西多的时候停留时间")]
    public float m_fShortRstayTime = 1f;

    [Tooltip("正常的停留时间")]
    [SerializeField]    
    public float m_fRstayTime = 3f;

    public float m_fPlayStartTweenerTime = 0.3f;

    public float m_fPlayEndTweenerTime = 0.3f;

    /// <summary>
    /// Timer key for the entry, poll and exit timers, so StopAllSelf on it leaves the move timer
    /// untouched.
    /// </summary>
    private object aTimer = new object();

    private string strTxt = string.Empty;

    private bool m_bQuicken;

    private bool bEndPlay;

    /// <summary>
    /// Tick count taken when the entry tweens finish; the poll sets it to -1 once the stay time has
    /// passed.
    /// </summary>
    private int nTime;

    private const int nRefreshFrame = 10;

    private Vector3 m_v3TargetPos = Vector3.zero;

    private Vector3 m_v3StartPos = Vector3.zero;

    private float fIndex;

    private Action EventMoveFinsh;

    /// <summary>
    /// Share of the move added per tick, set lazily to 0.1, so a move takes about ten steps.
    /// </summary>
    private float fRefreshFrame = -1f;

    private object aMoveObject;

    private bool bMove;

    public void Init(string str,Action<UiCommonNoticeBAreaPanel,string> callBack,DelegateGetNum _eventQuicken)
    {
        if(this.m_ulableTxt!=null)
        {
            this.m_ulableTxt.text = str;
        }
        this.strTxt = str;
        this.EventGetNum = _eventQuicken;
        // SetAnchor measures the label, so the text must already be set.
        this.SetAnchor();
        if (this.m_UiTable != null)
        {
            this.m_UiTable.Reposition();
        }
        this.EventCallBack = callBack;
        // Tween durations are read before the tweens are reset and disabled.
        this.InitTime();
        this.RestoreTweener();
    }

    private void InitTime()
    {
        if(this.m_ltStartTweener!=null)
        {
            for(int i=0; i < this.m_ltStartTweener.Count; i++)
            {
                if(this.m_ltStartTweener[i]!=null)
                {
                    // Only the first non-null tweener's duration counts; with durations 0.3 and
                    // 0.5, the wait is 0.3 seconds.
                    m_fPlayStartTweenerTime = m_ltStartTweener[i].duration;
                    break;
                }
                
            }
        }
        if (this.m_ltEndTweener != null)
        {
            for (int i = 0; i < this.m_ltEndTweener.Count; i++)
            {
                if (this.m_ltEndTweener[i] != null)
                {
                    m_fPlayEndTweenerTime = m_ltEndTweener[i].duration;
                    break;
                }

            }
        }
    }

    //避免播放成功后carshed 无法进行后续播放
    private void RestoreTweener()
    {
        for (int i = 0; i < this.m_ltStartTweener.Count; i++)
        {
            if (this.m_ltStartTweener[i] != null)
            {
                m_ltStartTweener[i].ResetToBeginning();
                m_ltStartTweener[i].enabled = false;
            }

        }

        for(int i=0; i < this.m_ltEndTweener.Count; i++)
        {
            if(this.m_ltEndTweener[i]!=null)
            {
                m_ltEndTweener[i].ResetToBeginning();
                m_ltEndTweener[i].enabled = false;
            }
        }
    }

    public void StartExecute(Action _eventMoveFinsh=null)
    {
        this.EventMoveFinsh = _eventMoveFinsh;
        for (int i = 0; i < this.m_ltStartTweener.Count; i++)
        {
            if (this.m_ltStartTweener[i] != null)
            {
                m_ltStartTweener[i].PlayForward();
            }

        }

        // Cancels any earlier timer on this key so a restart does not leave an old poll or exit
        // timer running.
        TimeCallBack.StopAllSelf(this.aTimer);
        TimeCallBack.BeginForNormalCallBack(this.aTimer, m_fPlayStartTweenerTime,this.StartTweenerFinsh, TimeCallBack.E_Style.E_Style_Once);

    }

    private void EndExecute()
    {



        for (int i = 0; i < this.m_ltEndTweener.Count; i++)
        {
            if (this.m_ltEndTweener[i] != null)
            {
                m_ltEndTweener[i].PlayForward();
            }

        }
        // Clearing the flag means a reused panel needs SetCanEnd again before it can end.
        this.bEndPlay = false;
        TimeCallBack.StopAllSelf(this.aTimer);
        TimeCallBack.BeginForNormalCallBack(this.aTimer,m_fPlayEndTweenerTime, this.EndTweenerFinsh, TimeCallBack.E_Style.E_Style_Once);

    }

    private void EndExecute(object iTarget)
    {
        if (this.nTime != -1)
        {
            int nQuicken = 0;
            if( EventGetNum!=null)
            {
                nQuicken = EventGetNum();
            }
            // With a 3-second stay and a count of 5, the stay is 2.5 seconds; a count of 25 gives
            // 0.5, which is raised to the 1-second minimum.
            float fTime = m_fRstayTime - nQuicken * 0.1f;
            if(fTime< m_fShortRstayTime)
            {
                fTime = m_fShortRstayTime;
            }
            	
            // The stay is scaled by 1000 to compare against the tick count.
            if (fTime*1000.0f + this.nTime < CTools.TickCount())
            {
                this.nTime = -1;
            }
        }
        // Once nTime is -1, the stay check above is skipped, so later polls wait only for
        // SetCanEnd and for any move to finish.
        if (this.nTime == -1 && this.bEndPlay&&!bMove)
        {
            this.EndExecute();
        }

      

    }

    public void SetCanEnd()
    {
        this.bEndPlay = true;
    }

    public void StartTweenerFinsh(object obj)
    {
        // Starts the stay clock that the poll measures against.
        this.nTime = CTools.TickCount();
        TimeCallBack.StopAllSelf(this.aTimer);
        TimeCallBack.BeginForNormalCallBack(this.aTimer,0.1f, this.EndExecute, TimeCallBack.E_Style.E_Style_Repeat);
        if (EventMoveFinsh != null)
        {
            EventMoveFinsh();
        }
            
    }

    public void EndTweenerFinsh(object obj)
    {
        OnFinished();
    }

    public void Move(Vector3 pos,float nTime=-1)
    {
        if (nTime ==-1)
        {
            nTime = m_fPlayStartTweenerTime;
        }
        if (fRefreshFrame == -1f)
        {
            fRefreshFrame = 1f / 10;
        }

        m_v3TargetPos = pos;
        // Distances under one unit snap straight to the target with no timer.
        float distance = Vector3.Distance(pos, transform.localPosition);
        if (distance < 1)
        {
            MoveEnd();
            return;
        }
        if (aMoveObject == null)
        {
            aMoveObject = new object();
        }
        m_v3StartPos = transform.localPosition;
        TimeCallBack.StopAllSelf(aMoveObject);
        fIndex = 0f;
        bMove = true;
        // The first step runs at once. Ticks then fire every nTime × 0.1 seconds, so a 0.3-second
        // move ticks every 0.03 seconds.
        UpdateMove(null);
        TimeCallBack.BeginForNormalCallBack(aMoveObject, nTime * fRefreshFrame, UpdateMove, TimeCallBack.E_Style.E_Style_Repeat);
    }

    private void UpdateMove(object iTarget)
    {
        fIndex += fRefreshFrame;
        // Linear interpolation from the position where the move started.
        transform.localPosition = Vector3.Lerp(m_v3StartPos, m_v3TargetPos, fIndex);
        if (fIndex >= 1.0f)
        {
            MoveEnd();
        }

    }

    private void MoveEnd()
    {
        bMove = false;
        // Places the panel exactly on the target and stops the repeating move timer.
        transform.localPosition = m_v3TargetPos;
        if (aMoveObject != null)
        {
            TimeCallBack.StopAllSelf(aMoveObject);
        }

    }

    private void OnFinished()
    {
        if(this.EventCallBack!=null)
        {
            this.EventCallBack(this,strTxt);
        }
        
    }

    private void ResetProperty()
    {
        if (this.m_ulableTxt != null)
        {
            this.m_ulableTxt.text = string.Empty;
        }
        this.EventCallBack = null;
        TimeCallBack.StopAllSelf(this);
        RestoreTweener();
    }

    private void SetAnchor()
    {
        // The label is dereferenced here, so the background is resized only when it has text.
        if(this.m_uiSpriteNoticeBg!=null && !string.IsNullOrEmpty(this.m_ulableTxt.text))
        {
            Bounds pBounds = NGUIMath.CalculateRelativeWidgetBounds(this.m_ulableTxt.transform);
            int nValue = m_aBaseWidth;

            // The width is the larger of the base and the text width, plus padding: text 520 wide
            // gives 555, text 300 wide gives 440 + 35 = 475.
            if (nValue < (int)pBounds.size.x)
            {
                nValue = (int)pBounds.size.x;
            }
            m_uiSpriteNoticeBg.width = nValue + m_aPaddingWidth;
        }
    }

    /// <summary>
    /// Stops both timer keys before clearing state, so no callback can fire on a released panel.
    /// </summary>
    public override void Release()
    {
        if (aMoveObject != null)
        {
            TimeCallBack.StopAllSelf(aMoveObject);
        }

        if (this.aTimer != null)
        {
            TimeCallBack.StopAllSelf(this.aTimer);
        }
        ResetProperty();
        if (this.UiLogic != null)
        {
            this.UiLogic.RemovePanel(this.gameObject);
        }
        base.Release();
    }

    /// <summary>
    /// Signature of the quicken counter passed to Init.
    /// </summary>
    public delegate int DelegateGetNum();

    
}
