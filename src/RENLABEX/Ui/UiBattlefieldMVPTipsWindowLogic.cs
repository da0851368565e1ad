/*
 * Drives a popup that shows an advancement phase, an MVP phase, or the advancement phase followed
 * by the MVP phase. Open(bool, bool, Action, int, float) stores the flags, callback, MVP count and
 * delay, then calls Open(), which picks the starting state and starts one-shot timers that
 * auto-confirm each phase. ClickConfirm is reached from the view or from either timer. It moves
 * Advancement to ShowMVP or None and ShowMVP to None, ignores calls that come too soon after the
 * last phase start, and closes the window on None. Close stops both timers and runs the stored
 * callback once.
 */
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    public class UiBattlefieldMVPTipsWindowLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_BattlefieldMVPTipsWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private BattlefielState m_EBattlefielState;
        public BattlefielState CurrentShowState
        {
            get { return m_EBattlefielState; }
            // Setting through the property raises EventChangeShowState; Open writes the field
            // directly, so the starting state is not announced.
            private set
            {
                m_EBattlefielState = value;
                EventChangeShowState(m_EBattlefielState);
            }
        }
        public DelegateChangeShowState EventChangeShowState;
        public delegate void DelegateChangeShowState(BattlefielState state);

        /// <summary>
        /// 间隔时间
        /// </summary>
        private int m_nIntervalTime = 2000;
        /// <summary>
        /// Tick value of the last phase start, compared against m_nIntervalTime in ClickConfirm.
        /// </summary>
        private int m_nTimer;
        /// <summary>
        /// Delay for the auto-confirm timers; Open doubles it for the MVP timer when both phases
        /// are shown.
        /// </summary>
        private float m_fDelyTime = 30f;

        private int m_nMvpCount;
        public bool m_bShowMvp;
        public bool m_bCanAdvancement;

        /// <summary>
        /// Run by Close and then cleared, so it fires once per opening.
        /// </summary>
        private Action m_aCallback;

        public UiBattlefieldMVPTipsWindowLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Closing an open window first runs its callback and stops its timers.
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            m_nTimer = (int)CTools.TickCount();
            if (m_bCanAdvancement)
            {
                m_EBattlefielState = BattlefielState.Advancement;
                // Stopping the timers under the same key first keeps only one advancement timer
                // alive.
                TimeCallBack.StopAllSelf(m_objAdvancement);
                TimeCallBack.BeginForNormalCallBack(m_objAdvancement, m_fDelyTime, DelayCloseLogic, TimeCallBack.E_Style.E_Style_Once);
            }
            if (m_bShowMvp)
            {
                // 设置进军与MVP界面的显示先后 MVP 界面关闭时间
                if (m_bCanAdvancement)
                {
                    // Both timers start at the same moment, so doubling the delay ends the MVP
                    // phase about one delay after advancement: with 30 the advancement timer fires
                    // at 30 and the MVP timer at 60. The doubled value stays in the field until
                    // the next Open(bool, ...) sets it again.
                    m_fDelyTime = m_fDelyTime + m_fDelyTime;
                }
                else
                {
                    // Without advancement the window starts directly in the MVP phase.
                    m_EBattlefielState = BattlefielState.ShowMVP;
                }
                TimeCallBack.StopAllSelf(m_tmpTimer);
                TimeCallBack.BeginForNormalCallBack(m_tmpTimer, m_fDelyTime, DalayCloseMvpLogic, TimeCallBack.E_Style.E_Style_Once);

            }

            base.Open();

        }
        public void Open(bool showMpv, bool canAdvancement, Action Callback, int mvpCount, float delyTime = 30f)
        {
            m_fDelyTime = delyTime;
            if (IsShowing)
            {
                // Close runs before the new callback is stored, so the old callback fires for the
                // window being replaced.
                Close();
            }
            m_aCallback = Callback;
            m_nMvpCount = mvpCount;
            m_bShowMvp = showMpv;
            m_bCanAdvancement = canAdvancement;
            Open();
        }

        public int MvpCount
        {
            get { return m_nMvpCount; }
        }

        /// <summary>
        /// Separate owner keys let each one-shot timer be stopped on its own with StopAllSelf.
        /// </summary>
        private object m_tmpTimer = new object();
        private object m_objAdvancement = new object();

        private void DelayCloseLogic(object itarget)
        {
            ClickConfirm();
        }

        private void DalayCloseMvpLogic(object itarget)
        {
            ClickConfirm();
        }

        public void ClickConfirm()
        {
            int currectTimer = (int)CTools.TickCount() - m_nTimer;
            // Ignores confirms within m_nIntervalTime ticks of the last phase start: started at
            // 10000, a call at 11500 gives 1500 and returns unchanged. The timer callbacks pass
            // through the same check.
            if (currectTimer < m_nIntervalTime)
            {
                return;
            }
            if (CurrentShowState == BattlefielState.Advancement)
            {
                TimeCallBack.StopAllSelf(m_objAdvancement);
                // Restarting the tick count gives the MVP phase its own guard interval.
                m_nTimer = (int)CTools.TickCount();
                if (m_bShowMvp)
                {
                    // The MVP timer keeps running, so the MVP phase can also end on its own timer.
                    CurrentShowState = BattlefielState.ShowMVP;
                }
                else
                {
                    CurrentShowState = BattlefielState.None;
                }
            }
            else if (CurrentShowState == BattlefielState.ShowMVP)
            {
                TimeCallBack.StopAllSelf(m_tmpTimer);
                CurrentShowState = BattlefielState.None;
            }
            // Also closes when the state was already None at the time of the call.
            if (CurrentShowState == BattlefielState.None)
            {
                Close();
            }
        }

        public override void Close()
        {
            // Both the MVP timer and the advancement timer are stopped here.
            TimeCallBack.StopAllSelf(m_tmpTimer);
            TimeCallBack.StopAllSelf(m_objAdvancement);
            // Runs the callback before base.Close, and only once, since it is cleared right after.
            if (m_aCallback != null)
            {
                m_aCallback();
            }
            m_aCallback = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            // Shown at the popup window level.
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }

}
