/*
 * Shows a guild quiz window by copying the quiz state in LogicGMParty's GMPartyInfo onto two
 * countdown labels, a row of answer panels and a timed result effect. Init subscribes three
 * handlers on LogicGMParty and initialises each answer panel, ShowFinished does the first fill,
 * and Release unsubscribes and resets the state. In between, Unity's per-frame Update redraws the
 * question countdown toward m_nTime and the event countdown toward PartyEndTime. When the question
 * countdown reaches zero, Update calls SetQuestionTime again, so the display steps from Questing
 * to WaitNext to hidden. SetQuestionTime writes e_QuestionHintType and m_nTime, and Update reads
 * them.
 */
using System.Linq;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会有奖竞赛主界面 主题显示在了公会
    /// </summary>
    [BomberUiPanelEditor]
    public class UiGMPartyMainWndDesigner : NGUIDesignerBase
    {
        #region control

        /// <summary>
        /// 答题界面根节点用于关闭
        /// </summary>
        [SerializeField, Header("答题界面根节点")]
        GameObject m_objAllPanel;

        /// <summary>
        /// 答题倒计时根节点
        /// </summary>
        [SerializeField, Header("答题倒计时根节点")]
        GameObject m_objQuesetionTime;

        /// <summary>
        /// 两个倒计时的Table用户刷行两个倒计时位置
        /// </summary>
        [SerializeField, Header("两个倒计时的Table用于刷新两个倒计时位置")]
        UITable m_uiTableContent;

        /// <summary>
        /// 活动倒计时标题
        /// </summary>
        [SerializeField, Header("活动倒计时标题")]
        UILabel m_uiLabelPartyTitle;

        /// <summary>
        /// 活动倒计时
        /// </summary>
        [SerializeField, Header("活动倒计时")]
        UILabel m_uiLabelPartyTime;

        /// <summary>
        /// 答题倒计时标题
        /// </summary>
        [SerializeField, Header("答题倒计时标题")]
        UILabel m_uiLabelPlayTitle;

        /// <summary>
        /// 答题倒计时
        /// </summary>
        [SerializeField, Header("答题倒计时")]
        UILabel m_uiLabelPlayTime;

        /// <summary>
        /// 答题结果组
        /// </summary>
        [SerializeField, Header("答题结果组")]
        UiGMPartyAnswer[] m_arrGMPartyAnswers;

        /// <summary>
        /// 答题正确特效存留时间
        /// </summary>
        [SerializeField, Header("答题正确特效存留时间")]
        float m_fQuestionSuccessFxTime;

        /// <summary>
        /// 答题错误特效存留时间
        /// </summary>
        [SerializeField, Header("答题错误特效存留时间")]
        float m_fQuestionFailFxTime;

        #endregion

        #region data

        /// <summary>
        /// Set in Init by casting UiLogic; it is null when the attached logic is some other type,
        /// and then no LogicGMParty events are subscribed.
        /// </summary>
        UiGMPartyMainLogic m_iUiLogic;

        /// <summary>
        /// 是否活动时间倒计时
        /// </summary>
        private bool m_bPartyTime = false;

        /// <summary>
        /// 当前信息类型
        /// </summary>
        private E_QuesetionHintType e_QuestionHintType = E_QuesetionHintType.None;

        /// <summary>
        /// 当前的倒计时时间
        /// </summary>
        private long m_nTime = 0;

        /// <summary>
        /// 结果显示特效TimeCallBack
        /// </summary>
        private object m_objQuesetionFxTimeCallback = new object();

        /// <summary>
        /// 当前显示的问题时间类型
        /// </summary>
        private enum E_QuesetionHintType
        {
            /// <summary>
            /// None tells Update not to draw the question countdown at all.
            /// </summary>
            None,
            Questing,      //进行中
            WaitNext,      //等待下一题
        }

        #endregion

        #region NGUIDesignerBase

        public override void Init()
        {
            base.Init();

            // The handlers added here are removed in Release; leaving them attached would keep
            // this closed window receiving events.
            m_iUiLogic = UiLogic as UiGMPartyMainLogic;
            // Every subscription below must be matched by the removal in Release, using the same
            // handler methods.
            if (m_iUiLogic != null)
            {
                /*赋值事件*/
                m_iUiLogic.LogicGMParty.EnventGMRefreshAllUi += OnRefreshAllUi;
                m_iUiLogic.LogicGMParty.EnventGMRefreshResultState += OnRefreshResult;
                m_iUiLogic.LogicGMParty.EventGMShowEffect += OnQuesetionResult;

                /*活动倒计时*/
                if (m_uiLabelPartyTime != null)
                {
                    /*说明活动开放就可以显示了*/
                    m_bPartyTime = true;
                }

                /*更新竞赛标题*/
                m_uiLabelPartyTitle.text = CTools.GetTextByStrID(90200538);
            }

            /*答题控制器*/
            if (m_arrGMPartyAnswers != null)
            {
                for (int i = 0; i < m_arrGMPartyAnswers.Length; i++)
                {
                    // Each panel gets this window's UiLogic before its own Init runs, so the
                    // assignment must come first.
                    m_arrGMPartyAnswers[i].UiLogic = UiLogic;
                    m_arrGMPartyAnswers[i].Init();
                }
            }
        }

        public override void ShowFinished()
        {
            // SetQuestionTime runs before the first Update reads e_QuestionHintType and m_nTime,
            // so the countdown starts from the current server state.
            base.ShowFinished();

            /*答题倒计时*/
            SetQuestionTime();
            // Fills every answer row from PartyData; the guard inside skips the whole fill when
            // the counts differ.
            SetPartyAnswer();
            // The whole quiz panel is shown only while PartyRellOpen is set.
            m_objAllPanel.FastSetActive(m_iUiLogic.LogicGMParty.GMPartyInfo.PartyRellOpen);
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                /*赋值事件*/
                m_iUiLogic.LogicGMParty.EnventGMRefreshAllUi -= OnRefreshAllUi;
                // These removals mirror the three additions in Init; removing a handler that was
                // never added has no effect on a C# event.
                m_iUiLogic.LogicGMParty.EnventGMRefreshResultState -= OnRefreshResult;
                m_iUiLogic.LogicGMParty.EventGMShowEffect -= OnQuesetionResult;
            }
            /*值清理数量*/
            m_bPartyTime = false;
            m_nTime = 0;
            // With m_bPartyTime false and the hint type None, Update draws neither countdown after
            // release.
            e_QuestionHintType = E_QuesetionHintType.None;

            if (m_arrGMPartyAnswers != null)
            {
                for (int i = 0; i < m_arrGMPartyAnswers.Length; i++)
                {
                    // Panels are released before base.Release, which is the reverse of Init, where
                    // the base runs first.
                    m_arrGMPartyAnswers[i].Release();
                }
            }

            base.Release();
        }

        #endregion

        #region method

        /// <summary>
        /// 答题倒计时
        /// </summary>
        private void SetQuestionTime()
        {
            if (m_objQuesetionTime == null || m_uiLabelPlayTitle == null)
            {
                // Setting None here stops Update from writing to a countdown label that this
                // window lacks.
                e_QuestionHintType = E_QuesetionHintType.None;
                return;
            }

            // Order of checks: first a question in progress, then a wait for the next question;
            // after HideUITime the countdown is hidden. In the gap between these, the earlier
            // state and m_nTime stay as they were.
            if (CGameMaster.Instance.CurServerTime < m_iUiLogic.LogicGMParty.GMPartyInfo.PartyCurQuesetionEndTime())
            {
                // Example: with server time 100, question end 130 and next question 160, this
                // branch sets m_nTime to 130 and Update shows 30 seconds. At 130 Update calls
                // back, and the next branch sets m_nTime to 160.
                CommonDesigner.SetObjectVisable(m_objQuesetionTime, true);
                e_QuestionHintType = E_QuesetionHintType.Questing;
                /*答题中的显示*/
                if (m_uiLabelPlayTitle != null)
                {
                    m_uiLabelPlayTitle.text = CTools.GetTextByStrID(90175419);
                }
                // m_nTime holds an absolute server time, and Update subtracts the current server
                // time to get the seconds left.
                m_nTime = m_iUiLogic.LogicGMParty.GMPartyInfo.PartyCurQuesetionEndTime();
            }
            else if (CGameMaster.Instance.CurServerTime < m_iUiLogic.LogicGMParty.GMPartyInfo.PartyNextQuestionTime)
            {
                CommonDesigner.SetObjectVisable(m_objQuesetionTime, true);
                e_QuestionHintType = E_QuesetionHintType.WaitNext;
                /*等待下一题的显示*/
                if (m_uiLabelPlayTitle != null)
                {
                    m_uiLabelPlayTitle.text = CTools.GetTextByStrID(90175420);
                }
                m_nTime = m_iUiLogic.LogicGMParty.GMPartyInfo.PartyNextQuestionTime;
            }
            else if (CGameMaster.Instance.CurServerTime > m_iUiLogic.LogicGMParty.GMPartyInfo.HideUITime())
            {
                // The countdown is hidden only once server time is strictly past HideUITime.
                CommonDesigner.SetObjectVisable(m_objQuesetionTime, false);
                e_QuestionHintType = E_QuesetionHintType.None;
            }

            if (m_uiTableContent != null)
            {
                // Repositioning lets the table close or reopen the gap when the question countdown
                // is hidden or shown.
                m_uiTableContent.Reposition();
            }
        }

        /// <summary>
        /// 设置公会竞答
        /// </summary>
        private void SetPartyAnswer()
        {
            // Rows map one to one onto PartyData by index, so a length mismatch skips the update
            // entirely rather than filling rows partially.
            if (m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData == null || m_arrGMPartyAnswers == null || m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData.Length != m_arrGMPartyAnswers.Length)
            {
                return;
            }

            for (int i = 0; i < m_arrGMPartyAnswers.Length; i++)
            {
                if (m_arrGMPartyAnswers[i] != null)
                {
                    // Row i always takes PartyData[i], so a null row is skipped without shifting
                    // the data of later rows.
                    m_arrGMPartyAnswers[i].SetData(m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData[i]);
                }
            }
        }

        /// <summary>
        /// 刷新结果//发来了答案
        /// </summary>
        private void OnRefreshResult()
        {
            // Same guard as SetPartyAnswer: results are applied only when the rows match PartyData
            // one to one.
            if (m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData == null || m_arrGMPartyAnswers == null || m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData.Length != m_arrGMPartyAnswers.Length)
            {
                return;
            }

            for (int i = 0; i < m_arrGMPartyAnswers.Length; i++)
            {
                if (m_arrGMPartyAnswers[i] != null)
                {
                    // Every row receives the same current Order together with its own entry's
                    // titleState.
                    m_arrGMPartyAnswers[i].RefrshResult(m_iUiLogic.LogicGMParty.GMPartyInfo.Order, m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData[i].titleState);
                }
            }
        }

        /// <summary>
        /// 刷新UI//新题目出现
        /// </summary>
        private void OnRefreshAllUi()
        {
            if (m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData == null || m_arrGMPartyAnswers == null || m_iUiLogic.LogicGMParty.GMPartyInfo.PartyData.Length != m_arrGMPartyAnswers.Length)
            {
                return;
            }

            for (int i = 0; i < m_arrGMPartyAnswers.Length; i++)
            {
                if (m_arrGMPartyAnswers[i] == null)
                {
                    continue;
                }

                // Every non-null row gets the current question Order; the question countdown is
                // then recomputed for the new question.
                m_arrGMPartyAnswers[i].RefrshLight(CGameMaster.Instance.MoudlePlay.LogicGMParty.GMPartyInfo.Order);
            }

            /*这样做是为了新的题目出现了刷新*/
            SetQuestionTime();
        }

        /// <summary>
        /// 隐藏特效
        /// </summary>
        void HideFx()
        {
            // Closes the shared result effect; only the timers started in OnQuesetionResult call
            // this.
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.Close();
        }

        /// <summary>
        /// 显示正确的特效
        /// </summary>
        void ShowTheSuccessFX()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.ShowResultEffect(E_Result.Success);
        }

        /// <summary>
        /// 显示错误的特效
        /// </summary>
        void ShowTheFailFX()
        {
            CGameMaster.Instance.MoudlePlay.UICommonResultEffectLogic.ShowResultEffect(E_Result.Fail);
        }

        /// <summary>
        /// 竞赛ANSWER
        /// </summary>
        /// <param name="isTrue"></param>
        void OnQuesetionResult(bool isTrue)
        {
            // Both branches use the one owner object m_objQuesetionFxTimeCallback, so any new
            // result, success or fail, cancels the close timer of the result before it.
            if (isTrue)
            {
                // Stopping the pending timer first means a quick second result cannot have its
                // effect closed early by the earlier timer.
                TimeCallBack.StopAllSelf(m_objQuesetionFxTimeCallback);
                ShowTheSuccessFX();

                // The effect closes after the Inspector-set duration in seconds; a zero duration
                // closes it at once.
                TimeCallBack.BeginForNormalCallBack(m_objQuesetionFxTimeCallback, m_fQuestionSuccessFxTime, (object target) =>
                {
                    /*关闭特效界面*/
                    HideFx();
                });
            }
            else
            {
                TimeCallBack.StopAllSelf(m_objQuesetionFxTimeCallback);
                ShowTheFailFX();
                // The fail effect uses its own Inspector duration, m_fQuestionFailFxTime, so the
                // two effects can stay on screen for different times.
                TimeCallBack.BeginForNormalCallBack(m_objQuesetionFxTimeCallback, m_fQuestionFailFxTime, (object target) =>
                {
                    /*关闭特效界面*/
                    HideFx();
                });
            }
        }

        /// <summary>
        /// 时间倒计时
        /// </summary>
        void Update()
        {
            if (e_QuestionHintType != E_QuesetionHintType.None)
            {
                /*显示问题倒计时*/
                int nTime = (int)(m_nTime - CGameMaster.Instance.CurServerTime);
                // The clamp keeps the label at zero instead of showing a negative time once the
                // end has passed.
                if (nTime < 0)
                {
                    nTime = 0;
                }
                m_uiLabelPlayTime.text = CTools.Get00_00TimeFormatBySeconds(nTime);
                /*满足条件后刷新界面信息*/
                if (nTime <= 0)
                {
                    // Example: m_nTime 130 and server time 131 give -1, which is clamped to 0, so
                    // SetQuestionTime picks the next state. Until a new end time applies, this
                    // call repeats every frame.
                    SetQuestionTime();
                }
            }

            if (m_bPartyTime)
            {
                /*重新计算时间*/
                int nTime = m_iUiLogic.LogicGMParty.GMPartyInfo.PartyEndTime - (int)CGameMaster.Instance.CurServerTime;
                // PartyEndTime is an int, so the server time is cast to int before the
                // subtraction.
                if (nTime > 0)
                {
                    // Only a positive remainder is written, so at zero the label keeps the last
                    // value it showed.
                    m_uiLabelPartyTime.text = CTools.Get00_00TimeFormatBySeconds(nTime);
                }

                if (nTime <= 0)
                {
                    // Once cleared, the flag is set again only by a later Init, so the event
                    // countdown stops updating for good.
                    m_bPartyTime = false;
                }
            }
        }

        #endregion
    }
}
