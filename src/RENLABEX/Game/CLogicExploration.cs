/*
 * Runs the client side of a timed instance challenge: it sends the start request, reacts to four
 * server messages, and steers auto-fight toward the level's boss organ. A progress message loads
 * the level config and sets the stage to Rank. It hooks the map-change and aim-change events,
 * turns auto-fight on, and opens the instance and in-combat windows. A boss-born message moves the
 * stage to Boss. The end message closes the combat windows, sets End and shows the result window,
 * whose close runs ExitExploration. While the stage is Rank or Boss and auto-fight is on, Update
 * counts down fTime and calls FindNextSamsaraPoint, which paths toward the boss organ and hands
 * control back to auto-fight when the path ends.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game

{
    /// <summary> 轮回试炼 </summary>
    public class CLogicExploration : CLogicBase
    {
        /// <summary>
        /// Level config for the current run, looked up by id when the start request is sent and
        /// again by mirrorId on every progress message; FindNextSamsaraPoint returns false while it
        /// is null.
        /// </summary>
        TreasureHuntWorldData curLevel;

        /// <summary> 副本主界面引擎 (玩家引擎的主管) </summary>
        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Created on first read of ExplorationInCombatUiLogic and kept for the life of this
        /// object.
        /// </summary>
        UiExplorationInCombatLogic m_uiExplorationInCombatLogic;

        /// <summary> 轮回试炼副本结算模块 </summary>
        UiExplorationResultFinishLogic m_uiExplorationResultFinishLogic;

        /// <summary>
        /// 模块引擎
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// 轮回试炼副本结算模块
        /// </summary>
        public UiExplorationResultFinishLogic ExplorationResultUiLogic
        {
            // Built lazily so the result window logic exists only once a run has ended or the map
            // changes during a run.
            get
            {
                if (m_uiExplorationResultFinishLogic == null)
                {
                    m_uiExplorationResultFinishLogic = new UiExplorationResultFinishLogic(MoudlePlay);
                }

                return m_uiExplorationResultFinishLogic;
            }
        }
        /// <summary>
        /// 轮回试炼副本内结算模块
        /// </summary>
        public UiExplorationInCombatLogic ExplorationInCombatUiLogic
        {
            get
            {
                if (m_uiExplorationInCombatLogic == null)
                {
                    m_uiExplorationInCombatLogic = new UiExplorationInCombatLogic(MoudlePlay);
                }

                return m_uiExplorationInCombatLogic;
            }
        }

        /// <summary>
        /// Seconds, used both as the one-shot delay after the aim is lost and as the Update
        /// countdown between searches for the boss point.
        /// </summary>
        private float fChangeTagTime = 2;//切换目标的时间间隔
        /// <summary>
        /// Owner keys for TimeCallBack, so StopAllSelf cancels only the timers started under that
        /// key; aTimer carries the retarget delay, and exitTimer is stopped alongside it in
        /// Release.
        /// </summary>
        object aTimer = new object();
        object exitTimer = new object();

        /// <summary>
        /// None before a run and after exit, Rank after a progress message, Boss after the
        /// boss-born message, End after settlement; Update and UpdateChangeAim act only in Rank or
        /// Boss.
        /// </summary>
        ESamsaraInChallengeState m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;

        /// <summary>
        /// Remaining time from the latest progress message, passed to both the in-combat window and
        /// the instance main window.
        /// </summary>
        int nResidueTime = 0;//剩余时间
        /// <summary>
        /// While true, Update does not search for the boss point: it is set while the player holds
        /// an aim and for fChangeTagTime after losing it, and cleared by ChangeTargetPoint,
        /// ExitExploration and Release.
        /// </summary>
        bool bFindChangeTargetPoint = false;

        public CLogicExploration(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            // Each handler here must be removed with the same delegate in Release, or it would
            // keep firing after this logic is released.
            ATPackage.Instance.RegistResponseCallback<message.SStartExplorationInstanceMsg10041>((int)ProtocolId.Server.SStartExplorationInstanceMsg10041, HandleSStartExplorationInstanceMsg10041);
            ATPackage.Instance.RegistResponseCallback<message.SUpdateInstanceProgressMsg10042>((int)ProtocolId.Server.SUpdateInstanceProgressMsg10042, HandleSUpdateInstanceProgressMsg10042);
            ATPackage.Instance.RegistResponseCallback<message.SInstanceBossBornMsg10043>((int)ProtocolId.Server.SInstanceBossBornMsg10043, HandleSInstanceBossBornMsg10043);
            ATPackage.Instance.RegistResponseCallback<message.SBossInstanceEndMsg10044>((int)ProtocolId.Server.SBossInstanceEndMsg10044, HandleSBossInstanceEndMsg10044);

            base.Create();
        }

        public override void Release()
        {
            // Timers are stopped first so a pending ChangeTargetPoint cannot fire after release,
            // and the stage returns to None so Update stops acting.
            TimeCallBack.StopAllSelf(aTimer);
            TimeCallBack.StopAllSelf(exitTimer);
            bFindChangeTargetPoint = false;
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;
            ATPackage.Instance.UnregistResponseCallBack<message.SStartExplorationInstanceMsg10041>((int)ProtocolId.Server.SStartExplorationInstanceMsg10041, HandleSStartExplorationInstanceMsg10041);
            ATPackage.Instance.UnregistResponseCallBack<message.SUpdateInstanceProgressMsg10042>((int)ProtocolId.Server.SUpdateInstanceProgressMsg10042, HandleSUpdateInstanceProgressMsg10042);
            ATPackage.Instance.UnregistResponseCallBack<message.SInstanceBossBornMsg10043>((int)ProtocolId.Server.SInstanceBossBornMsg10043, HandleSInstanceBossBornMsg10043);
            ATPackage.Instance.UnregistResponseCallBack<message.SBossInstanceEndMsg10044>((int)ProtocolId.Server.SBossInstanceEndMsg10044, HandleSBossInstanceEndMsg10044);
            base.Release();
        }

        /// <summary>
        /// Aim-change handler, hooked by the progress handler. With a new aim, it cancels the timer
        /// and marks a retarget pending so Update will not pull the player off the target. With a
        /// null aim, it restarts a one-shot timer; for example, an aim lost at 10 s allows a search
        /// again from 12 s.
        /// </summary>
        void UpdateChangeAim(CSprite aAim)
        {
            if (m_eSamsaraInChallengeState != ESamsaraInChallengeState.Rank && m_eSamsaraInChallengeState != ESamsaraInChallengeState.Boss)
                return;
            if (MoudlePlay.LogicAutoFight != null && MoudlePlay.LogicAutoFight.FightAutoing)
            {
                if (aAim != null)
                {
                    TimeCallBack.StopAllSelf(aTimer);
                    bFindChangeTargetPoint = true;
                }
                else
                {
                    TimeCallBack.StopAllSelf(aTimer);
                    TimeCallBack.BeginForNormalCallBack(aTimer, fChangeTagTime, ChangeTargetPoint, TimeCallBack.E_Style.E_Style_Once);
                    bFindChangeTargetPoint = true;
                }
            }
        }
        /// <summary>
        /// Timer callback: clearing the flag lets the next Update whose countdown has run out call
        /// FindNextSamsaraPoint.
        /// </summary>
        void ChangeTargetPoint(object iTarget)
        {
            bFindChangeTargetPoint = false;
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (m_eSamsaraInChallengeState == ESamsaraInChallengeState.None
                || m_eSamsaraInChallengeState == ESamsaraInChallengeState.End)
                return;
            if (MoudlePlay == null || MoudlePlay.LogicAutoFight == null || !MoudlePlay.LogicAutoFight.FightAutoing)
                return;

            // Throttle: with fTime at 2 and 0.5 s frames, the check runs on the fourth frame.
            // fTime is reset only after a search, so while a retarget is pending it stays at or
            // below zero and the search runs on the first frame the flag clears.
            fTime -= fDeltaTime;
            if (fTime > 0)
            {
                return;
            }
            // An uncontrollable state or a missing player skips this frame without resetting
            // fTime, so the check is retried every frame until it passes.
            if (MoudlePlay.World == null
                || MoudlePlay.World.Self == null || MoudlePlay.World.Self.MechStatus == null
                || MoudlePlay.World.Self.MechStatus.IsInUnControllableState())
                return;

            if (!bFindChangeTargetPoint)
            {
                FindNextSamsaraPoint();
                fTime = fChangeTagTime;
            }
        }

        /// <summary>
        /// Countdown in seconds to the next search; starts at 0, and each progress message sets it
        /// to fChangeTagTime.
        /// </summary>
        float fTime = 0;
        /// <summary>
        /// 寻找下一个boss点
        /// </summary>
        public bool FindNextSamsaraPoint()
        {
            // Returns true when the boss organ sprite is found, either because the player is
            // already close enough or because a path was started; returns false with no level
            // config, no world objects or no organ sprite.
            if (curLevel == null)
            {
                return false;
            }
            if (MoudlePlay != null && MoudlePlay.World != null && MoudlePlay.World.Self != null && MoudlePlay.World.SelfController != null)
            {
                CSprite point = null;

                if (point == null)
                {
                    point = MoudlePlay.World.GetOrganSpriteByModelId(curLevel.BossOrgan, false);
                }
                if (point != null)
                {
                    // For example, an auto_fight_distance of 10 means within 5 units counts as
                    // arrived: the method returns true and changes nothing.
                    if (Vector3.Distance(MoudlePlay.World.Self.Position, point.Position) < GameConfigData.Get().auto_fight_distance * 0.5f)
                    {
                        return true;
                    }

                    // Auto-fight is switched off so it does not compete with the path controller.
                    // The handler is removed before it is added again, so a second call before the
                    // first path ends leaves only one subscription.
                    MoudlePlay.LogicAutoFight.FightAutoing = false;
                    MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                    MoudlePlay.World.Self.Stop();

                    // User-level path request to the organ's position; OnFindPathEnd restores
                    // auto-fight when it finishes.
                    CCPFindPath aParaBase = new CCPFindPath(0, E_FindPathLevel.User, point.Position);
                    MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                    MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aParaBase);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs whether or not the player arrived. Either way it unhooks itself, and it hands control
        /// back to auto-fight while a rank or boss stage is still running.
        /// </summary>
        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (MoudlePlay.World.SelfController == null)
            {
                return;
            }
            MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            if (m_eSamsaraInChallengeState == ESamsaraInChallengeState.Rank || m_eSamsaraInChallengeState == ESamsaraInChallengeState.Boss)
                MoudlePlay.LogicAutoFight.FightAutoing = true;
        }

        /// <summary>
        /// 退出轮回试炼战斗
        /// </summary>
        public void ExitExplorationCombat()
        {
            // Removing before adding keeps a single subscription; on the next map change
            // OnSelfEnterScene unhooks itself and opens the select-wheel window.
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.EventChangingMap += OnSelfEnterScene;            
        }

        private void OnSelfEnterScene()
        {
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.OpenUiForType(E_UIForType.UI_SlectWheel, 1, 0, "");
        }

        /// <summary>
        /// 进入轮回试炼副本
        /// </summary>
        public void SendCStartExplorationInstanceMsg10040(int explorationId)
        {
            // With a team, the level lookup and send are wrapped in a callback handed to
            // TeamLogic.EnterSingleCopy, so they happen only when that callback runs. Without a
            // team, both happen at once with the same steps.
            if (m_iMoudlePlay.TeamLogic.HaveTeam)
            {
                System.Action enterCallBack = () =>
                {
                    AData<TreasureHuntWorldData>.Dict.TryGetValue(explorationId, out curLevel);

                    var msg = new message.CStartExplorationInstanceMsg10040();
                    msg.explorationId = explorationId;
                    ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
                };
                m_iMoudlePlay.TeamLogic.EnterSingleCopy(enterCallBack, 90175730);
            }
            else
            {
                AData<TreasureHuntWorldData>.Dict.TryGetValue(explorationId, out curLevel);

                var msg = new message.CStartExplorationInstanceMsg10040();
                msg.explorationId = explorationId;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
            }
        }

        #region 服务器回调
        /// <summary>
        /// 进入轮回试炼副本
        /// </summary>
        private void HandleSStartExplorationInstanceMsg10041(message.SStartExplorationInstanceMsg10041 msg)
        {
            // On success, it closes the select-wheel window if it is open; a failed result leaves
            // everything as it is.
            if (msg.result)
            {
                if (MoudlePlay.LogicOperateExtend.UiSelectWheelLogic.IsShowing)
                {
                    MoudlePlay.LogicOperateExtend.UiSelectWheelLogic.Close();
                }
            }
        }

        /// <summary>
        /// 轮回boss出现
        /// </summary>
        private void HandleSInstanceBossBornMsg10043(message.SInstanceBossBornMsg10043 msg)
        {
            // Only the stage changes here; Update and UpdateChangeAim treat Boss the same as Rank.
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Boss;
        }

        /// <summary>
        /// 进入轮回试炼更新进度
        /// </summary>
        private void HandleSUpdateInstanceProgressMsg10042(message.SUpdateInstanceProgressMsg10042 msg)
        {
            // Runs on every progress update, so each event hook uses remove-then-add to avoid
            // stacking handlers. Resetting fTime delays the next boss-point search by
            // fChangeTagTime.
            AData<TreasureHuntWorldData>.Dict.TryGetValue(msg.mirrorId, out curLevel);
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Rank;
            nResidueTime = msg.lastTime;

            MoudlePlay.EventChangingMap -= ChangingMap;
            MoudlePlay.EventChangingMap += ChangingMap;

            MoudlePlay.InteractionAimLogic.EventChangeAim -= UpdateChangeAim;
            MoudlePlay.InteractionAimLogic.EventChangeAim += UpdateChangeAim;
            MoudlePlay.LogicAutoFight.FightAutoing = true;

            fTime = fChangeTagTime;

            // The instance main window opens only once per run; later messages only update its
            // remaining time.
            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing == false)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.ETransmigration);
                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }

            if (msg != null)
            {
                // The first message opens the in-combat window with the level name, the total time
                // and the remaining time; later ones only push the new remaining time.
                if (!ExplorationInCombatUiLogic.IsShowing)
                {
                    ExplorationInCombatUiLogic.Open(curLevel.Name, curLevel.time, nResidueTime);
                }
                else
                {
                    ExplorationInCombatUiLogic.UpdateResidueTime(nResidueTime);
                }
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(nResidueTime);
            }
        }

        /// <summary>
        /// 轮回试炼副本结算
        /// </summary>
        private void HandleSBossInstanceEndMsg10044(message.SBossInstanceEndMsg10044 msg)
        {
            // Closing the windows also turns auto-fight off, and setting End stops Update
            // searching. The assigned EventClose replaces any earlier handler, so closing the
            // result window runs ExitExploration.
            CloseExplorationUI();
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.End;
            ExplorationResultUiLogic.ShowOpen(new ExplorationResultModel(msg));
            ExplorationResultUiLogic.EventClose = ExitExploration;
        }
        #endregion

        /// <summary>
        /// Hooked by the progress handler and unhooked by ExitExploration, so it runs once per run
        /// unless another progress message re-hooks it. It stops the player, exits the run and
        /// closes every window it opened.
        /// </summary>
        private void ChangingMap()
        {
            //如果界面还在，强制关闭
            if (ExplorationResultUiLogic.IsShowing)
            {
                ExplorationResultUiLogic.Close();
            }

            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
            {
                MoudlePlay.World.Self.Stop();
            }
            ExitExploration();
            CloseExplorationUI();
        }

        /// <summary>
        /// 关闭轮回试炼副本界面
        /// </summary>
        private void CloseExplorationUI()
        {
            // Auto-fight is turned off even when neither window is showing.
            if (MoudlePlay.LogicAutoFight != null)
            {
                MoudlePlay.LogicAutoFight.FightAutoing = false;
            }
            if (ExplorationInCombatUiLogic.IsShowing)
            {
                ExplorationInCombatUiLogic.Close();
            }
            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing == true)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.ETransmigration);
            }
        }

        /// <summary>
        /// 退出轮回试炼
        /// </summary>
        void ExitExploration()
        {
            // The aim-change hook stays attached, but with the stage at None UpdateChangeAim
            // returns at once.
            MoudlePlay.EventChangingMap -= ChangingMap;
            bFindChangeTargetPoint = false;            
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;
        }
    }
}
