/*
 * Drives a window with two areas: dragon team management and sworn brotherhood formation. Open()
 * queues the window's prefab resources, subscribes to DragonLogic events and to network replies
 * 798, 860 and 858, and clears two red-point types; Close() undoes those subscriptions and drops
 * the cached member manager, task and sworn model. Views attach to the public Action events and
 * are told when to switch panels or refresh lists, buttons and tasks. Panels that need server data
 * send a request and are opened later from UpdateDragonGroupSortInfo, which stores the returned
 * data. Most player actions send a server message through ATPackage, some only after a
 * confirmation box.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;
using message;
using RENLABEX.Net;
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Data;
using System;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    //寻龙团详细界面
    public class UiMyDragonTeamDetailsLogic : BomberUiLogicBase
    {
        //寻龙团建团
        private const string strSetDragonTeamInfoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_DragonGroup_MainWindow.prefab";
        //寻龙团列表
        public const string strDragonTeamListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMain_GroupListModel.prefab";
        //寻龙团个性
        public const string strDragonTeamPeculiarityPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_GroupPower.prefab";
        //寻龙团列表
        public const string strDragonTeamPeculiarityListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_GroupPower_ListModel.prefab";
        //寻龙团任务奖励 任务积分暂时共用一个
        public const string strDragonTeamTaskAwareIcon = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        //寻龙团任务
        public const string strDragonTeamTaskModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_TaskInformationModel.prefab";
        //寻龙团积分
        public const string strDragonTeamBattleGdPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/DragonGroupMainWindow_TaskJiFenModel.prefab";

        //结拜建团
        public const string strSwornInitPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_mainWindow.prefab";
        //结拜创建
        public const string strSwornCreatePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_SwornWindow.prefab";
        //结拜
        public const string strSwornMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_RoomWindow.prefab";
        //结拜玩家列表
        public const string strSwornPlayerModelPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherSworn_PlayerListModel.prefab";
        //结拜属性列表
        public const string strSwornPropertyModelPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/SwornBrotherRoom_PropertyModel.prefab";

        //游戏组件
        private CMoudlePlay m_iMoudlePlay;
        //打开的状态
        public EMyDragonTeamDetails eMyDragonTeamDetailsState = EMyDragonTeamDetails.None;
        //寻龙团和结拜公用界面，为它做一缓存
        private EMyDragonTeamDetails eTemporaryDragonTeamState = EMyDragonTeamDetails.None;
        #region 事件
        //修改寻龙团信息
        public CLogicDragonTeamManager.DelegateUpdateDragonTeamInfo EventUpdateDragonTeamParam;
        //打开界面
        public Action<EMyDragonTeamDetails> EventOpenPanel;
        //更新寻龙团列表
        public Action EventUpdateTeamList;
        //更新btn
        public Action EventUpdateBtn;
        //寻龙团任务
        public Action EventUpdateDragonTeamTask;

        #endregion
        //队I员管理类
        public MyDragonTeamMemberManage m_aTeamMeberManage;
        //建团界面
        public UiSetDragonTeamInfoLogic m_aSetTeamInfo;
        //寻龙团任务用
        private CTaskInfo m_aTaskInfo;
        //寻龙团任务等级池，通知玩家
        private UiDragonTeamTaskUnFinshListLogic m_uiDragonTeamTaskFinshRoleNumLogic;
        //寻龙团申请
        private UiDragonTeamApplyLogic m_aDragonTeamApplyLogic;
        //结拜
        private MySwornModel m_aMySwornModel;
        /// <summary>
        /// Raised with true when a Camp-channel chat message arrives while the chat window is
        /// hidden, and with false when OnClickChatBtn opens that chat.
        /// </summary>
        public DelegateUpdateSwornCreateChatRedPoint EventUpdateSwornCreateChatRedPoint;
        //结拜申请
        private UiSwornApplyLogic m_uiSwornApplyLogic;
        //结拜称号
        private UiSetSwornTitleNameLogic m_uiSetSwornTitleNameLogic;
        //给外界提供游戏组件
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        //构造
        public UiMyDragonTeamDetailsLogic(CMoudlePlay iMouldPlay)
        {
            m_iMoudlePlay = iMouldPlay;
        }
        //OPEN
        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening while already showing goes through Close(), which resets
                // eMyDragonTeamDetailsState to None. The requested state is parked here and
                // restored afterwards. While it is parked, CloseSworn sees Sworn and does not send
                // an exit for a sworn group still being formed.
                eTemporaryDragonTeamState = eMyDragonTeamDetailsState;
                Close();
                eMyDragonTeamDetailsState = eTemporaryDragonTeamState;
                // Reset so that a later ordinary Close() treats the sworn state normally and can
                // send the exit.
                eTemporaryDragonTeamState = EMyDragonTeamDetails.None;
            }
            //寻龙团建团
            AddNeedResources(strSetDragonTeamInfoPath, TUiResourceType.EUi, false);
            //寻龙团列表
            AddNeedResources(strDragonTeamListPath, TUiResourceType.EPanel, false);
            //寻龙团任务
            AddNeedResources(strDragonTeamTaskModelPath, TUiResourceType.EPanel, false);
            //寻龙团积分
            AddNeedResources(strDragonTeamBattleGdPanelPath, TUiResourceType.EPanel, false);
            //寻龙团任务奖励 任务积分暂时共用一个
            AddNeedResources(strDragonTeamTaskAwareIcon, TUiResourceType.EPanel, false);
            //寻龙团个性
            AddNeedResources(strDragonTeamPeculiarityPath, TUiResourceType.EPanel, false);
            //寻龙团个性
            AddNeedResources(strDragonTeamPeculiarityListPath, TUiResourceType.EPanel, false);
            //结拜建团
            AddNeedResources(strSwornInitPath, TUiResourceType.EPanel, false);
            //结拜创立
            AddNeedResources(strSwornCreatePath, TUiResourceType.EPanel, false);
            //结拜主体
            AddNeedResources(strSwornMainPath, TUiResourceType.EPanel, false);
            //结拜主体玩家列表
            AddNeedResources(strSwornPlayerModelPanelPath, TUiResourceType.EPanel, false);
            //结拜属性列表
            AddNeedResources(strSwornPropertyModelPanelPath, TUiResourceType.EPanel, false);
            //打开初始化寻龙团
            OpenInitDragonTeam();
            //打开初始化结拜
            OpenInitSworn();
            //清空寻龙团和结拜红点
            ClearRedPoint();
            // Resources are queued and handlers subscribed before the base class opens, so replies
            // arriving as the window appears already have a handler.
            base.Open();
        }
        //带回调的OPEN
        public void Open(EMyDragonTeamDetails eType)
        {
            // Stored first, because both paths open the window later and read this state to choose
            // the panel.
            eMyDragonTeamDetailsState = eType;
            if (!IsShowing)
            {
                // When the window is not showing it is not opened directly here; DragonLogic is
                // asked through OpenDragonTeamUpMsg instead.
                MoudlePlay.DragonLogic.OpenDragonTeamUpMsg();
            }
            else
            {
                Open();
            }
        }
        //CLOSE
        public override void Close()
        {
            // Cleared before the close helpers run. CloseSworn decides on the parked
            // eTemporaryDragonTeamState, not on this field.
            eMyDragonTeamDetailsState = EMyDragonTeamDetails.None;
            CloseDragonTeam();
            CloseSworn();
            base.Close();
        }
        //清空寻龙团和结拜红点
        public void ClearRedPoint()
        {
            //移除结拜邀请
            MoudlePlay.DragonLogic.RemoveRedPointType(RENLABEX.Game.EDragonTeamRedPointType.Add);
            //寻龙团任务
            MoudlePlay.DragonLogic.RemoveRedPointType(RENLABEX.Game.EDragonTeamRedPointType.TaskRefresh);
        }
        #region 寻龙
        //打开详细界面
        public void OpenDragonTeamWindow(EMyDragonTeamDetails eType)
        {
            bool bReceiveData = false;
            // None falls back to TeamParam. TeamParam and TeamPeculiarity open at once.
            // TeamRoleList and Sworn open at once only if their data is cached; otherwise data is
            // requested and the panel is opened from UpdateDragonGroupSortInfo.
            switch (eType)
            {
                case EMyDragonTeamDetails.None:
                case EMyDragonTeamDetails.TeamParam:
                    eType = EMyDragonTeamDetails.TeamParam;
                    bReceiveData = true;
                    break;
                case EMyDragonTeamDetails.TeamRoleList:
                    bReceiveData = m_aTeamMeberManage != null;
                    if (!bReceiveData)
                    {
                        // The request sends the enum value minus one, and
                        // UpdateDragonGroupSortInfo turns infoType back with plus one. If
                        // TeamRoleList is n, the request carries n-1 and the reply's infoType+1
                        // opens panel n.
                        MoudlePlay.DragonLogic.SendDragonGroupInfo((int)eType - 1);

                    }
                    break;
                case EMyDragonTeamDetails.TeamPeculiarity:

                    bReceiveData = true;
                    eType = EMyDragonTeamDetails.TeamPeculiarity;
                    break;
                case EMyDragonTeamDetails.Sworn:
                    bReceiveData = m_aMySwornModel != null;
                    if (!bReceiveData)
                    {
                        MoudlePlay.DragonLogic.SendDragonGroupInfo((int)eType - 1);
                    }
                    break;
            }
            // The panel switch waits for data. Without it, a list or sworn panel would be shown
            // with no model behind it.
            if (bReceiveData && EventOpenPanel != null)
            {
                EventOpenPanel(eType);
            }
            // The team list is refreshed whether or not a panel was opened.
            if (EventUpdateTeamList != null)
            {
                EventUpdateTeamList();
            }
        }
        //是否队长
        public bool IsTeamLeader()
        {
            // Unlike BDragonTeamLeader, this reads DragonLogic without a null check.
            return m_iMoudlePlay.DragonLogic.BTeamLeader;
        }
        //寻龙团信息
        public RENLABEX.Game.MyDragonGroupMajorInfo DragonGroupMajorInfo
        {
            get
            {
                // Returns null whenever DragonLogic or its DragonTeamInfo is missing. Only when
                // both exist is the major info returned, and it is read from RoleInfo rather than
                // from DragonLogic.
                return MoudlePlay.DragonLogic == null || MoudlePlay.DragonLogic.DragonTeamInfo == null ?
                   null : MoudlePlay.RoleInfo.DragonGroupMajorInfo;
            }
        }
        //是否为寻龙组队长
        public bool BDragonTeamLeader
        {
            get
            {
                // Returns false instead of throwing when DragonLogic is missing.
                return MoudlePlay.DragonLogic == null ? false : MoudlePlay.DragonLogic.BTeamLeader;
            }
        }
        //开打初始化数据
        private void OpenInitDragonTeam()
        {
            //修改寻龙团信息
            MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo += UpdateDragonTeamInfo;
            // UpdateDragonGroupSortInfo is where the member manager and sworn model are filled in,
            // which OpenDragonTeamWindow waits for.
            MoudlePlay.DragonLogic.EventUpdateDragonGroupSortInfo += UpdateDragonGroupSortInfo;
            //离开寻龙团
            MoudlePlay.DragonLogic.EventLeaveDragonTeam += LeaveDragonTeam;
            //寻龙团申请
            MoudlePlay.DragonLogic.EventUpdateDragonGroupApplyList += UpdateDragonGroupApplyList;
            //移交队长
            MoudlePlay.DragonLogic.EventUpdateTransferDragonGroupLeader += UpdateTransferDragonGroupLeader;
            //请离寻龙团成员
            ATPackage.Instance.RegistResponseCallback<SKickDragonGroupSomeResult798>(798, HandleKickDragonGroupSomeResult);
            //获取任务返回
            ATPackage.Instance.RegistResponseCallback<SReceiveGroupDailyTaskAwardResult860>(860, HandleGetTaskAwardResult);
            //领取任务返回
            ATPackage.Instance.RegistResponseCallback<SAcceptDragonGroupDailyTaskResult858>(858, HandleGetTaskResult);
        }
        //关闭时初始化
        private void CloseDragonTeam()
        {
            if (m_aTaskInfo != null)
            {
                // Unsubscribes from the task that an earlier DoTask tracks; DoTask subscribes the
                // task it starts after its own Close().
                m_aTaskInfo.EventUpdate -= UpdateTaskInfo;
            }
            // Cleared so a later task update after reopening cannot reach a task this window no
            // longer tracks.
            m_aTaskInfo = null;
            //修改寻龙团信息
            MoudlePlay.DragonLogic.EventUpdateDragonTeamInfo -= UpdateDragonTeamInfo;
            // Every subscription made in OpenInitDragonTeam is removed here. Because Open() closes
            // first when already showing, reopening does not stack duplicate handlers.
            MoudlePlay.DragonLogic.EventUpdateDragonGroupSortInfo -= UpdateDragonGroupSortInfo;
            //离开寻龙团
            MoudlePlay.DragonLogic.EventLeaveDragonTeam -= LeaveDragonTeam;
            //寻龙团申请
            MoudlePlay.DragonLogic.EventUpdateDragonGroupApplyList -= UpdateDragonGroupApplyList;
            //移交队长
            MoudlePlay.DragonLogic.EventUpdateTransferDragonGroupLeader -= UpdateTransferDragonGroupLeader;
            //请离寻龙团成员
            ATPackage.Instance.UnregistResponseCallBack<SKickDragonGroupSomeResult798>(798, HandleKickDragonGroupSomeResult);
            //获取任务返回
            ATPackage.Instance.UnregistResponseCallBack<SReceiveGroupDailyTaskAwardResult860>(860, HandleGetTaskAwardResult);
            //领取任务返回
            ATPackage.Instance.UnregistResponseCallBack<SAcceptDragonGroupDailyTaskResult858>(858, HandleGetTaskResult);
            // Dropped so that the next TeamRoleList request fetches fresh data instead of using a
            // stale cache.
            m_aTeamMeberManage = null;
        }
        //请离成员
        private void HandleKickDragonGroupSomeResult(SKickDragonGroupSomeResult798 msg)
        {
            // Only a result of 1 is acted on; any other kick result leaves the member list and
            // buttons unchanged.
            if (msg.kickResult == 1)
            {
                if (m_aTeamMeberManage != null)
                {
                    // The kicked role is removed from the local cache so the refreshed list no
                    // longer shows it without asking the server again.
                    m_aTeamMeberManage.RemoverDragonTeamMemberInfoByRoleId(msg.beKickedRokeId);
                }
                if (EventUpdateTeamList != null)
                {
                    EventUpdateTeamList();
                }
                if (EventUpdateBtn != null)
                {
                    EventUpdateBtn();
                }
            }
        }
        //领取任务返回
        private void HandleGetTaskResult(SAcceptDragonGroupDailyTaskResult858 msg)
        {
            if (msg.resultCode == 1)
            {
                // The accepted task is looked up locally by id. If it is not known locally,
                // nothing further happens.
                CTaskInfo aInfo = MoudlePlay.LogicTask.GetTaskInfoById(msg.taskId);
                if (aInfo != null)
                {
                    DoTask(aInfo);
                }
            }
            else
            {
                // Any code other than 1 is only logged; the window stays open and no event is
                // raised.
                BLog.E("领取任务失败类型" + msg.resultCode + "    1成功2当前没有寻龙团3已经领取过寻龙团任务了4在其他寻龙团领取过寻龙团任务了 ");
            }
        }
        //领取任务完成
        private void HandleGetTaskAwardResult(SReceiveGroupDailyTaskAwardResult860 msg)
        {
            if (msg.resultCode == 1)
            {
                // The reply carries no task data, so the local task model is marked finished
                // directly.
                if (DragonGroupMajorInfo != null && DragonGroupMajorInfo.aTeamTaskModel != null)
                {
                    DragonGroupMajorInfo.aTeamTaskModel.SetFinish();
                }
                else
                {
                    BLog.E("寻龙团信息为 +" + DragonGroupMajorInfo + "   寻龙团任务信息 Null");
                }
                // Raised for every successful reply, even when the task model was missing and only
                // an error was logged.
                if (EventUpdateDragonTeamTask != null)
                {
                    EventUpdateDragonTeamTask();
                }
            }
        }
        //审核玩家详细信息返回
        private void UpdateDragonGroupSortInfo(SDragonGroupSortInfo827 msg)
        {
            //详细or列表
            if (msg.infoType == 1)
            {
                // The member manager is taken from the major info only the first time, and then
                // reused until Close() clears it. This is the cache that OpenDragonTeamWindow
                // checks for TeamRoleList.
                if (m_aTeamMeberManage == null)
                {
                    if (DragonGroupMajorInfo != null)
                    {
                        m_aTeamMeberManage = DragonGroupMajorInfo.aTeamMeberManage;
                    }
                }
                if (EventUpdateTeamList != null)
                {
                    EventUpdateTeamList();
                }
                if (EventUpdateBtn != null)
                {
                    EventUpdateBtn();
                }
            }
            else if (msg.infoType == 2) //结拜
            {
                //查看 信息  强行打开
                m_aMySwornModel = MoudlePlay.DragonLogic.MySworn;
                // Stores the sworn model checked by OpenDragonTeamWindow and hides automatic
                // pop-ups. ReleaseAutoPopHidden in CloseSworn reverses this.
                OpenSwornScene();
            }
            // Raised for every infoType, not just 1 and 2, with the value mapped back by plus one.
            if (EventOpenPanel != null)
            {
                EventOpenPanel((EMyDragonTeamDetails)(msg.infoType + 1));
            }
        }
        //修改寻龙团成员信息返回
        private void UpdateDragonTeamInfo(EUpdateDragonTeamInfoType eType)
        {
            if (EventUpdateDragonTeamParam != null)
            {
                // Forwards DragonLogic's update type unchanged to whichever view subscribed.
                EventUpdateDragonTeamParam(eType);
            }
        }
        //寻龙团规则
        public void OnClickRule()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.MyDragonTeam);
        }
        //寻龙团排名
        public void OnClickRanking()
        {
            // Opens the rank UI with the fixed arguments 601, 0 and an empty string.
            MoudlePlay.OpenUiForType(E_UIForType.Ui_Rank, 601, 0, string.Empty);
        }
        //转移队长
        private void UpdateTransferDragonGroupLeader(int nNewLeaderRoleId, int nAgeLeaderRoleId)
        {
            if (m_aTeamMeberManage != null)
            {
                // The new leader is set to TeamHead and the previous leader is demoted to
                // TeamMember in one call.
                m_aTeamMeberManage.SetDragonTeamLeaderToRoleId(nNewLeaderRoleId, nAgeLeaderRoleId, DragonTeamPost.TeamHead, DragonTeamPost.TeamMember);
            }
            if (EventUpdateTeamList != null)
            {
                EventUpdateTeamList();
            }
            if (EventUpdateBtn != null)
            {
                EventUpdateBtn();
            }
        }
        //审核界面
        private void UpdateDragonGroupApplyList()
        {
            // Created once and reused on later apply-list updates.
            if (m_aDragonTeamApplyLogic == null)
            {
                m_aDragonTeamApplyLogic = new UiDragonTeamApplyLogic(m_iMoudlePlay);
            }
            m_aDragonTeamApplyLogic.Open();
        }

        //离开寻龙团
        private void LeaveDragonTeam()
        {
            // Leaving the team closes the whole window, which also unsubscribes every handler.
            Close();
        }
        //离开寻龙团
        public void ExitTeam()
        {
            UiMessageBoxLogic aMessageBox = new UiMessageBoxLogic();
            // The exit message is sent only if the player confirms the box.
            UiMessageBoxLogic.DelegateBtnCallBack eventOk = () =>
            {
                CExitDragonGroup795 msg = new CExitDragonGroup795();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            };
            // Default confirmation text. Example: a non-leader in a five-member team confirms with
            // 90095598. A leader with three members gets notice 90094175 and no box. A leader or
            // member who is the only member gets 90095599.
            int nMessage = 90095598;
            if (DragonGroupMajorInfo != null)
            {
                if (IsTeamLeader() && DragonGroupMajorInfo.GetDragonTeamMemberNum() != 1)
                {
                    MoudlePlay.ShowNotice(90094175);
                    return;
                }
                if (DragonGroupMajorInfo.GetDragonTeamMemberNum() == 1)
                {
                    nMessage = 90095599;
                }
            }
            aMessageBox.OpenAskBox(nMessage, eventOk, "");
            // Raised as soon as the box opens, before the player has answered.
            if (EventUpdateTeamList != null)
            {
                EventUpdateTeamList();
            }

        }

        //打开建团界面
        public void OnClickSetUpTeamInfo()
        {
            // Created once and reused each time team creation is opened.
            if (m_aSetTeamInfo == null)
            {
                m_aSetTeamInfo = new UiSetDragonTeamInfoLogic(m_iMoudlePlay);
            }
            m_aSetTeamInfo.Open();
        }
        //邀请全组
        public void InviteAllTeam()
        {
            // The message is sent with no fields set.
            CCreateDragonGroupTeamMsg1536 msg = new CCreateDragonGroupTeamMsg1536();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        //申请任务
        public void GotoTask(int nTaskId)
        {
            // Same path as a successful accept reply in HandleGetTaskResult, but starts from a
            // task id supplied by the caller.
            CTaskInfo aTaskInfo = MoudlePlay.LogicTask.GetTaskInfoById(nTaskId);
            if (aTaskInfo != null)
            {
                DoTask(aTaskInfo);
            }
        }
        //做任务 打开任务
        private void DoTask(CTaskInfo aTaskInfo)
        {
            if (aTaskInfo != null)
            {
                MoudlePlay.LogicTask.DoTask(aTaskInfo);
                // The window closes so the player can carry out the task. Close() drops the
                // handler of an earlier task in CloseDragonTeam, so this task is tracked after it.
                Close();
                m_aTaskInfo = aTaskInfo;
                // Removing before adding keeps a single subscription even if this task was already
                // tracked.
                m_aTaskInfo.EventUpdate -= UpdateTaskInfo;
                m_aTaskInfo.EventUpdate += UpdateTaskInfo;
               // Also closes the UI_Union main frame, through the global CGameMaster instance
               // rather than MoudlePlay.
               CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
            }
        }
        private void UpdateTaskInfo()
        {
            if (m_aTaskInfo != null)
            {
                // Only Handing, CanSubmit and Submited are copied into the team task model; any
                // other status change is ignored.
                if (m_aTaskInfo.eStatus == E_TaskStatus.Handing || m_aTaskInfo.eStatus == E_TaskStatus.CanSubmit || m_aTaskInfo.eStatus == E_TaskStatus.Submited)
                {
                    RENLABEX.Game.MyDragonGroupMajorInfo aMyDragonGroupMajorInfo = DragonGroupMajorInfo;
                    if (aMyDragonGroupMajorInfo != null && aMyDragonGroupMajorInfo.aTeamTaskModel != null)
                    {
                        aMyDragonGroupMajorInfo.aTeamTaskModel.eTaskState = m_aTaskInfo.eStatus;
                    }
                    if (EventUpdateDragonTeamTask != null)
                    {
                        EventUpdateDragonTeamTask();
                    }
                }
            }
        }
        //领取任务
        public void GetTask(int nTaskId)
        {
            // The claim message is sent with no fields. The reply is handled by
            // HandleGetTaskAwardResult, registered for id 860.
            CReceiveDragonGroupDailyTaskAward859 msg = new CReceiveDragonGroupDailyTaskAward859();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        //获取为未完成玩家级别信息
        public void GetAllUnFinishedTask()
        {
            if (m_uiDragonTeamTaskFinshRoleNumLogic == null)
            {
                // Created once; RequestInfoOpen is called on every request.
                m_uiDragonTeamTaskFinshRoleNumLogic = new UiDragonTeamTaskUnFinshListLogic(MoudlePlay);
            }
            m_uiDragonTeamTaskFinshRoleNumLogic.RequestInfoOpen();
        }
        //查看玩家详细信息
        public void LookMemberInfo(int nRoleId)
        {
            // Nothing opens when no member data is cached, when the target is the player, or when
            // the role is not in the cache.
            if (m_aTeamMeberManage == null)
            {
                return;
            }
            if (nRoleId == m_iMoudlePlay.RoleInfo.RoleId)
            {
                return;
            }
            DragonTeamMemberInfo aDragonTeamMemberInfo = m_aTeamMeberManage.GetDragonTeamMemberInfoByRoleId(nRoleId);
            if (aDragonTeamMemberInfo == null)
            {
                return;
            }
            // Used to build the kick threshold for non-leaders: 1440 times GameConfigData's
            // DragonTeamOfflinetime. With a config value of 3 the threshold is 4320, so a leave
            // time of 5000 adds PleaseLeave and 4000 does not.
            int nBaseTimetimes = 1440;
            // Most constructor arguments are placeholders; the lines that follow overwrite sex and
            // the other fields from the member record.
            MenuListInfo aMenuListInfo = new MenuListInfo(nRoleId, aDragonTeamMemberInfo.strName, aDragonTeamMemberInfo.nPower, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0);
            aMenuListInfo.eSex = aDragonTeamMemberInfo.eRoleSex;
            aMenuListInfo.nCarrer = aDragonTeamMemberInfo.nRoleCareer;
            aMenuListInfo.HonorLevel = aDragonTeamMemberInfo.nHonorLevel;
            aMenuListInfo.LevelNum = aDragonTeamMemberInfo.nLevel;
            aMenuListInfo.PeakLevel = aDragonTeamMemberInfo.nPaekLevel;
            // A leave time of zero or less counts as online.
            aMenuListInfo.bIsOnLine = aDragonTeamMemberInfo.nLeaveTime <= 0;
            aMenuListInfo.nLeaveTime = aDragonTeamMemberInfo.nLeaveTime;
            aMenuListInfo.nTeamId = aDragonTeamMemberInfo.m_nTeamId;

            // Check-information and private-chat are always offered, and send-gift is always
            // appended last.
            List<E_MenuButtonListItemType> aListMenu = new List<E_MenuButtonListItemType>();
            aListMenu.Add(E_MenuButtonListItemType.CheckInformation);
            aListMenu.Add(E_MenuButtonListItemType.PrivateChat);

            // This reads DragonTeamInfo.BIsDragonLeader, not the BTeamLeader flag used by
            // IsTeamLeader, and it does not check DragonTeamInfo for null.
            if (MoudlePlay.DragonLogic.DragonTeamInfo.BIsDragonLeader)
            {
                aListMenu.Add(E_MenuButtonListItemType.PleaseLeave);
                aListMenu.Add(E_MenuButtonListItemType.TransferLeader);

            }
            else if(aDragonTeamMemberInfo.nLeaveTime > nBaseTimetimes * GameConfigData.Get().DragonTeamOfflinetime)
            {
                    //被踢
                aListMenu.Add(E_MenuButtonListItemType.PleaseLeave);
            }
            // If the player has a team and the target is not in it, an invite is offered.
            // Otherwise a target with m_nTeamState 1 gets an apply option, and any other state
            // gets an invite.
            if (MoudlePlay.TeamLogic.HaveTeam && !MoudlePlay.TeamLogic.IsExistTeam(nRoleId))
            {
                aListMenu.Add(E_MenuButtonListItemType.InvitationAddTeam);
            }
            else
            {
                if (aDragonTeamMemberInfo.m_nTeamState == 1)
                {
                    aListMenu.Add(E_MenuButtonListItemType.ApplyAddTeam);
                }
                else
                {
                    aListMenu.Add(E_MenuButtonListItemType.InvitationAddTeam);
                }
                
            }
            aListMenu.Add(E_MenuButtonListItemType.SendGift);
            aMenuListInfo.AddMenuItemType(aListMenu);
            m_iMoudlePlay.UiMenuListLogic.OpenMenuList(aMenuListInfo);
        }
        //一键申请
        public void PublishApplyFor()
        {
            MoudlePlay.DragonLogic.PublishApplyFor();
        }

        //打开申请界面
        public void OpenApplyTeamLogic()
        {
            // Only sends the request. The apply window itself is opened by
            // UpdateDragonGroupApplyList when DragonLogic raises EventUpdateDragonGroupApplyList.
            MoudlePlay.DragonLogic.SendDragonGroupApplyList();
        }

        //打开邀请界面
        public void OpenDragonTeamInviteList()
        {
            // A new instance is created on every call; it is not cached like the other
            // sub-windows.
            UIDragonTeamInviteListLogic aInviteList = new UIDragonTeamInviteListLogic(MoudlePlay);
            aInviteList.ShowOpen();
        }

        #endregion
        #region 结拜
        //结拜父类参数
        public MySwornModel MySwornParam
        {
            // Null until UpdateDragonGroupSortInfo receives infoType 2, and null again after
            // Close().
            get { return m_aMySwornModel; }
        }
        private void OpenSwornScene()
        {
            UILogicManager.Instance.MarkAutoPopHidden();
        }
        //打开结拜初始化
        private void OpenInitSworn()
        {

        }
        //关闭时的数据处理
        private void CloseSworn()
        {
            if (m_aMySwornModel != null)
            {               
                //取消招募 退出界面
                if (m_aMySwornModel.BInCreateSworning && eTemporaryDragonTeamState != EMyDragonTeamDetails.Sworn)
                {
                    MoudlePlay.DragonLogic.SendExitSworn();
                }
                //结拜已确定
                m_aMySwornModel.BSwornProceed = false;
                m_aMySwornModel = null;
            }
            // Called on every close, whether or not OpenSwornScene marked pop-ups hidden.
            UILogicManager.Instance.ReleaseAutoPopHidden();
            // Removes the chat handler that AddSocialEvent may have added.
            MoudlePlay.SocialLogic.EventReceiveShowChat -= UpdateReceiveShowChat;
            if (m_uiSwornApplyLogic != null && m_uiSwornApplyLogic.IsShowing)
            {
                m_uiSwornApplyLogic.Close();
            }
        }
        //添加聊天事件
        public void AddSocialEvent()
        {
            // Removing before adding keeps one subscription however often this is called.
            MoudlePlay.SocialLogic.EventReceiveShowChat -= UpdateReceiveShowChat;
            MoudlePlay.SocialLogic.EventReceiveShowChat += UpdateReceiveShowChat;
        }
        //如果是队伍聊天通知玩家和发送聊天
        private void UpdateReceiveShowChat(E_ChannelShowType eType, CLogicSocial.CChatMsgInfo aInfo)
        {
            // Only Camp-channel messages that arrive while the chat window is hidden raise the red
            // point.
            if (eType == E_ChannelShowType.Camp && !MoudlePlay.SocialLogic.ChatMain.IsShowing)
            {
                if (EventUpdateSwornCreateChatRedPoint != null)
                {
                    EventUpdateSwornCreateChatRedPoint(true);
                }
            }
        }
        //检测是否在建团中
        public bool BCreateSworning()
        {
            // True only when both the team sworn state and the player's sworn state are InSworn,
            // and false when there is no sworn model.
            if (MySwornParam != null &&
                MySwornParam.TeamSwornStateType == ETeamSwornStateType.InSworn
                && MySwornParam.SwornStateType == ESwornStateType.InSworn)
            {
                return true;
            }
            return false;
        }
        //打开对话
        public void OnClickChatBtn()
        {
            // Closing first and then opening again makes the Camp channel take effect even if chat
            // was already showing.
            if (MoudlePlay.SocialLogic.ChatMain.IsShowing)
            {
                MoudlePlay.SocialLogic.ChatMain.Close();
            }
            MoudlePlay.SocialLogic.ChatMain.CurrShowType = E_ChannelShowType.Camp;
            MoudlePlay.SocialLogic.ChatMain.Open();
            if (EventUpdateSwornCreateChatRedPoint != null)
            {
                // Opening the chat clears the red point raised by UpdateReceiveShowChat.
                EventUpdateSwornCreateChatRedPoint(false);
            }
        }
        //结拜流程
        //创立结拜组
        public void CreateSworn()
        {
            //请求结拜状态
            MoudlePlay.DragonLogic.SendSwornInitBtn(1);
        }
        //结拜加入加入
        public void AddSworn()
        {
            MoudlePlay.DragonLogic.SendSwornInitBtn(2);
        }
        //申请加入
        public void ApplySworn()
        {
            MoudlePlay.DragonLogic.SendSwornInitBtn(3);
        }
        //开始结拜
        public void StartSworn()
        {
            // CStartSworn902 is sent only if the player confirms.
            UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = () =>
                {
                    CStartSworn902 msg = new CStartSworn902();
                    ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                };
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90095767), CTools.GetTextByStrID(90095768), aDelegateBtnCallBack);
        }
        //踢除
        public void KickSomeInSworn(int nRoleId)
        {
            // The role id is captured by the callback and sent only on confirmation.
            UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = () =>
            {
                MoudlePlay.DragonLogic.SendKickSomeInSworn(nRoleId);
            };
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90095833), CTools.GetTextByStrID(90095834), aDelegateBtnCallBack);
        }
        //修改排名
        public void SwornStatus(int nRoleId)
        {
            int nIdex = 0;
            // The order sent is the player's own SwornSortPos, or 0 when no create model exists.
            // Example: SwornSortPos 2 with nRoleId 5 sends roleId 5, orderId 2.
            if (m_aMySwornModel != null && m_aMySwornModel.PlayerSwornCreateModel != null)
            {
                nIdex = m_aMySwornModel.PlayerSwornCreateModel.SwornSortPos;
            }
            CSwornOrder904 msg = new CSwornOrder904();
            msg.roleId = nRoleId;
            msg.orderId = nIdex;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        //修改自己的称号
        public void OnClickSetTitleName(string strTitle)
        {
            CConfirmSwornTitle909 msg = new CConfirmSwornTitle909();
            // The title string is sent as given, without checks here.
            msg.swornTitle = strTitle;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        //返回上一步
        public void OnClickReturn()
        {
            CSwornOrderBackToStep926 msg = new CSwornOrderBackToStep926();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        //确定结拜
        public void OnClickEnsureOver()
        {
            CConfirmSwornOrder907 msg = new CConfirmSwornOrder907();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        //打开申请界面
        public void OnClickkApplyList()
        {
            if (m_uiSwornApplyLogic == null)
            {
                m_uiSwornApplyLogic = new UiSwornApplyLogic(MoudlePlay);
            }
            m_uiSwornApplyLogic.Open(SwornApplyType.Apply);
        }
        //打开邀请界面
        public void OnClickInviteList()
        {
            if (m_uiSwornApplyLogic == null)
            {
                m_uiSwornApplyLogic = new UiSwornApplyLogic(MoudlePlay);
            }
            m_uiSwornApplyLogic.Open(SwornApplyType.Invite);
        }
        //设置
        public void SetSwornCreateState(ESwornCreateType eType)
        {
            // Any create type other than Aplly closes the apply/invite window if it is showing.
            if (eType != ESwornCreateType.Aplly)
            {
                if (m_uiSwornApplyLogic != null && m_uiSwornApplyLogic.IsShowing)
                {
                    m_uiSwornApplyLogic.Close();
                }
            }
        }
        /// <summary>
        /// The bool tells the view whether to show (true) or clear (false) the chat red point.
        /// </summary>
        public delegate void DelegateUpdateSwornCreateChatRedPoint(bool bActive);
        //打开设置称号界面
        public void OpenSetTitleScene()
        {
            // Created once and reused.
            if (m_uiSetSwornTitleNameLogic == null)
            {
                m_uiSetSwornTitleNameLogic = new UiSetSwornTitleNameLogic(MoudlePlay);
            }
            // When a sworn model exists, its BGratisSetTitleName flag is passed on; otherwise the
            // parameterless Open is used.
            if (m_aMySwornModel != null)
            {
                m_uiSetSwornTitleNameLogic.Open(m_aMySwornModel.BGratisSetTitleName);
            }
            else
            {
                m_uiSetSwornTitleNameLogic.Open();
            }
        }
        #endregion
    }
}
