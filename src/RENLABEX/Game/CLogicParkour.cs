/*
 * Runs the parkour instance flow from start request to leaving the map. The start request is sent
 * directly or, in a team, from a callback passed to TeamLogic.EnterSingleCopy. Message 20108
 * closes the parkour main window and hides the main skill UI. Each 20109 progress update then
 * rebuilds the run info, shows the countdown or the in-run UI, and makes sure ChangingMap is
 * subscribed once. Message 20110 closes the in-run UI and opens the results. A later map change
 * undoes the hidden skill UI and unsubscribes itself.
 */
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using System;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Server handlers are active between Create and Release. The three UI logic properties build
    /// their objects on first access.
    /// </summary>
    public class CLogicParkour : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;

        private UiParkourResultFinishLogic m_uiParkourResultFinishLogic;
        private UiParkourInCombatLogic m_uiParkourInCombatLogic;
        private UiParkourReliveLogic m_uiParkourReliveLogic;
        private CParkourInfo m_parkourInfo;

        /// <summary>
        /// Raised at the end of each 20109 reply with a newly built CParkourInfo. Any reference to
        /// an earlier info object is not updated.
        /// </summary>
        public Action<CParkourInfo> EventParkourInfoUpdate;

        /// <summary>
        /// Tracks whether this class has hidden the main skill UI. The 20108 and 20109 handlers
        /// check it so the hide step runs once per run. It is cleared when leaving the map and in Release.
        /// </summary>
        private bool m_BHideSkillUi = false;

        #region 属性

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiParkourResultFinishLogic ParkourResultFinishUiLogic
        {
            get
            {
                if (m_uiParkourResultFinishLogic == null)
                {
                    m_uiParkourResultFinishLogic = new UiParkourResultFinishLogic(MoudlePlay);
                }
                return m_uiParkourResultFinishLogic;
            }
        }

        public UiParkourInCombatLogic ParkourInCombatUiLogic
        {
            get
            {
                if (m_uiParkourInCombatLogic == null)
                {
                    m_uiParkourInCombatLogic = new UiParkourInCombatLogic(MoudlePlay);
                }
                return m_uiParkourInCombatLogic;
            }
        }

        public UiParkourReliveLogic ParkourReliveUiLogic
        {
            get
            {
                if (m_uiParkourReliveLogic == null)
                {
                    m_uiParkourReliveLogic = new UiParkourReliveLogic(MoudlePlay);
                }
                return m_uiParkourReliveLogic;
            }
        }

        public CParkourInfo ParkourInfo { get { return m_parkourInfo; } }

        /// <summary>
        /// True only when a world exists and its template's world_type equals 100.
        /// </summary>
        public bool BIsInParkourMap { get { return MoudlePlay.World != null && MoudlePlay.World.DatWorldTemplate.world_type == 100; } }

        #endregion

        #region override

        public CLogicParkour(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Registers the start-result, progress and end handlers by message id. Release removes
        /// them again.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SStartParkourInstanceMsg20108>(20108, HandleSStartParkourInstanceMsg20108);
            ATPackage.Instance.RegistResponseCallback<SUpdateParkourInstanceProgressMsg20109>(20109, HandleSUpdateParkourInstanceProgressMsg20109);
            ATPackage.Instance.RegistResponseCallback<SParkourEndMsg20110>(20110, HandleSParkourEndMsg20110);

            base.Create();
        }

        /// <summary>
        /// Resets the hide flag before removing the handlers. Release does not touch the map-change
        /// subscription; only ExitParkour removes it.
        /// </summary>
        public override void Release()
        {
            m_BHideSkillUi = false;

            ATPackage.Instance.UnregistResponseCallBack<SStartParkourInstanceMsg20108>(20108, HandleSStartParkourInstanceMsg20108);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateParkourInstanceProgressMsg20109>(20109, HandleSUpdateParkourInstanceProgressMsg20109);
            ATPackage.Instance.UnregistResponseCallBack<SParkourEndMsg20110>(20110, HandleSParkourEndMsg20110);

            base.Release();
        }

        #endregion

        #region 发送消息

        /// <summary>
        /// 发送开始跑酷副本
        /// </summary>
        public void SendCStartParkourInstanceMsg20107(int parkourId)
        {
            // In a team, the request is built and sent only if EnterSingleCopy calls uiCall.
            // Without a team, it is sent at once.
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                Action uiCall = delegate()
                {
                    CStartParkourInstanceMsg20107 msg = new CStartParkourInstanceMsg20107();
                    msg.parkourActivityId = parkourId;
                    ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                };
                m_iMoudlePlay.TeamLogic.EnterSingleCopy(uiCall, 90175730);
            }
            else
            {
                CStartParkourInstanceMsg20107 msg = new CStartParkourInstanceMsg20107();
                msg.parkourActivityId = parkourId;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
        }

        #endregion

        #region 接收消息

        /// <summary>
        /// Nothing happens when msg.result is false, so the skill UI stays visible and auto mode is
        /// unchanged.
        /// </summary>
        private void HandleSStartParkourInstanceMsg20108(SStartParkourInstanceMsg20108 msg)
        {
            if (msg.result)
            {
                // 关闭跑酷主界面
                if (MoudlePlay.LogicOperateActivity.ParkourMainUiLogic.IsShowing)
                {
                    MoudlePlay.LogicOperateActivity.ParkourMainUiLogic.Close();
                }

                // Sets the flag before hiding, so the first progress update does not hide the
                // skill UI a second time.
                m_BHideSkillUi = true;
                SetMainSkillVisible(false);
                MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.None);
            }
        }

        /// <summary>
        /// Also handles a progress message that arrives without a prior 20108 in this session, by
        /// hiding the skill UI once there.
        /// </summary>
        private void HandleSUpdateParkourInstanceProgressMsg20109(SUpdateParkourInstanceProgressMsg20109 msg)
        {
            if (!m_BHideSkillUi)
            {
                m_BHideSkillUi = true;
                SetMainSkillVisible(false);
                MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.None);
            }

            // A new info object is built for each update instead of changing the previous one.
            m_parkourInfo = new CParkourInfo();
            m_parkourInfo.SetUp(msg);

            // 未开始的消息则倒计时
            if (!m_parkourInfo.BStartParkour)
            {
                // The countdown shows only before the run has started. The in-run UI further down
                // opens only after it has started.
                MoudlePlay.UICountDownLogic.Open(m_parkourInfo.CountDownTime, E_CountDownType.StartBattle, 10, 0.7f, false);
            }

            // Removing before adding keeps exactly one subscription, however many progress updates
            // arrive.
            MoudlePlay.EventChangingMap -= ChangingMap;
            MoudlePlay.EventChangingMap += ChangingMap;

            // 打开副本界面
            if (!MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                // Auto-fight is turned off only when the instance window is opened here, not on
                // every update.
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.Parkout);

                MoudlePlay.LogicAutoFight.FightAutoing = false;
            }

            if (msg != null && !ParkourInCombatUiLogic.IsShowing && m_parkourInfo.BStartParkour)
            {
                ParkourInCombatUiLogic.Open(m_parkourInfo);
            }

            if (EventParkourInfoUpdate != null)
            {
                EventParkourInfoUpdate(m_parkourInfo);
            }
        }

        /// <summary>
        /// On race end the in-run UI closes first, then the results window opens. The map-change
        /// handler stays subscribed so leaving the map restores the main skill UI.
        /// </summary>
        private void HandleSParkourEndMsg20110(SParkourEndMsg20110 msg)
        {
            CloseParkourUI();

            ParkourResultFinishUiLogic.ShowOpen(new ParkourResultModel(msg));
            // Clears any close callback on the results window right after it opens.
            ParkourResultFinishUiLogic.EventClose = null;
        }

        #endregion

        /// <summary>
        /// Hides or restores the main skill, special item, tips button and function table
        /// interaction. Each call is made only when its delegate is set, and for skill and special
        /// item only while that window is showing.
        /// </summary>
        private void SetMainSkillVisible(bool bShow)
        {
            if (!bShow)
            {
                if (m_iMoudlePlay.UIMainSkill.IsShowing && m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
                    m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enFunctiontableWindowLogic, false);

                if (m_iMoudlePlay.UISpecialItem.IsShowing && m_iMoudlePlay.UISpecialItem.EventHide != null)
                    m_iMoudlePlay.UISpecialItem.EventHide(false);

                if (m_iMoudlePlay.UIMainWnd.EventHideTipsbutton != null)
                {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbutton(false, false);
                    // Set to true when hiding and to false when restoring, the inverse of bShow.
                    m_iMoudlePlay.UIMainWnd.uiMenuFunctionShowState = true;
                }
                if (MoudlePlay.FunctiontableWindow.EventWndInteractive != null)
                    MoudlePlay.FunctiontableWindow.EventWndInteractive(false);
            }
            else
            {
                if (m_iMoudlePlay.UIMainSkill.IsShowing && m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
                    m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enFunctiontableWindowLogic, true);

                if (m_iMoudlePlay.UISpecialItem.IsShowing && m_iMoudlePlay.UISpecialItem.EventHide != null)
                    m_iMoudlePlay.UISpecialItem.EventHide(true);

                if (m_iMoudlePlay.UIMainWnd.EventHideTipsbutton != null)
                {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbutton(true, false);
                    m_iMoudlePlay.UIMainWnd.uiMenuFunctionShowState = false;
                }
                if (MoudlePlay.FunctiontableWindow.EventWndInteractive != null)
                    MoudlePlay.FunctiontableWindow.EventWndInteractive(true);
                // Only the restore branch closes the function table window.
                MoudlePlay.FunctiontableWindow.Close();
            }
        }

        /// <summary>
        /// 切换地图时离开副本
        /// </summary>
        private void ChangingMap()
        {
            // Cleans up in order: close results, stop the local player, unsubscribe, close the
            // in-run UI, then restore the skill UI and clear the flag.
            if (ParkourResultFinishUiLogic.IsShowing)
            {
                ParkourResultFinishUiLogic.Close();
            }

            // Stop runs only when both the world and its local player object exist.
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
            {
                MoudlePlay.World.Self.Stop();
            }

            // Unsubscribes first, so this handler runs once per subscription made by the progress
            // handler.
            ExitParkour();

            CloseParkourUI();

            // 离开副本后恢复主UI技能释放
            SetMainSkillVisible(true);
            m_BHideSkillUi = false;
        }

        /// <summary>
        /// Also used by the end handler. It turns off auto-fight and closes the in-run and instance
        /// windows if they are showing.
        /// </summary>
        private void CloseParkourUI()
        {
            if(MoudlePlay.LogicAutoFight!=null)
            {
                MoudlePlay.LogicAutoFight.FightAutoing = false;
            }

            if (ParkourInCombatUiLogic.IsShowing)
            {
                ParkourInCombatUiLogic.Close();
            }
            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.Parkout);
            }
        }

        /// <summary>
        /// 退出副本，删除事件监听
        /// </summary>
        private void ExitParkour()
        {
            // Removing the handler when it is not subscribed leaves the delegate unchanged, so
            // calling this more than once has no further effect.
            MoudlePlay.EventChangingMap -= ChangingMap;
        }

    }
}
