/*
 * Drives the ladder arena score display. Init caches the window logic, subscribes to
 * LogicLadder.EventUpdateData and reacts to message 607 (play phase) and 608 (scores), both read
 * from m_aLadderPvPingData. A score change pops its label with a scale tween and can show a side
 * effect for fScoreEffectTime seconds. The fighting phase starts a one-second repeating timer,
 * keyed on TimePlayStart, that counts m_nTime down in milliseconds, and the arrow tween toggles
 * the panel between hidden and shown. Release stops both timers, unsubscribes and removes the
 * effects, so every Init must be paired with a Release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiLadderArenaMainDesigner : NGUIDesignerBase
    {

        [SerializeField, Tooltip("左边积分总面板")]
        GameObject m_uiLeft = null;
        [SerializeField, Tooltip("大的队伍按钮")]
        GameObject m_uiBigTeamscoreBtn = null;
        [SerializeField, Tooltip("北积分")]
        UILabel m_uiNorthForceScore = null;
        [SerializeField, Tooltip("北标题")]
        UILabel m_uiNorthTitle = null;
        [SerializeField, Tooltip("南积分")]
        UILabel m_uiSouthForceScore = null;
        [SerializeField, Tooltip("南标题")]
        UILabel m_uiSouthTitle = null;
        [SerializeField, Tooltip("倒计时")]
        UILabel m_uiTimeLable = null;
        [SerializeField, Tooltip("自己的积分榜")]
        UiLadderIntegralPanle m_uiSelfIntergralPanel = null;
        [SerializeField, Header("箭头")]
        UITweener m_uiTweenArrow = null;
        [SerializeField, Header("整体隐藏除了箭头")]
        UITweener m_uiTweenHide = null;

        /// <summary>
        /// Integral panels owned by this designer; Init and Release both hand them to
        /// ToolsForUI.ClearPanelList before the list is dropped.
        /// </summary>
        List<UiLadderIntegralPanle> m_LadderIntegralPanle = new List<UiLadderIntegralPanle>();
        /// <summary>
        /// True after ShowTeam has played the tweens in reverse; each ShowTeam call flips it.
        /// </summary>
        bool isHideTeam = false;
        /// <summary>
        /// Starts at 1, but Init sets it to 2 before the first phase refresh; it is read only at
        /// the end of EventUpdateData608.
        /// </summary>
        int TeamOrScore = 1;

        [Header("新增"), SerializeField, Tooltip("倒计时的文本")]
        private UILabel m_uiLadderStartCountDown = null;
        //积分特效
        [SerializeField, Tooltip("积分特效左")]
        private GameObject m_uiLadderScoreLeftEffect = null;
        [SerializeField, Tooltip("积分特效右")]
        private GameObject m_uiLadderScoreRightEffect = null;
        [SerializeField, Tooltip("开始的显示开关")]
        private GameObject m_uiOpenStartLadderSwitch = null;
        /// <summary>
        /// Seconds a score effect stays visible before its TimeCallBack hides it again.
        /// </summary>
        [Tooltip("积分特效播放时间")]
        private float fScoreEffectTime = 3f;

        //特效索引
        private bool LadderScoreLeftEffectKey = false;
        /// <summary>
        /// Each flag is passed by ref to LoadUiEffect and RemoveUiEffect for its own side, so the
        /// base class can update it between load and removal.
        /// </summary>
        private bool LadderScoreRightEffectKey = false;

        private UiLadderArenaMainLogic m_uiLogic;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // A direct cast, so Init throws InvalidCastException when UiLogic is some other logic
            // type, unlike the as-casts in the item panels.
            m_uiLogic = (UiLadderArenaMainLogic)UiLogic;
            //积分榜
            if (m_LadderIntegralPanle == null)
            {
                m_LadderIntegralPanle = new List<UiLadderIntegralPanle>();
            }
            else
            {
                // Panels left from an earlier Init are released through ClearPanelList before the
                // list is replaced, so none are orphaned.
                ToolsForUI.ClearPanelList(ref m_LadderIntegralPanle, m_uiLogic);
                m_LadderIntegralPanle = new List<UiLadderIntegralPanle>();
            }
            //倒计时文本是否隐藏
            if (m_uiLadderStartCountDown != null)
            {
                m_uiLadderStartCountDown.gameObject.SetObjectVisable(false);
            }
            base.Init();
            //添加监听刷新NGUI
            m_uiLogic.iMoudlePlay.LogicLadder.EventUpdateData += LadderRefreshList;
            //本地事件
            EventUpdateData608();

            //箭头
            TeamOrScore = 2;
            // Clicking the arrow calls ShowTeam, which toggles the panel on each click.
            if (m_uiTweenArrow != null)
            {
                UIEventListener.Get(m_uiTweenArrow.gameObject).onClick = ShowTeam;
            }

            // EventUpdateData608 has already set m_nTime from m_endTime; in the fighting phase
            // this call overwrites it with m_fCountdownTime and starts the tick timer.
            EventUpdateData607();
            SetUp();
            UpdateLadderStartContDown(0);

            if (m_uiLeft != null)
            {
                m_uiLeft.SetActive(false);
            }
            if (m_uiBigTeamscoreBtn != null)
            {
                m_uiBigTeamscoreBtn.SetActive(false);
            }
        }

        /// <summary>
        /// Only ids 607 and 608 trigger a refresh; any other message id is ignored.
        /// </summary>
        private void LadderRefreshList(int MsgID)
        {
            //准备阶段
            if (MsgID == 607)
                EventUpdateData607();

            //战斗结束
            if (MsgID == 608)
                EventUpdateData608();


        }

        /// <summary>
        /// 根据每个时段设置显示文本
        /// </summary>
        /// <param name="nCountDownTime"></param>
        void UpdateLadderStartContDown(int nCountDownTime)
        {
            // Both NewLadder and OldLadder map to one string id and LadderIsArena maps to another;
            // any other type leaves strID at 0, which is still passed to GetTextByStrID.
            if (m_uiTimeLable != null && m_uiLogic.m_aLadderPvPingData != null)
            {
                int strID = 0;
                switch (m_uiLogic.m_aLadderPvPingData.m_eLadderType)
                {
                    case ELadderType.NewLadder:
                    case ELadderType.OldLadder:
                        strID = 90097497;
                        break;
                    case ELadderType.LadderIsArena:
                        strID = 90097496;
                        break;
                    default:
                        break;
                }
                m_uiTimeLable.text = CTools.GetTextByStrID(strID);
            }
        }

        /// <summary>
        /// 点击分数和队友切换
        /// </summary>
        public override void ShowFinished()
        {
            // Resetting both tweens and clearing isHideTeam makes ShowTeam(null) always take its
            // reverse branch, so the panel ends in the reversed state with isHideTeam true.
            base.ShowFinished();
            isHideTeam = false;
            if (m_uiTweenArrow != null)
            {
                m_uiTweenArrow.ResetToBeginning();
            }
            if (m_uiTweenHide != null)
            {
                m_uiTweenHide.ResetToBeginning();
            }
            ShowTeam(null);
        }
        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="o"></param>
        public void ShowTeam(GameObject o)
        {
            // Forward play pairs with isHideTeam becoming false and reverse play with it becoming
            // true, so two clicks return the panel to where it started.
            if (isHideTeam)
            {
                if (m_uiTweenArrow != null)
                {
                    m_uiTweenArrow.PlayForward();
                }
                if (m_uiTweenHide != null)
                {
                    m_uiTweenHide.PlayForward();
                }
                isHideTeam = false;
            }
            else
            {
                if (m_uiTweenArrow != null)
                {
                    m_uiTweenArrow.PlayReverse();
                }
                if (m_uiTweenHide != null)
                {
                    m_uiTweenHide.PlayReverse();
                }
                isHideTeam = true;
            }
        }

        /// <summary>
        /// 设置队伍的名字
        /// </summary>
        public void SetUp()
        {
            if (m_uiLogic != null && m_uiLogic.m_aLadderPvPingData != null)
            {
                // With no left title supplied, the titles come from the role's camp: campId picks
                // one of two string ids by whether the camp is North, and otherCampID is always
                // the other. The own camp goes on the north label when m_bSelfIsLeft is true,
                // otherwise on the south label.
                if (string.IsNullOrEmpty(m_uiLogic.m_aLadderPvPingData.m_sLeftTitle))
                {
                    E_Camp Camp = (E_Camp)m_uiLogic.iMoudlePlay.RoleInfo.Camp;
                    int campId = Camp == E_Camp.North ? 90094612 : 90094611;
                    int otherCampID = campId == 90094612 ? 90094611 : 90094612;
                    if (m_uiNorthTitle != null)
                        m_uiNorthTitle.text = m_uiLogic.m_aLadderPvPingData.m_bSelfIsLeft ? CTools.GetTextByStrID(campId) : CTools.GetTextByStrID(otherCampID);
                    if (m_uiSouthTitle != null)
                        m_uiSouthTitle.text = !m_uiLogic.m_aLadderPvPingData.m_bSelfIsLeft ? CTools.GetTextByStrID(campId) : CTools.GetTextByStrID(otherCampID);
                }
                else
                {
                    if (m_uiNorthTitle != null)
                        m_uiNorthTitle.text = m_uiLogic.m_aLadderPvPingData.m_sLeftTitle;
                    if (m_uiSouthTitle != null)
                        m_uiSouthTitle.text = m_uiLogic.m_aLadderPvPingData.m_sRightTitle;
                }
            }
        }

        /// <summary>
        /// Finish callback for either score tween; it snaps both score labels back to scale one,
        /// whichever tween finished.
        /// </summary>
        private void StopScoreAnimator()
        {
            if (m_uiNorthForceScore != null)
            {
                m_uiNorthForceScore.gameObject.transform.localScale = Vector3.one;
            }
            if (m_uiSouthForceScore != null)
            {
                m_uiSouthForceScore.gameObject.transform.localScale = Vector3.one;
            }
        }

        //显示胜利方
        private void EventUpdateData608()
        {
            // The cached score is compared with the new one. Example: cached 0 and a new left
            // score of 5 scales the north label to three times its size over 0.2 s, then
            // StopScoreAnimator snaps it back.
            if (nNorthForceScore != m_uiLogic.m_aLadderPvPingData.m_nLeftScore)
            {
                var x = TweenScale.Begin(m_uiNorthForceScore.gameObject, 0.2f, Vector3.one * 3);
                // TweenScale.Begin reuses an existing tween on the same object, so removing before
                // adding keeps a single StopScoreAnimator on its onFinished list.
                EventDelegate.Remove(x.onFinished, StopScoreAnimator);
                EventDelegate.Add(x.onFinished, StopScoreAnimator);
            }
            if (nSouthForceScore != m_uiLogic.m_aLadderPvPingData.m_nRightScore)
            {
                var x = TweenScale.Begin(m_uiSouthForceScore.gameObject, 0.2f, Vector3.one * 3);
                EventDelegate.Remove(x.onFinished, StopScoreAnimator);
                EventDelegate.Add(x.onFinished, StopScoreAnimator);
            }

            if (m_uiLogic.m_aLadderPvPingData.LeftEffect && m_uiLadderScoreLeftEffect != null)
            {
                // Cancelling the pending hide timer first makes a new score restart the full
                // fScoreEffectTime window, so an earlier timer cannot hide the effect too soon.
                TimeCallBack.StopAllSelf(m_uiLadderScoreLeftEffect);
                TimeCallBack.BeginForNormalCallBack(m_uiLadderScoreLeftEffect, fScoreEffectTime, (obj) => { m_uiLadderScoreLeftEffect.SetObjectVisable(false); });
                if (m_uiLadderScoreLeftEffect != null)
                {
                    LoadUiEffect(91101038, m_uiLadderScoreLeftEffect.transform, ref LadderScoreLeftEffectKey);
                }
                m_uiLadderScoreLeftEffect.SetObjectVisable(true);
            }
            if (m_uiLogic.m_aLadderPvPingData.RightEffect && m_uiLadderScoreRightEffect != null)
            {
                TimeCallBack.StopAllSelf(m_uiLadderScoreRightEffect);
                TimeCallBack.BeginForNormalCallBack(m_uiLadderScoreRightEffect, fScoreEffectTime, (obj) => { m_uiLadderScoreRightEffect.SetObjectVisable(false); });
                if (m_uiLadderScoreRightEffect != null)
                {
                    LoadUiEffect(91101039, m_uiLadderScoreRightEffect.transform, ref LadderScoreRightEffectKey);
                }
                m_uiLadderScoreRightEffect.SetObjectVisable(true);
            }

            // The cache is updated only after the comparisons, so the next 608 message compares
            // against these values.
            nNorthForceScore = m_uiLogic.m_aLadderPvPingData.m_nLeftScore;
            nSouthForceScore = m_uiLogic.m_aLadderPvPingData.m_nRightScore;
            m_uiNorthForceScore.text = nNorthForceScore.ToString();
            m_uiSouthForceScore.text = nSouthForceScore.ToString();

            // An end time of 0 keeps the previous m_nTime; otherwise seconds become milliseconds,
            // so 90 becomes 90000.
            if (m_uiLogic.m_aLadderPvPingData.m_endTime != 0)
            {
                m_nTime = m_uiLogic.m_aLadderPvPingData.m_endTime * 1000;
            }
            if (TeamOrScore==1)
            {
                return;
            }
        }

        //竞技场积分开始
        private void EventUpdateData607()
        {
            // The start text is resolved once per Init/Release cycle because Release sets it back
            // to null; the "{0}" fallback lets string.Format still show just the time.
            if (m_uiLogic != null && string.IsNullOrEmpty(m_strPlayStartText))
            {
                //时间模式
                m_strPlayStartText = m_uiLogic.m_aLadderPvPingData.m_eLadderType ==  ELadderType.LadderIsArena? CTools.GetTextByStrID(90094739) : CTools.GetTextByStrID(90094740);
                if (string.IsNullOrEmpty(m_strPlayStartText))
                {
                    m_strPlayStartText = "{0}";
                }
            }
            // Only the Countdown phase leaves the countdown label as it is; every other phase
            // hides it.
            if(m_uiLadderStartCountDown != null && m_uiLogic.m_aLadderPvPingData.m_ePlayType != E_LadderPlayType.Countdown)
            {
                m_uiLadderStartCountDown.gameObject.SetObjectVisable(false);
            }
            // The switch is touched only while it is active, so once a non-Countdown phase hides
            // it, a later Countdown does not show it again.
            if (m_uiOpenStartLadderSwitch != null && m_uiOpenStartLadderSwitch.activeSelf)
            {
                m_uiOpenStartLadderSwitch.SetObjectVisable(m_uiLogic.m_aLadderPvPingData.m_ePlayType == E_LadderPlayType.Countdown);
            }
            switch (m_uiLogic.m_aLadderPvPingData.m_ePlayType)
            {
                case E_LadderPlayType.Ready:
                    break;
                case E_LadderPlayType.Countdown:
                    if (m_uiTimeLable != null)
                    {
                        m_uiTimeLable.gameObject.SetActive(true);
                    }
                    // Countdown stops both timers, so the time label stops ticking at its current
                    // text.
                    TimeCallBack.StopAllSelf(TimeCountdown);
                    TimeCallBack.StopAllSelf(TimePlayStart);
                    break;
                case E_LadderPlayType.eLPT_Fighting:
                    // The cast applies before the multiply: 12.7 seconds becomes 12 and then 12000
                    // ms.
                    m_nTime = (int)m_uiLogic.m_aLadderPvPingData.m_fCountdownTime * 1000;
                    TimeCallBack.StopAllSelf(TimeCountdown);
                    TimeCallBack.StopAllSelf(TimePlayStart);
                    // Repeats TimePlayStartFunc every second until it is stopped here, in
                    // Countdown or in Release.
                    TimeCallBack.BeginForNormalCallBack(TimePlayStart, 1f, TimePlayStartFunc, TimeCallBack.E_Style.E_Style_Repeat);
                    break;
                case E_LadderPlayType.eLPT_LadderAward:
                    break;
                case E_LadderPlayType.eLPT_LadderOver:
                    // The over phase hands closing of the interface to LogicLadder.
                    m_uiLogic.iMoudlePlay.LogicLadder.LadderOverCloseUI();
                    break;
                default:
                    break;
            }
        }

        string m_strPlayStartText = null;
        private void TimePlayStartFunc(object iTarget)
        {
            // Each tick removes one second; a negative result clamps to 0 and stops the timer, so
            // the label ends at zero.
            m_nTime -= 1000;
            if (m_nTime < 0)
            {
                m_nTime = 0;
                TimeCallBack.StopAllSelf(TimePlayStart);
            }
            if (m_uiTimeLable != null && !string.IsNullOrEmpty(m_strPlayStartText))
            {
                // At 60000 ms or less the time gets the red colour tag. Example: 61000 ticks to
                // 60000, which is not above 60000, so the tag is added.
                m_uiTimeLable.text = string.Format(m_strPlayStartText, ((m_nTime > 60000 ? string.Empty : "[ff0000]") + CTools.Get00_00TimeFormat(m_nTime)));
            }
        }

        private void TimeCountDown(object iTarget)
        {
            if (m_uiTimeLable != null)
            {
                m_uiTimeLable.text = CTools.Get00_00TimeFormat(m_nTime);
            }
        }
        int m_nTime = 0;
        //计时器的标识对象
        object TimeCountdown = new object();
        /// <summary>
        /// These objects serve only as identity keys for TimeCallBack, so StopAllSelf cancels just
        /// the timers registered under them.
        /// </summary>
        object TimePlayStart = new object();
        int nNorthForceScore;
        int nSouthForceScore;
        public override void Release()
        {
            m_strPlayStartText = null;
            // Both timers are stopped first so no tick runs against the released designer.
            TimeCallBack.StopAllSelf(TimeCountdown);
            TimeCallBack.StopAllSelf(TimePlayStart);
            if (m_uiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_LadderIntegralPanle, m_uiLogic);
            }
            // Unsubscribing matches the Init subscription; otherwise the event would keep calling
            // into the released designer and holding a reference to it.
            m_uiLogic.iMoudlePlay.LogicLadder.EventUpdateData -= LadderRefreshList;
            //释放特效
            if (m_uiLadderScoreLeftEffect != null)
            {
                // The same effect ids and flags as in EventUpdateData608 are used, so each side
                // removes what it loaded.
                RemoveUiEffect(91101038, m_uiLadderScoreLeftEffect.transform, ref LadderScoreLeftEffectKey);
            }
            if (m_uiLadderScoreRightEffect != null)
            {
                RemoveUiEffect(91101039, m_uiLadderScoreRightEffect.transform, ref LadderScoreRightEffectKey);
            }
            base.Release();
        }
    }
}
