/*
 * Drives the ladder arena main battle window. Open loads the main window prefab and the team-score
 * panel prefab, then starts a pre-battle countdown, but only when the stored LadderPvPingData uses
 * countdown play. The countdown turns a server deadline into whole seconds left and keeps a local
 * tick deadline. A repeating one-second callback then passes the seconds remaining to
 * EventUpdateLadderStartCountDown until the value drops below zero. SetData has to be called
 * before Open for the countdown to start, and Close resets the deadline so the next Open can start
 * it again.
 */
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLadderArenaMainLogic : BomberUiLogicBase
    {
        private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaMainWindow/ui_Rank_ArenaMainWindow.prefab";
        public const string strPanle = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_ArenaMainWindow/ArenaMainWindow_teamscoreModel.prefab";

        public LadderPvPingData m_aLadderPvPingData;
        /// <summary>
        /// 竞技战斗倒计时的事件
        /// </summary>

        public Action<int> EventUpdateLadderStartCountDown;


        /// <summary>
        /// -1 means no countdown is running. StartCountDown only acts while the field holds -1, so
        /// opening again or calling it twice does not restart the countdown.
        /// </summary>
        private int nLadderStartCountDown = -1;


        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay iMoudlePlay { get { return m_iMoudlePlay; } }
        public UiLadderArenaMainLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;

        }
        public override E_UIWindow_Level UIWindowLevel()
        { return E_UIWindow_Level.E_UIWindow_Level_MainUI; }

        public void SetData(LadderPvPingData data)
        {
            m_aLadderPvPingData = data;
        }

        public override void Open()
        {
            if (!IsShowing)
            {
                AddNeedResources(strMainUi,  BomberUiLogicBase.TUiResourceType.EUi, false);
                AddNeedResources(strPanle,  BomberUiLogicBase.TUiResourceType.EPanel, false);
                StartCountDown();
                base.Open();
            }
        }

        public void StartCountDown()
        {
            if (m_aLadderPvPingData != null && m_aLadderPvPingData.m_ePlayType == E_LadderPlayType.Countdown &&  nLadderStartCountDown == -1)
            {
                // The server deadline in milliseconds is overwritten with whole seconds remaining,
                // minus one. For example, a deadline 10 500 ms ahead gives 10 after the cast and 9
                // after the subtraction.
                m_aLadderPvPingData.m_fCountdownTime = (int)((m_aLadderPvPingData.m_fCountdownTime - CGameMaster.Instance.CurServerTimeMS) / 1000) - 1;
                // This local tick deadline lets later updates measure the time left from
                // CTools.TickCount alone, without asking for server time again.
                nLadderStartCountDown = (int)m_aLadderPvPingData.m_fCountdownTime * 1000 + CTools.TickCount();
                TimeCallBack.BeginForNormalCallBack(this, 1f, UpdateLadderStartCountDown, TimeCallBack.E_Style.E_Style_Repeat);
                iMoudlePlay.UICountDownLogic.Open(m_aLadderPvPingData.m_fCountdownTime, E_CountDownType.StartBattle);
            }
        }

        private void UpdateLadderStartCountDown(object iTarget)
        {
            // The division truncates toward zero, so 2 500 ms left gives 2, and anything from 999
            // ms left to 999 ms overdue gives 0.
            int nTick = (nLadderStartCountDown - CTools.TickCount()) / 1000;
            // The timer stops only once the deadline is at least a second past, and that negative
            // value is still passed to listeners below.
            if (nTick < 0)
            {
                TimeCallBack.StopAllSelf(this);
            }
            if(EventUpdateLadderStartCountDown != null)
            {
                EventUpdateLadderStartCountDown(nTick);
            }
        }

        public override void Close()
        {
            nLadderStartCountDown = -1;
            base.Close();
        }
    }
}
