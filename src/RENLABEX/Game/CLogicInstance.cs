/*
 * Keeps the client-side state for dungeon instances: matching, the confirmation round, entering
 * and leaving, in-instance state, results, opened groups and difficulties, pass records, reward
 * red points and a token countdown. Create registers one handler per server message and hooks the
 * disconnect event; Release removes the same set. Send methods build request messages and mostly
 * leave local state alone; the response handlers update the shared fields (target type, match
 * state, instance id, tick timestamps) and then raise the public events so windows can redraw.
 * Tick counts saved at match start, at match found and at entry drive the countdown properties.
 * Update runs the token countdown once per frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using RENLABEX.Ui;
using LiteExtra;
namespace RENLABEX.Game
{
    /// <summary>
    /// 组队系统逻辑
    /// </summary>
    public class CLogicInstance : CLogicBase
    {
        /// <summary>
        /// Callback signatures for the public event fields below; handlers pass the refreshed list,
        /// progress info, group id or member array where the signature takes one.
        /// </summary>
        public delegate void DelegateRefreshInstanceInfoList(List<CInvadeSwitchModel> instanceGroupIdList);
        public delegate void DelegateRefreshMatchState();
        public delegate void DelegateRefreshInstanceInfo();
        public delegate void DelegateRefreshEnemyTeamInfo();
        public delegate void DelegateRefreshInstanceMatchingOK();
        public delegate void DelegateRefreshInstanceInvadeProgress(CInstanceInvadeProgressInfo info);
        public delegate void DelegateRefreshMatchDifficultyInfo(int nInstanceGroupID);
        public delegate void DelegateUpdateAgreeNumMsg(CMatchResultMemberInfo[] infos);
        public delegate void DelegateGotFirstRewardRefresh();

        /// <summary>
        /// Plain public delegate fields rather than C# events, so callers can assign or combine
        /// handlers; every call site in this class checks for null before invoking.
        /// </summary>
        public DelegateRefreshInstanceInfoList EventRefreshInstanceInfoList;
        public DelegateRefreshMatchState EventRefreshMatchState;
        public DelegateRefreshInstanceInfo EventRefreshInstanceInfo;
        public DelegateRefreshEnemyTeamInfo EventRefreshEnemyTeamInfo;
        public DelegateRefreshInstanceMatchingOK EventRefreshInstanceMatchingOK;
        public DelegateRefreshInstanceInvadeProgress EventRefreshInstanceInvadeProgress;
        public DelegateRefreshMatchDifficultyInfo EventRefreshMatchDifficultyInfo;
        public DelegateUpdateAgreeNumMsg EventUpdateAgreeNumMsg;
        public DelegateGotFirstRewardRefresh EventGotFirstRewardRefresh;

        /// <summary>
        /// Module given to the constructor; it supplies the network connection, role data, team and
        /// honor logic, notices and the shared windows used throughout.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;//模块
        /// <summary>
        /// Set from the server's matchType when a start request succeeds or a match is found, and
        /// reset to None on refusal, cancel, disconnect or instance entry;
        /// SendCAgreeOrNotEnterInstanceMsg sends it back to the server.
        /// </summary>
        E_MatchTargetType m_eCurMatchTargetType;//当前副本匹配状态
        /// <summary>
        /// Moves None to Matching when the start request succeeds, then to Matched_Waiting_Confirm
        /// when a match is found, and back to None on entry, refusal, cancel or disconnect.
        /// </summary>
        E_MatchStateType m_eCurMatchStateType;//当前副本匹配的目标
        /// <summary>
        /// Recorded from the caller's argument as soon as a start request is sent, before any local
        /// check can return early.
        /// </summary>
        int m_nMatchingDiffId;
        /// <summary>
        /// Set from the caller's argument when the start request is sent, then overwritten with the
        /// server's instanceId once the start succeeds.
        /// </summary>
        int m_nMatchingInstanceId;
        E_InvadeType m_eInvadeType;
        /// <summary>
        /// Stays -1 until the first match result arrives; it then holds the server's player count
        /// for that match.
        /// </summary>
        int m_nMatchInstancePlayerNum = -1;
        /// <summary>
        /// Tick count taken when the server accepts a start request; MatchingPassCDTime subtracts
        /// it from the current tick to give the time spent matching.
        /// </summary>
        int m_nMatchStartTime;//参加副本匹配时，本地服务器开始时间
        /// <summary>
        /// Tick count taken when a match is found; the confirmation countdown and the loading
        /// window both measure from it.
        /// </summary>
        int m_nMatchedWaitingStartTime;//副本匹配确认界面开始时间
        /// <summary>
        /// Absolute tick at which the instance ends, built on entry as remainTime plus the tick
        /// count at that moment.
        /// </summary>
        int m_nInstanceEndTime;//副本倒数时间
        /// <summary>
        /// Copied unchanged from the enter message; nothing in this class counts it down.
        /// </summary>
        int m_nRemainInvadeTime;
        /// <summary>
        /// Every group the server reports, open or not, sorted by SortInstance; the same list
        /// object is cleared and refilled so references held by listeners stay valid.
        /// </summary>
        List<CInvadeSwitchModel> m_lOpenInstanceIdList;
        CEnemyTeamInfo m_enemyTeamInfo;//敌对队伍信息
        /// <summary>
        /// Built fresh for each match result with one entry per member, index for index; agree
        /// messages only flip the accepted flag on existing entries.
        /// </summary>
        CMatchResultMemberInfo[] m_nMatchResultMemberInfos = null;
        /// <summary>
        /// Group id to the ids of instances the player may enter, holding only groups the server
        /// reports as open.
        /// </summary>
        public Dictionary<int, int[]> dic_AllInstances = new Dictionary<int, int[]>();
        public CInstanceInvadeProgressInfo m_InstanceProgressInfo;
        /// <summary>
        /// Difficulty entries for the group last checked with SendInstanceGroupMatchDifficultyMsg;
        /// reward handlers update entries in place.
        /// </summary>
        private List<CInstanceOpenInfo> m_ltOpenInstanceDifficulty;
        /// <summary>
        /// Replaced as a whole by each SInstanceOpenNewMsg1093; this class only stores it.
        /// </summary>
        public List<InstanceOpenNewInfo> aInstanceOpenNewInfo;

        //副本内数据
        int m_nInstanceId;
        /// <summary>
        /// Cleared to None by ExitInstance; IsInInstance and the state-update handler read it.
        /// </summary>
        E_InstanceStateType m_eInstanceStateType;
        /// <summary>
        /// Set only on entry; IsInInstance requires it to be Instance.
        /// </summary>
        E_InstanceType m_eInstanceType;

        //副本界面
        UiInstanceMainWndLogic m_InstanceMainWndLogic;
        /// <summary>
        /// Result windows are created lazily on first need; ExitInstance nulls the finish and fail
        /// windows so the next result builds new ones.
        /// </summary>
        UiInstanceResultFinishLogic m_InstanceResultFinishLogic;
        UiAcupunctureResultFinishLogic m_AcupunctureResultFinishLogic;
        UiInstanceInvadeResultFailLogic m_InstanceInvadeResultFailLogic;
        UiMainInstanceMatchingLogic m_uiMainInstanceMatchingLogic;
        UiInstanceRecordLogic m_InstanceRecordLogic;

        //副本倒计时
        public int MatchingPassCDTime { get { return CTools.TickCount() - m_nMatchStartTime; } }

        /// <summary>
        /// Only stores the module; message handlers are not registered until Create runs.
        /// </summary>
        public CLogicInstance(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public CMoudlePlay aMoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Each RegistResponseCallback here has a matching UnregistResponseCallBack in Release, so
        /// a handler added here needs its removal added there too or it stays registered after
        /// Release.
        /// </summary>
        public override void Create()
        {
            base.Create();
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SStartMatchConditionResultMsg413>((int)ProtocolId.Server.SStartMatchConditionResultMsg413, HandleStartMatchConditionResultMsg);//响应开始匹配副本
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SMatchInstanceResultMsg414>((int)ProtocolId.Server.SMatchInstanceResultMsg414, HandleMatchInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BCancelMatchMsg417>((int)ProtocolId.Server.BCancelMatchMsg417, HandleBCancelMatchMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BEnterInstanceMsg421>((int)ProtocolId.Server.BEnterInstanceMsg421, HandleBEnterInstanceMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BEnemyTeamInfoMsg420>((int)ProtocolId.Server.BEnemyTeamInfoMsg420, HandleBEnemyTeamInfoMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BUpdateInstanceStateMsg423>((int)ProtocolId.Server.BUpdateInstanceStateMsg423, HandleBUpdateInstanceStateMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BInstanceResultMsg422>((int)ProtocolId.Server.BInstanceResultMsg422, HandleBInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SQuitInstanceResultMsg425>((int)ProtocolId.Server.SQuitInstanceResultMsg425, HandleSQuitInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SOpenedInstanceGroupListMsg427>((int)ProtocolId.Server.SOpenedInstanceGroupListMsg427, HandleSOpenedInstanceGroupListMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BAllMatcherAgreeMsg432>((int)ProtocolId.Server.BAllMatcherAgreeMsg432, HandleBAllMatcherAgreeMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceProgessStateUpdateMsg480>((int)ProtocolId.Server.SInstanceProgessStateUpdateMsg480, HandleSInstanceProgessStateUpdateMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SOpenNewInstanceGroupMsg649>((int)ProtocolId.Server.SOpenNewInstanceGroupMsg649, HandleAddInstanceGroupMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceCheckStateMsg682>((int)ProtocolId.Server.SInstanceCheckStateMsg682, HandleSInstanceGroupMatchDifficultyMsg);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceOpenNewMsg1093>((int)ProtocolId.Server.SInstanceOpenNewMsg1093, InstanceOpenNewMsg1093);

            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BInstanceRefRecordMsg945>((int)ProtocolId.Server.BInstanceRefRecordMsg945, HandleBInstanceRefRecordMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BInstanceDropItemsResultMsg950>((int)ProtocolId.Server.BInstanceDropItemsResultMsg950, HandleInstanceResultFinishParamMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SHeadRankLoginPushInfoMsg1040>((int)ProtocolId.Server.SHeadRankLoginPushInfoMsg1040, HandleInstancePassTime);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<BMatchArgeeAddMsg1074>((int)ProtocolId.Server.BMatchArgeeAddMsg1074, HandleMatchAgreeNumMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceTokenInfoMsg1334>((int)ProtocolId.Server.SInstanceTokenInfoMsg1334, ReceiveSInstanceTokenInfoMsg1334);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceBoxRedPointMsg1632>((int)ProtocolId.Server.SInstanceBoxRedPointMsg1632, HandleInstanceBoxRedPointMsg);//副本宝箱红点
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SInstanceBoxResultMsg1634>((int)ProtocolId.Server.SInstanceBoxResultMsg1634, HandleInstanceBoxResultMsg);//副本宝箱领取结果

            // A dropped connection runs the same full reset as a server cancel message, which
            // clears matching and also leaves the instance.
            m_iMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect += HandleBCancelMatch;
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SFirstPassReward2466>((int)ProtocolId.Server.SFirstPassReward2466, HandleInstanceFirstRewardMsg);
        }

        /// <summary>
        /// Asks for the opened group list and the token state; the replies arrive later through
        /// HandleSOpenedInstanceGroupListMsg and ReceiveSInstanceTokenInfoMsg1334.
        /// </summary>
        public override void RequestBaseInfo()
        {
            base.RequestBaseInfo();
            SendCGetOpenedInstanceGroupListMsg();
            SendTheInstacneTokenMsg();
        }

        /// <summary>
        /// Removes every handler and the disconnect hook added in Create, then closes and drops the
        /// main, result finish, invade fail and matching windows before the base release.
        /// </summary>
        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SStartMatchConditionResultMsg413>((int)ProtocolId.Server.SStartMatchConditionResultMsg413, HandleStartMatchConditionResultMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SMatchInstanceResultMsg414>((int)ProtocolId.Server.SMatchInstanceResultMsg414, HandleMatchInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BCancelMatchMsg417>((int)ProtocolId.Server.BCancelMatchMsg417, HandleBCancelMatchMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BEnterInstanceMsg421>((int)ProtocolId.Server.BEnterInstanceMsg421, HandleBEnterInstanceMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BEnemyTeamInfoMsg420>((int)ProtocolId.Server.BEnemyTeamInfoMsg420, HandleBEnemyTeamInfoMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BUpdateInstanceStateMsg423>((int)ProtocolId.Server.BUpdateInstanceStateMsg423, HandleBUpdateInstanceStateMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BInstanceResultMsg422>((int)ProtocolId.Server.BInstanceResultMsg422, HandleBInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SQuitInstanceResultMsg425>((int)ProtocolId.Server.SQuitInstanceResultMsg425, HandleSQuitInstanceResultMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SOpenedInstanceGroupListMsg427>((int)ProtocolId.Server.SOpenedInstanceGroupListMsg427, HandleSOpenedInstanceGroupListMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BAllMatcherAgreeMsg432>((int)ProtocolId.Server.BAllMatcherAgreeMsg432, HandleBAllMatcherAgreeMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceProgessStateUpdateMsg480>((int)ProtocolId.Server.SInstanceProgessStateUpdateMsg480, HandleSInstanceProgessStateUpdateMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SOpenNewInstanceGroupMsg649>((int)ProtocolId.Server.SOpenNewInstanceGroupMsg649, HandleAddInstanceGroupMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceCheckStateMsg682>((int)ProtocolId.Server.SInstanceCheckStateMsg682, HandleSInstanceGroupMatchDifficultyMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BInstanceRefRecordMsg945>((int)ProtocolId.Server.BInstanceRefRecordMsg945, HandleBInstanceRefRecordMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceOpenNewMsg1093>((int)ProtocolId.Server.SInstanceOpenNewMsg1093, InstanceOpenNewMsg1093);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BInstanceDropItemsResultMsg950>((int)ProtocolId.Server.BInstanceDropItemsResultMsg950, HandleInstanceResultFinishParamMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SHeadRankLoginPushInfoMsg1040>((int)ProtocolId.Server.SHeadRankLoginPushInfoMsg1040, HandleInstancePassTime);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<BMatchArgeeAddMsg1074>((int)ProtocolId.Server.BMatchArgeeAddMsg1074, HandleMatchAgreeNumMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceTokenInfoMsg1334>((int)ProtocolId.Server.SInstanceTokenInfoMsg1334, ReceiveSInstanceTokenInfoMsg1334);

            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceBoxRedPointMsg1632>((int)ProtocolId.Server.SInstanceBoxRedPointMsg1632, HandleInstanceBoxRedPointMsg);//副本宝箱红点
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SInstanceBoxResultMsg1634>((int)ProtocolId.Server.SInstanceBoxResultMsg1634, HandleInstanceBoxResultMsg);//副本宝箱领取结果

            m_iMoudlePlay.Master.LogicReConnect.EventDelegateDisConnect -= HandleBCancelMatch;
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SFirstPassReward2466>((int)ProtocolId.Server.SFirstPassReward2466, HandleInstanceFirstRewardMsg);

            if (m_InstanceMainWndLogic != null)
                m_InstanceMainWndLogic.Close();
            m_InstanceMainWndLogic = null;
            if (m_InstanceResultFinishLogic != null)
                m_InstanceResultFinishLogic.Close();
            m_InstanceResultFinishLogic = null;
            if (m_InstanceInvadeResultFailLogic != null)
                m_InstanceInvadeResultFailLogic.Close();
            m_InstanceInvadeResultFailLogic = null;
            if (m_uiMainInstanceMatchingLogic != null)
                m_uiMainInstanceMatchingLogic.Close();
            m_uiMainInstanceMatchingLogic = null;
            base.Release();
        }
        #region 外部调用部分

/// <summary>
        /// 一轮匹配剩余CD
        /// </summary>
        public int MatchWaitingLastCDTime
        {
            // Config seconds times 1000 minus the time since the match was found; with a config of
            // 15 and 4000 elapsed it returns 11000. No clamp is applied, so it goes negative once
            // the window has passed.
            get { return (GameConfigData.Get().worldcopy_matchwaiting_time * 1000) - (CTools.TickCount() - m_nMatchedWaitingStartTime); }
        }

        /// <summary>
        /// 副本倒计时剩余时间msec)
        /// </summary>
        public int InstanceLastCDTime
        {
            get
            {
                // With remainTime 600000 received at tick 1000 the end tick is 601000; at tick
                // 61000 this returns 540000. It turns negative after the end tick.
                return m_nInstanceEndTime - CTools.TickCount();
            }
        }

        /// <summary>
        /// 剩余入侵时间（msec）
        /// </summary>
        public int RemainInvadeTime
        {
            // Value as received on entry, not reduced over time here.
            get { return m_nRemainInvadeTime; }
        }
        #region request
        //获取当前开启的副本组列表
        public void SendCGetOpenedInstanceGroupListMsg()
        {
            // Reply is handled by HandleSOpenedInstanceGroupListMsg, which rebuilds the group list
            // and the open-instance dictionary.
            CGetOpenedInstanceGroupListMsg426 msgSend = new CGetOpenedInstanceGroupListMsg426();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 发送开始匹配副本消息
        /// </summary>
        public void SendStartMatchInstanceMsg(E_MatchTargetType matchType, int instanceId,int difficultId,bool bEnterInstance = false)
        {
            // Stored before validation, so these ids change even when a local check below stops
            // the request.
            m_nMatchingDiffId = difficultId;
            m_nMatchingInstanceId = instanceId;
            // Only the Fam target is validated locally; other target types go straight to the
            // server.
            if (matchType == E_MatchTargetType.Fam)
            {
                // A team member who is not the leader is refused with a notice and nothing is
                // sent; players outside a team and leaders pass this check.
                if (aMoudlePlay.TeamLogic.InTeam() && !aMoudlePlay.TeamLogic.SelfIsLeader())
                {
                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90090789), (int)RENLABEX.Ui.UiMainNoticeLogic.ENoticeType.Normal, true);
                    return;
                }
                InstanceData instanceData = null;
                // If the instance has no config entry the physical and honor checks are skipped
                // and the request is still sent.
                if (AData<InstanceData>.Dict.TryGetValue(instanceId, out instanceData) && instanceData != null)
                {
                    // Stops when the role's physical value is below the instance's requirement;
                    // equal values pass.
                    if (m_iMoudlePlay.RoleInfo.Physical < instanceData.nNeedPhysical)
                    {
                        m_iMoudlePlay.ShowNotice(90090727, (int)RENLABEX.Ui.UiMainNoticeLogic.ENoticeType.Normal);
                        return;
                    }
                    // Honor level check; the notice text is filled with the required honor level's
                    // name.
                    if (false == m_iMoudlePlay.HonorLogic.IsSatisfyHonorLevel(instanceData.nNeedHonorLevel))
                    {
                        m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90060897, HonorData.GetHonorParamByType(instanceData.nNeedHonorLevel, HonorData.EHonorParamType.Name)),
                                                 (int)UiMainNoticeLogic.ENoticeType.Normal, true);
                        return;
                    }
                }
            }
            // Cleared on every start request that passes the checks and again on instance entry;
            // nothing else in this class reads it.
            isAddFriend = false;
            CStartMatchInstanceMsg412 msgSend = new CStartMatchInstanceMsg412();
            msgSend.matchType = (int)matchType;
            msgSend.instanceId = instanceId;
            msgSend.diffficult = difficultId;
            // The server field is an int, so the flag is sent as 1 or 0.
            msgSend.isEnterInstance = bEnterInstance ? 1 : 0;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 是否进入副本
        /// </summary>
        /// <param name="result"></param>
        public void SendCAgreeOrNotEnterInstanceMsg(bool result)
        {
            // Sends back the target type recorded from the server's match messages, not one chosen
            // by the caller.
            CAgreeOrNotEnterInstanceMsg415 msgSend = new CAgreeOrNotEnterInstanceMsg415();
            msgSend.matchType = (int)m_eCurMatchTargetType;
            msgSend.result = result;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
            // Declining clears local match state and closes the loading window at once without
            // waiting for a reply; accepting leaves the state at Matched_Waiting_Confirm until an
            // enter or cancel message arrives.
            if (result == false)
            {
                m_eCurMatchTargetType = E_MatchTargetType.None;
                m_eCurMatchStateType = E_MatchStateType.None;
                if (m_iMoudlePlay.LadderTeamMatchLoadingLogic.IsShowing)
                {
                    m_iMoudlePlay.LadderTeamMatchLoadingLogic.Close();
                }
            }
            if (EventRefreshMatchState != null)
            {
                EventRefreshMatchState();
            }
        }

        /// <summary>
        /// 发送取消匹配消息
        /// </summary>
        public void SendCancelMatchMsg()
        {
            // Local state is not changed here; the reset happens when BCancelMatchMsg417 arrives
            // and runs HandleBCancelMatch.
            CCancelMatchMsg416 msgSend = new CCancelMatchMsg416();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 发起入侵
        /// </summary>
        /// <param name="invadeType"></param>
        public void SendStartMatchInvadeMsg(E_InvadeType invadeType)
        {
            // Stored locally before sending so InvadeType reports the last requested type.
            m_eInvadeType = invadeType;
            CStartMatchInvadeMsg419 msgSend = new CStartMatchInvadeMsg419();
            msgSend.invadeType = (int)invadeType;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 退出副本
        /// </summary>
        public void SendQuitInstanceMsg()
        {
            // ExitInstance runs only when SQuitInstanceResultMsg425 comes back with a true result.
            CQuitInstanceMsg424 msgSend = new CQuitInstanceMsg424();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        //请求开启难度列表信息
        public void SendInstanceGroupMatchDifficultyMsg(int groupId)
        {
            // Reply goes to HandleSInstanceGroupMatchDifficultyMsg, which rebuilds
            // OpenInstanceDifficultyList and raises EventRefreshMatchDifficultyInfo with the group
            // id.
            CCheckInstanceGroupStateMsg681 msgSend = new CCheckInstanceGroupStateMsg681();
            msgSend.instanceGroupId = groupId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        #region 神秘宝箱
        /// <summary>
        /// True while the token countdown is running; set when the server says the token cannot be
        /// taken yet and cleared when it can or when the countdown reaches zero.
        /// </summary>
        bool m_IsStartCaculateTheTime;
        /// <summary>
        /// Remaining wait in the same unit as the server's surplusTime; SetTheTokeTimeShow
        /// subtracts 1000 from it once per second.
        /// </summary>
        int m_GetInstanceTokenTimeLeft;

        /// <summary>
        /// 请求神秘宝箱领取次数
        /// </summary>
        public void SendTheInstacneTokenMsg()
        {
            CGetInstanceTokenStateMsg1333 msgSend = new CGetInstanceTokenStateMsg1333();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// When the token can be taken both adventure red points are switched on and the countdown
        /// stops; otherwise the server's remaining time is stored, the countdown starts, and the
        /// instance red point is updated through the single-argument overload. The token callback
        /// then receives canGet either way.
        /// </summary>
        void ReceiveSInstanceTokenInfoMsg1334(SInstanceTokenInfoMsg1334 msg)
        {
            if (msg.canGet)
            {
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Adventure, true);
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Adventure_Instace, true);
                m_IsStartCaculateTheTime = false;
            }
            else
            {
                m_GetInstanceTokenTimeLeft = msg.surplusTime;
                m_IsStartCaculateTheTime = true;
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Adventure_Instace);
            }
            if (RefreshTheInstanceTokenAction != null)
            {
                RefreshTheInstanceTokenAction(msg.canGet);
            }
        }

        public void SendCGetInstanceTokenMsg()
        {
            // Only sends the claim; this class handles no reply specific to it.
            CGetInstanceTokenMsg1335 msgSend = new CGetInstanceTokenMsg1335();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Seconds left until the next 1000 decrement. It starts at 0, so the first running frame
        /// decrements at once, and it keeps its leftover value when a new countdown starts.
        /// </summary>
        float theCacheTime;

        /// <summary>
        /// Read by windows to decide whether to show the countdown.
        /// </summary>
        public bool IsStartCaculateTheTime
        {
            get { return m_IsStartCaculateTheTime; }
        }

        /// <summary>
        /// Value after the per-second decrements, clamped at 0.
        /// </summary>
        public int GetInstanceTokenTimeLeft
        {
            get { return m_GetInstanceTokenTimeLeft; }
        }

        /// <summary>
        /// 设置 神秘宝箱 倒计时
        /// </summary>
        void SetTheTokeTimeShow()
        {
            //有加载次数没消耗时充值OK界面提示时间-1          
            if (m_IsStartCaculateTheTime)
            {
                // Example with 2500 remaining: the first frame drives the timer to 0 or below,
                // resets it to 1.0 and leaves 1500; a second later 500; a second after that -500,
                // which is clamped to 0 and stops the countdown.
                theCacheTime -= Time.deltaTime;
                if (theCacheTime <= 0)
                {
                    theCacheTime = 1.0f;
                    m_GetInstanceTokenTimeLeft -= 1000;
                    if (m_GetInstanceTokenTimeLeft <= 0)
                    {
                        m_GetInstanceTokenTimeLeft = 0;
                        m_IsStartCaculateTheTime = false;
                    }
                }
            }
        }

        /// <summary>
        /// Public flag reset by the start and enter paths.
        /// </summary>
        public bool isAddFriend = false;
        /// <summary>
        /// Receives the canGet value from each token state message.
        /// </summary>
        public Action<bool> RefreshTheInstanceTokenAction;

        #endregion

        /// <summary>
        /// 请求 副本宝箱 CInstanceBoxRewardMsg1633 
        /// </summary>
        public void SendGetInstanceBoxRewardMsg(int nInstanceId)
        {
            // Claims the reward box of one instance; the result comes back through
            // HandleInstanceBoxResultMsg.
            CGetInstanceBoxRewardMsg1633 msgSend = new CGetInstanceBoxRewardMsg1633();
            msgSend.instanceId = nInstanceId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msgSend, m_iMoudlePlay.Master.NetGame, null);
        }
        #endregion
        #region response
        //记录副本通关时间
        void HandleInstancePassTime(SHeadRankLoginPushInfoMsg1040 msg)
        {
            // Merges the pushed entries by id: unknown ids get a new record, known ids are updated
            // in place, and null entries are skipped.
            for (int i = 0; i < msg.headRankEntryInfo.Count; i++)
            {
                if (msg.headRankEntryInfo[i] != null)
                {
                    if (!m_dicInstanceHistoryRecord.ContainsKey(msg.headRankEntryInfo[i].id))
                    {
                        m_dicInstanceHistoryRecord.Add(msg.headRankEntryInfo[i].id, new CInstanceHistoryRecord(msg.headRankEntryInfo[i]));
                    }
                    else
                    {
                        m_dicInstanceHistoryRecord[msg.headRankEntryInfo[i].id].UpdateParam(msg.headRankEntryInfo[i]);
                    }
                }
            }
            // After the merge the honor red point for finish-time conditions is re-evaluated.
            if (m_iMoudlePlay.HonorLogic != null)
            {
                m_iMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.InstanceFinshTime);
            }
        }

        /// <summary>
        /// Handles the drop-items result. It only sets the model on the result window and does not
        /// open it; opening happens in HandleBInstanceResultMsg.
        /// </summary>
        void HandleInstanceResultFinishParamMsg(BInstanceDropItemsResultMsg950 msg)
        {
            // A successful result whose instanceType is not 6 updates the best pass time for the
            // current InstanceId, which is the id set when the instance was entered.
            if (msg.result && msg.instanceType != 6)
            {
                if (!m_dicInstanceHistoryRecord.ContainsKey(InstanceId))
                {
                    m_dicInstanceHistoryRecord.Add(InstanceId, new CInstanceHistoryRecord(InstanceId));
                }
                // The honor red point is refreshed only when UpdateBestPassTime returns true.
                if (m_dicInstanceHistoryRecord[InstanceId].UpdateBestPassTime(msg.currCostTime) && null != aMoudlePlay.HonorLogic)
                {
                    aMoudlePlay.HonorLogic.UpdateHonorRedPoint(EHonorArticleConditionType.InstanceFinshTime);
                }
            }

            // The acupuncture window and the regular finish window each get their own model type
            // built from the same message.
            if (msg.instanceType == (int)E_InstanceType.Acupuncture)
            {
                if (m_AcupunctureResultFinishLogic == null)
                    m_AcupunctureResultFinishLogic = new UiAcupunctureResultFinishLogic(m_iMoudlePlay);
                m_AcupunctureResultFinishLogic.SetInstanceResultModel(new AcupunctureResultModel(msg, InstanceId));
            }
            else
            {
                if (m_InstanceResultFinishLogic == null)
                    m_InstanceResultFinishLogic = new UiInstanceResultFinishLogic(m_iMoudlePlay);
                m_InstanceResultFinishLogic.SetInstanceResultModel(new InstanceResultModel(msg, InstanceId));
            }
        }

        /// <summary>
        /// 处理当前开启副本列表消息
        /// </summary>
        /// <param name="msg"></param>
        void HandleSOpenedInstanceGroupListMsg(SOpenedInstanceGroupListMsg427 msg)
        {
            // Clearing instead of replacing keeps the list object that listeners already hold.
            if (m_lOpenInstanceIdList == null)
            {
                m_lOpenInstanceIdList = new List<CInvadeSwitchModel>();
            }
            else
            {
                m_lOpenInstanceIdList.Clear();
            }
            // Rebuilt from scratch, so groups missing from this message lose their entry; if a
            // group id repeats, the first open entry is kept.
            dic_AllInstances.Clear();
            for (int i = 0; i < msg.instanceGroupStates.Count; i++)
            {
                m_lOpenInstanceIdList.Add(new CInvadeSwitchModel(msg.instanceGroupStates[i].instanceGroupId, msg.instanceGroupStates[i].isOpen));
                if (msg.instanceGroupStates[i].isOpen)
                {
                    if (!dic_AllInstances.ContainsKey(msg.instanceGroupStates[i].instanceGroupId))
                    {
                        dic_AllInstances.Add(msg.instanceGroupStates[i].instanceGroupId, msg.instanceGroupStates[i].canIntoInstanceId.ToArray());
                    }
                }
            }
            // Sorted before the event fires, so listeners receive the ordered list.
            m_lOpenInstanceIdList.Sort(SortInstance);
            if (EventRefreshInstanceInfoList != null)
            {
                EventRefreshInstanceInfoList(m_lOpenInstanceIdList);
            }
        }

        /// <summary>
        /// Entries with missing data compare equal. A group whose open_level is -1 goes after every
        /// other; the rest sort by ascending open_level, then by nID. Levels 10, -1 and 5 end up as
        /// 5, 10, -1.
        /// </summary>
        int SortInstance(CInvadeSwitchModel x, CInvadeSwitchModel y)
        {
            if (x == null || y == null || x.GroupData == null || y.GroupData == null)
                return 0;
            if (x.GroupData.open_level == -1)
            {
                return 1;
            }
            if (y.GroupData.open_level == -1)
            {
                return -1;
            }
            int ret = x.GroupData.open_level.CompareTo(y.GroupData.open_level);
            return ret == 0 ? x.nID.CompareTo(y.nID) : ret;
        }

        /// <summary>
        /// Marks groups as open and refreshes their instance ids, but only for groups already in
        /// the list; unknown group ids are ignored, and nothing changes when the list is null or
        /// empty.
        /// </summary>
        void HandleAddInstanceGroupMsg(SOpenNewInstanceGroupMsg649 obj)
        {
            if (m_lOpenInstanceIdList != null && m_lOpenInstanceIdList.Count > 0)
            {
                if (obj.instanceGroupStates != null && obj.instanceGroupStates.Count > 0)
                {
                    for (int i = 0; i < obj.instanceGroupStates.Count; i++)
                    {
                        for (int j = 0; j < m_lOpenInstanceIdList.Count; j++)
                        {
                            if (obj.instanceGroupStates[i].instanceGroupId == m_lOpenInstanceIdList[j].nID)
                            {
                                // Flips the open flag on the existing model instead of adding a
                                // new one, so the list keeps its sorted order.
                                m_lOpenInstanceIdList[j].SetOpenState(true);
                                if (dic_AllInstances.ContainsKey(obj.instanceGroupStates[i].instanceGroupId))
                                {
                                    // Replaces the whole id array for an already open group rather
                                    // than merging it.
                                    dic_AllInstances[obj.instanceGroupStates[i].instanceGroupId] = obj.instanceGroupStates[i].canIntoInstanceId.ToArray();

                                }
                                else
                                {
                                    dic_AllInstances.Add(obj.instanceGroupStates[i].instanceGroupId, obj.instanceGroupStates[i].canIntoInstanceId.ToArray());
                                }
                            }
                        }
                    }
                }
            }
            // Fires even when nothing changed, and passes null if no group list has been received
            // yet.
            if (EventRefreshInstanceInfoList != null)
            {
                EventRefreshInstanceInfoList(m_lOpenInstanceIdList);
            }
        }
        /// <summary>
        /// 处理申请副本响应消息
        /// </summary>
        /// <param name="msg"></param>
        void HandleStartMatchConditionResultMsg(SStartMatchConditionResultMsg413 msg)
        {
            // On success the start tick is saved for MatchingPassCDTime and the server's instance
            // id replaces the requested one; on failure state returns to None.
            if (msg.succ)
            {
                m_eCurMatchTargetType = (E_MatchTargetType)msg.matchType;
                m_eCurMatchStateType = E_MatchStateType.Matching;
                m_nMatchingInstanceId = msg.instanceId;
                m_nMatchStartTime = CTools.TickCount();
            }
            else
            {
                m_eCurMatchTargetType = E_MatchTargetType.None;
                m_eCurMatchStateType = E_MatchStateType.None;
            }
            // The matching window opens on success and closes on failure; the CD confirm and
            // loading windows are closed in both cases.
            ShowOrCloseMainInstanceMatching(msg.succ);
            if (m_iMoudlePlay.UIInstanceMatchCDConfirm.IsShowing) m_iMoudlePlay.UIInstanceMatchCDConfirm.Close();
            if (m_iMoudlePlay.LadderTeamMatchLoadingLogic.IsShowing)
            {
                m_iMoudlePlay.LadderTeamMatchLoadingLogic.Close();
            }
            if (EventRefreshMatchState != null)
            {
                EventRefreshMatchState();
            }
        }

        /// <summary>
        /// 处理副本匹配消息
        /// </summary>
        /// <param name="msg"></param>
        void HandleMatchInstanceResultMsg(SMatchInstanceResultMsg414 msg)
        {
            // The found instance id is stored in m_nInstanceId before entry, so InstanceId reports
            // it while the players confirm.
            m_eCurMatchTargetType = (E_MatchTargetType)msg.matchType;
            m_eCurMatchStateType = E_MatchStateType.Matched_Waiting_Confirm;
            m_nInstanceId = msg.instanceId;
            m_nMatchInstancePlayerNum = msg.num;
            //解析成员信息
            m_nMatchResultMemberInfos = new CMatchResultMemberInfo[msg.members.Count];
            for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
            {
                m_nMatchResultMemberInfos[i] = new CMatchResultMemberInfo(msg.members[i]);
            }

            // The loading window receives this same tick, so its countdown and
            // MatchWaitingLastCDTime share one start point.
            m_nMatchedWaitingStartTime = CTools.TickCount();
            ShowOrCloseMainInstanceMatching(false);
            m_eCurMatchStateType = E_MatchStateType.Matched_Waiting_Confirm;
            string headTips = null;

            InstanceData instanceData;
            // The header text is built only when both the instance and its world config exist;
            // otherwise null is passed to the loading window.
            if (AData<InstanceData>.Dict.TryGetValue(m_nInstanceId, out instanceData))
            {
                WorldData tempWorldData;
                if (AData<WorldData>.Dict.TryGetValue(instanceData.world_id, out tempWorldData))
                {
                    headTips = CTools.GetTextByStrID(90160970, tempWorldData.name, CTools.GetTextByStrID(instanceData.difficulty_name));
                }
            }

            m_iMoudlePlay.LadderTeamMatchLoadingLogic.Open(ELadderType.Instance, m_nMatchedWaitingStartTime, headTips);

            if (EventRefreshMatchState != null)
            {
                EventRefreshMatchState();
            }
        }

        /// <summary>
        /// Replies only while the state is still Matched_Waiting_Confirm, so a late click after
        /// entry or cancel sends nothing; declining also restores the hide-tips button first.
        /// </summary>
        private void OnMatchConfirmEvent(bool enter)
        {
            if (enter == true)
            {
                if (E_MatchStateType.Matched_Waiting_Confirm == CurMatchStateType)
                {
                    SendCAgreeOrNotEnterInstanceMsg(true);
                }
            }
            else
            {
                if (m_iMoudlePlay.UIMainWnd != null)
                {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
                }

                if (E_MatchStateType.Matched_Waiting_Confirm == CurMatchStateType)
                {
                    SendCAgreeOrNotEnterInstanceMsg(false);
                }
            }
        }

        /// <summary>
        /// Ignored before any match result; otherwise marks every member whose roleId matches as
        /// accepted, so a repeated message changes nothing, and raises the event even when no
        /// member matched.
        /// </summary>
        void HandleMatchAgreeNumMsg(BMatchArgeeAddMsg1074 msg)
        {
            if (m_nMatchResultMemberInfos != null)
            {
                for (int i = 0; i < m_nMatchResultMemberInfos.Length; i++)
                {
                    if (msg.agreeRoleId == m_nMatchResultMemberInfos[i].roleId)
                    {
                        m_nMatchResultMemberInfos[i].accepted = true;
                    }
                }
                if (EventUpdateAgreeNumMsg != null)
                {
                    EventUpdateAgreeNumMsg(m_nMatchResultMemberInfos);
                }
            }
        }

        /// <summary>
        /// 专门处理断掉网络情况
        /// </summary>
        public void HandleBCancelMatch()
        {
            // Clears matching state, closes the matching window and also runs ExitInstance, so a
            // cancel or disconnect leaves any current instance state as well.
            m_eCurMatchTargetType = E_MatchTargetType.None;
            m_eCurMatchStateType = E_MatchStateType.None;
            ShowOrCloseMainInstanceMatching(false);
            ExitInstance();
            if (m_iMoudlePlay.UIInstanceMatchCDConfirm.IsShowing) m_iMoudlePlay.UIInstanceMatchCDConfirm.Close();
            if (m_iMoudlePlay.LadderTeamMatchLoadingLogic.IsShowing)
            {
                m_iMoudlePlay.LadderTeamMatchLoadingLogic.Close();
            }

            // Only the presence of the delegate on the main window is checked here before it is
            // called.
            if (m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive != null)
            {
                m_iMoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }

            if (EventRefreshMatchState != null)
            {
                EventRefreshMatchState();
            }
        }

        /// <summary>
        /// 处理取消匹配消息
        /// </summary>
        /// <param name="msg"></param>
        void HandleBCancelMatchMsg(BCancelMatchMsg417 msg)
        {
            // Server cancel messages carry no data used here and share the disconnect reset.
            HandleBCancelMatch();
        }

        /// <summary>
        /// 处理敌对队伍信息消息
        /// </summary>
        /// <param name="msg"></param>
        void HandleBEnemyTeamInfoMsg(BEnemyTeamInfoMsg420 msg)
        {
            // Each message replaces the previous enemy data, and the main window's enemy list is
            // refreshed from it.
            m_enemyTeamInfo = new CEnemyTeamInfo(msg, m_iMoudlePlay);
            if (m_enemyTeamInfo != null)
            {
                m_iMoudlePlay.UIMainWnd.RefreshEnemyTeamList(m_enemyTeamInfo.EnemyTeamMemberInfoList);
            }
            if (EventRefreshEnemyTeamInfo != null)
            {
                EventRefreshEnemyTeamInfo();
            }
        }

        void HandleBEnterInstanceMsg(BEnterInstanceMsg421 msg)
        {
            // Converts the relative remainTime into an absolute end tick and clears matching
            // state, because entering ends the match flow.
            m_nInstanceId = msg.instanceId;
            m_eInstanceStateType = (E_InstanceStateType)msg.state;
            m_eInstanceType = (E_InstanceType)msg.type;
            m_nInstanceEndTime = msg.remainTime + CTools.TickCount();
            m_nRemainInvadeTime = msg.remainInvadeTime;
            m_eCurMatchTargetType = E_MatchTargetType.None;
            m_eCurMatchStateType = E_MatchStateType.None;
            ShowOrCloseMainInstanceMatching(false);
            // The main instance window is created on first entry and reused afterwards.
            if (m_InstanceMainWndLogic == null)
                m_InstanceMainWndLogic = new UiInstanceMainWndLogic(m_iMoudlePlay);
            m_InstanceMainWndLogic.Open();
            if (EventRefreshMatchState != null)
            {
                EventRefreshMatchState();
            }
            if (EventRefreshInstanceInfo != null)
            {
                EventRefreshInstanceInfo();
            }
            isAddFriend = false;
            // If the world is already loaded team follow is refreshed now; otherwise it waits for
            // the self-enter-scene event. Removing before adding keeps at most one subscription
            // when enter messages repeat.
            if (aMoudlePlay.World.IsWorldLoaded)
            {
                RefreshTeamFollow();
            }
            else
            {
                aMoudlePlay.World.EventSelfEnterScene -= RefreshTeamFollow;
                aMoudlePlay.World.EventSelfEnterScene += RefreshTeamFollow;
            }
        }

        /// <summary>
        /// Unsubscribes itself first so a deferred call runs once per subscription.
        /// </summary>
        void RefreshTeamFollow()
        {
            aMoudlePlay.World.EventSelfEnterScene -= RefreshTeamFollow;
            if (null != aMoudlePlay.TeamLogic && aMoudlePlay.TeamLogic.IsHaveTeam())
            {
                aMoudlePlay.TeamLogic.MyTeamInfo.RefreshTeamFollow();
            }
        }


        void HandleBUpdateInstanceStateMsg(BUpdateInstanceStateMsg423 msg)
        {
            // Shows a notice when state changes from Invadeing to 1 while the team's target is not
            // invade; the check reads the old state, so it must stay before the assignment.
            if (E_InstanceStateType.Invadeing == m_eInstanceStateType && 1 == msg.state &&
                E_TeamTarget.E_Invade != m_iMoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget.Type)
            {
                m_iMoudlePlay.ShowNotice(90090726, (int)RENLABEX.Ui.UiMainNoticeLogic.ENoticeType.Normal);
            }

            m_eInstanceStateType = (E_InstanceStateType)msg.state;

            // Enemy data is kept only while invading; any other state clears it and empties the
            // enemy list on the main window.
            if (E_InstanceStateType.Invadeing != m_eInstanceStateType)
            {
                m_enemyTeamInfo = null;
                m_iMoudlePlay.UIMainWnd.RefreshEnemyTeamList(null);
            }
            if (EventRefreshInstanceInfo != null)
            {
                EventRefreshInstanceInfo();
            }
            // State 3 closes the quick-use panel when that logic exists.
            if (msg.state == 3)
            {
                if (m_iMoudlePlay.LogicQuickUse != null)
                    m_iMoudlePlay.LogicQuickUse.CloseQuickUse();
            }
        }

        /// <summary>
        /// Enemy data is cleared first. Acupuncture results open their own window and stop there;
        /// success opens the finish window with whatever model HandleInstanceResultFinishParamMsg
        /// set; failure opens the invade fail window for invade teams, or the finish window with a
        /// model built from a null message.
        /// </summary>
        void HandleBInstanceResultMsg(BInstanceResultMsg422 msg)
        {
            m_enemyTeamInfo = null;
            m_iMoudlePlay.UIMainWnd.RefreshEnemyTeamList(null);
            if (msg.instanceType == (int)E_InstanceType.Acupuncture)
            {
                OpenAcupunctureResultWindow();
                return;
            }

            if (msg.result)
            {
                OpenInstanceResultWindow();
            }
            else
            {
                if (m_iMoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget.Type == E_TeamTarget.E_Invade)
                {
                    // The relive window is closed before the fail window opens.
                    if (m_iMoudlePlay.FightLogic.ReliveLogic != null)
                        if (m_iMoudlePlay.FightLogic.ReliveLogic.IsShowing)
                        {
                            m_iMoudlePlay.FightLogic.ReliveLogic.Close();
                        }
                    if (m_InstanceInvadeResultFailLogic == null)
                        m_InstanceInvadeResultFailLogic = new UiInstanceInvadeResultFailLogic(m_iMoudlePlay);
                    m_InstanceInvadeResultFailLogic.Open();
                }
                else
                {
                    if (m_InstanceResultFinishLogic == null)
                        m_InstanceResultFinishLogic = new UiInstanceResultFinishLogic(m_iMoudlePlay);
                    // Replaces any earlier model with one built from a null message and the
                    // current instance id.
                    m_InstanceResultFinishLogic.SetInstanceResultModel(new InstanceResultModel(null, InstanceId));
                    m_InstanceResultFinishLogic.Open();
                }
            }
        }
        /// <summary>
        /// Opens with the model already set by the drop-items handler, if it has arrived.
        /// </summary>
        void OpenAcupunctureResultWindow()
        {
            if (m_AcupunctureResultFinishLogic == null)
                m_AcupunctureResultFinishLogic = new UiAcupunctureResultFinishLogic(m_iMoudlePlay);
            m_AcupunctureResultFinishLogic.Open();
        }
        void OpenInstanceResultWindow()
        {
            if (m_InstanceResultFinishLogic == null)
                m_InstanceResultFinishLogic = new UiInstanceResultFinishLogic(m_iMoudlePlay);
            m_InstanceResultFinishLogic.Open();
        }
        /// <summary>
        /// A false result leaves all instance state unchanged.
        /// </summary>
        void HandleSQuitInstanceResultMsg(SQuitInstanceResultMsg425 msg)
        {
            if (msg.result)
            {
                ExitInstance();
            }
        }

        /// <summary>
        /// Resets instance state to None and id to 0, which makes IsInInstance false, clears enemy
        /// data and closes showing windows. The finish and fail window references are dropped so
        /// later results create new ones; the main and acupuncture windows are kept. If the
        /// lost-ark fight window is open it is closed and the small map is reopened.
        /// </summary>
        void ExitInstance()
        {
            m_eInstanceStateType = E_InstanceStateType.None;
            m_nInstanceId = 0;
            m_enemyTeamInfo = null;
            m_iMoudlePlay.UIMainWnd.RefreshEnemyTeamList(null);
            if (m_InstanceMainWndLogic != null && m_InstanceMainWndLogic.IsShowing)
            {
                m_InstanceMainWndLogic.Close(EInstanceMainWndType.Default);
            }
            if (m_InstanceResultFinishLogic != null && m_InstanceResultFinishLogic.IsShowing)
            {
                m_InstanceResultFinishLogic.Close();
            }
            m_InstanceResultFinishLogic = null;
            if (m_InstanceInvadeResultFailLogic != null && m_InstanceInvadeResultFailLogic.IsShowing)
            {
                m_InstanceInvadeResultFailLogic.Close();
            }
            if (null != AcupunctureResultFinishLogic && AcupunctureResultFinishLogic.IsShowing)
            {
                AcupunctureResultFinishLogic.Close();
            }
            if (null != m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic && m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic.IsShowing)
            {
                m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkFightLogic.Close();
                m_iMoudlePlay.LogicRaidersLostArk.OpenSmallMap();
            }
            if (null != m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkResultLogic && m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkResultLogic.IsShowing)
            {
                m_iMoudlePlay.LogicRaidersLostArk.CUiRaidersLostArkResultLogic.Close();
            }
            m_InstanceInvadeResultFailLogic = null;
        }

        /// <summary>
        /// Only relays that every matched player agreed.
        /// </summary>
        void HandleBAllMatcherAgreeMsg(BAllMatcherAgreeMsg432 msg)
        {
            if (EventRefreshInstanceMatchingOK != null)
            {
                EventRefreshInstanceMatchingOK();
            }
        }

        /// <summary>
        /// Each update replaces the stored progress with the boss, key and box states from the
        /// message.
        /// </summary>
        void HandleSInstanceProgessStateUpdateMsg(SInstanceProgessStateUpdateMsg480 msg)
        {
            m_InstanceProgressInfo = new CInstanceInvadeProgressInfo(msg.bossState, msg.keyState, msg.boxState);
            if (EventRefreshInstanceInvadeProgress != null)
            {
                EventRefreshInstanceInvadeProgress(m_InstanceProgressInfo);
            }
        }

        /// <summary>
        /// Failed checks leave the previous list untouched. On success the list is reused, cleared
        /// and rebuilt with one entry per instance id; a null id list leaves it empty. The event
        /// carries the checked group id.
        /// </summary>
        void HandleSInstanceGroupMatchDifficultyMsg(SInstanceCheckStateMsg682 msg)
        {
            if (!msg.checkResult)
            {
                return;
            }
            if (m_ltOpenInstanceDifficulty == null)
            {
                m_ltOpenInstanceDifficulty = new List<CInstanceOpenInfo>();
            }
            if (m_ltOpenInstanceDifficulty.Count > 0)
            {
                m_ltOpenInstanceDifficulty.Clear();
            }
            if (msg.instanceId != null)
            {
                int i = msg.instanceId.Count;
                for (int j = 0; j < i; j++)
                {
                    CInstanceOpenInfo info = new CInstanceOpenInfo();
                    info.SetUp(msg.instanceId[j]);
                    m_ltOpenInstanceDifficulty.Add(info);
                }
            }
            if (EventRefreshMatchDifficultyInfo != null)
            {
                EventRefreshMatchDifficultyInfo(msg.instanceGroupId);
            }
        }

        /// <summary>
        /// Keeps the message's list; nothing else in this class reads it.
        /// </summary>
        void InstanceOpenNewMsg1093(SInstanceOpenNewMsg1093 obj)
        {
            aInstanceOpenNewInfo = obj.openInfo;
        }

        /// <summary>
        /// Group ids with reward red points, assigned straight from the last box red-point message.
        /// </summary>
        List<int> m_ltInstanceGroupRewardRedPoint;
        /// <summary>
        /// Instance ids with unclaimed first-pass rewards; HandleInstanceFirstRewardMsg removes ids
        /// from this same list as rewards are claimed.
        /// </summary>
        List<int> m_ltInstanceFirstRewardRedPoint;

        /// <summary>
        /// Replaces both red-point lists, notifies listeners, then recomputes the chapter red
        /// points.
        /// </summary>
        void HandleInstanceBoxRedPointMsg(SInstanceBoxRedPointMsg1632 msg)
        {
            m_ltInstanceGroupRewardRedPoint = msg.instanceGroupId;
            m_ltInstanceFirstRewardRedPoint = msg.rewardInstanceIds;
            if (EventInstanceBoxRedPoint != null)
            {
                EventInstanceBoxRedPoint();
            }
            aMoudlePlay.LogicRedPoint.UpdateChapterRedPointStateNew();
        }

        /// <summary>
        /// Updates the matching difficulty entry in place if the difficulty list holds it, then
        /// raises the refresh event with the instance id in every case.
        /// </summary>
        void HandleInstanceBoxResultMsg(SInstanceBoxResultMsg1634 msg)
        {
            if (OpenInstanceDifficultyList != null)
            {
                var model = OpenInstanceDifficultyList.Find(p => p.nInstanceId == msg.data.instanceId);
                if (model != null)
                {
                    model.SetUp(msg.data);
                }
            }
            if (EventInstanceGetBoxRewardRefresh != null)
            {
                EventInstanceGetBoxRewardRefresh(msg.data.instanceId);
            }
        }

        /// <summary>
        /// For regular instances the id leaves the red-point list, the difficulty entry is marked
        /// HadGet and chapter red points are recomputed; any other type value plus one is cast to
        /// E_NewTrialType and the trial reward is marked Got.
        /// </summary>
        void HandleInstanceFirstRewardMsg(message.SFirstPassReward2466 msg)
        {
            if (msg.instanceType == (int)E_InstanceType.Instance)
            {
                if (m_ltInstanceFirstRewardRedPoint != null && m_ltInstanceFirstRewardRedPoint.Contains(msg.instacneId))
                {
                    m_ltInstanceFirstRewardRedPoint.Remove(msg.instacneId);
                }
                if (OpenInstanceDifficultyList != null)
                {
                    var model = OpenInstanceDifficultyList.Find(p => p.nInstanceId == msg.instacneId);
                    if (model != null)
                    {
                        model.SetFirstRewardState(E_InstanceFirstRewardState.HadGet);
                    }
                }
                if (EventInstanceGetFirstRewardRefresh != null)
                {
                    EventInstanceGetFirstRewardRefresh();
                }
                aMoudlePlay.LogicRedPoint.UpdateChapterRedPointStateNew();
            }
            else
            {
                aMoudlePlay.NewTrialLogic.ChangeTrialRewardStaus((E_NewTrialType)msg.instanceType + 1, msg.instacneId, E_TrialRewardStaus.Got);
                if (EventGotFirstRewardRefresh != null)
                {
                    EventGotFirstRewardRefresh();
                }
            }
        }
        #endregion
        #endregion
        #region 内部逻辑
        /// <summary>
        /// Reads "threshold:grade" pairs separated by commas from the world's pass_grade and
        /// returns the grade of the first pair whose threshold is -1 or not below atime; "0"
        /// entries and malformed pairs are skipped, and 0 is returned when none match. With
        /// "60:3,120:2,-1:1", atime 90 gives 2 and 200 gives 1. A non-numeric threshold or grade
        /// makes int.Parse throw.
        /// </summary>
        public int GetPassGrade(float atime)
        {
            string[] myData = m_iMoudlePlay.World.DatWorldTemplate.pass_grade.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (myData.Length != 0)
            {
                for (int i = 0; i < myData.Length; i++)
                {
                    if (myData[i] != "0")
                    {
                        string[] _splits = myData[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (_splits.Length == 2)
                        {
                            if (_splits[0] == "-1" || atime <= int.Parse(_splits[0]))
                            {
                                return int.Parse(_splits[1]);
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Opening goes through the lazy property, so the window is created on first show; closing
        /// needs no creation.
        /// </summary>
        void ShowOrCloseMainInstanceMatching(bool isNeedShow)
        {
            if (isNeedShow)
            {
                if (!MainInstanceMatchingLogic.IsShowing)
                {
                    MainInstanceMatchingLogic.Open();
                }
            }
            else
            {
                if (MainInstanceMatchingLogic != null && MainInstanceMatchingLogic.IsShowing)
                {
                    MainInstanceMatchingLogic.Close();
                }
            }
        }

        //判断roleId是不是我的敌人
        public bool IsMyTeamEnemy(int roleId)
        {
            // Compares roleId against each enemy member's nSpriteID; returns false when no enemy
            // data is held.
            if (m_enemyTeamInfo == null) return false;
            if (m_enemyTeamInfo.EnemyTeamMemberInfoList == null) return false;
            for (int i = 0; i < m_enemyTeamInfo.EnemyTeamMemberInfoList.Count; i++)
            {
                CTeamMemberInfo memberInfo = m_enemyTeamInfo.EnemyTeamMemberInfoList[i];
                if (memberInfo != null && memberInfo.nSpriteID == roleId) return true;
            }
            return false;
        }

        /// <summary>
        /// 是否存在副本
        /// </summary>
        /// <returns></returns>
        public bool IsExistInstance(int nInstanceId)
        {
            // Compares against nID of the group list entries, which are group ids, so the argument
            // is matched as a group id.
            if (m_lOpenInstanceIdList != null && m_lOpenInstanceIdList.Count > 0)
            {
                for (int i = 0; i < m_lOpenInstanceIdList.Count; i++)
                {
                    if (m_lOpenInstanceIdList[i].nID == nInstanceId)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns null when the config has no entry for the id.
        /// </summary>
        public InstanceData GetInstanceDataById(int instanceID)
        {
            InstanceData instanceData = null;
            if (AData<InstanceData>.Dict.TryGetValue(instanceID, out instanceData))
            {
                return instanceData;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the group config has no entry for the id.
        /// </summary>
        public InstanceGroupData GetInstanceGroupDataById(int groupId)
        {
            InstanceGroupData instanceGroupData = null;
            if (AData<InstanceGroupData>.Dict.TryGetValue(groupId, out instanceGroupData))
            {
                return instanceGroupData;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, or null for groups that are not open.
        /// </summary>
        public int[] GetOpenedInstancesByGourpId(int _GroupId)
        {
            if (dic_AllInstances.ContainsKey(_GroupId))
            {
                return dic_AllInstances[_GroupId];
            }
            return null;
        }

        /// <summary>
        /// False when the group is not open or the id is not among its enterable instances.
        /// </summary>
        public bool CheckInstanceOpened(int _GroupId, int _instanceId)
        {
            int[] dic = GetOpenedInstancesByGourpId(_GroupId);
            if (dic != null)
            {
                for (int i = 0; i < dic.Length; i++)
                {
                    if (dic[i] == _instanceId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the open group with the highest open_level, then its instance with the highest
        /// difficulty_level; with &gt;= a later tie wins in enumeration order. Negative levels
        /// never pass the first comparison from 0. With no open group both outputs are 0.
        /// </summary>
        public void GetTopOpenedInstance(out int _OGroupId, out int _OInstanceId)
        {
            var enumerator = dic_AllInstances.GetEnumerator();
            int nOpenLevel = 0;
            int nGroupId = 0;
            while (enumerator.MoveNext())
            {
                var _GroupId = enumerator.Current.Key;
                InstanceGroupData _GroupData;
                if (AData<InstanceGroupData>.Dict.TryGetValue(_GroupId, out _GroupData))
                {
                    if (_GroupData.open_level >= nOpenLevel)
                    {
                        nOpenLevel = _GroupData.open_level;
                        nGroupId = _GroupId;
                    }
                }
            }
            int nDifficultLevel = 0;
            int nInstanceId = 0;
            var _instanceID = GetOpenedInstancesByGourpId(nGroupId);
            if (_instanceID != null)
            {
                for (int i = 0; i < _instanceID.Length; i++)
                {
                    InstanceData _InstanceData;
                    if (AData<InstanceData>.Dict.TryGetValue(_instanceID[i], out _InstanceData))
                    {
                        if (_InstanceData.difficulty_level >= nDifficultLevel)
                        {
                            nDifficultLevel = _InstanceData.difficulty_level;
                            nInstanceId = _instanceID[i];
                        }

                    }
                }
            }
            _OGroupId = nGroupId;
            _OInstanceId = nInstanceId;
        }

        /// <summary>
        /// Best pass-time records by instance id, filled by login pushes and by successful
        /// drop-item results.
        /// </summary>
        Dictionary<int, CInstanceHistoryRecord> m_dicInstanceHistoryRecord = new Dictionary<int, CInstanceHistoryRecord>();

        /// <summary>
        /// Returns null for instances with no record yet.
        /// </summary>
        public CInstanceHistoryRecord GetInstanceHistoryRecord(int nInstanceID)
        {
            if (m_dicInstanceHistoryRecord.ContainsKey(nInstanceID))
            {
                return m_dicInstanceHistoryRecord[nInstanceID];
            }
            return null;
        }

        /// <summary>
        /// Inside a team a two-button box opens and confirm leaves the team before running the
        /// callback; outside a team the confirm callback runs at once and no box is shown.
        /// </summary>
        public void GoToAloneInstance(RENLABEX.Ui.UiMessageBoxLogic.DelegateBtnCallBack _callConfirm, RENLABEX.Ui.UiMessageBoxLogic.DelegateBtnCallBack _callCancel = null)
        {
            if (m_iMoudlePlay.TeamLogic.IsHaveTeam())
            {
                UiMessageBoxLogic messageBoxLogic = new UiMessageBoxLogic();
                UiMessageBoxLogic.DelegateBtnCallBack exitTeamAndConfirm = delegate()
                {
                    m_iMoudlePlay.TeamLogic.ExitTeam();
                    if (_callConfirm != null)
                        _callConfirm();
                };
                messageBoxLogic.HoldTop = true;
                messageBoxLogic.OpenForLeftAndRightBtn(90095928, 90095927, 90090047, 90090046, _callCancel, exitTeamAndConfirm, true);
            }
            else
            {
                if (_callConfirm != null)
                    _callConfirm();
            }
        }
        #region 副本记录
        /// <summary>
        /// 打开副本记录
        /// </summary>
        public void OpenInstanceRecordWindow()
        {
            // Opens at the record id of the last record message, or 0 when none has arrived.
            if (aBInstanceRefRecordMsg945 != null)
            {
                InstanceRecordLogic.Open(aBInstanceRefRecordMsg945.recordId);
            }
            else
            {
                InstanceRecordLogic.Open(0);
            }

        }

        /// <summary>
        ///  打开副本记录 用户入口
        /// </summary>
        public void OpenInstanceRecordWindow(int _GroupId)
        {
            // Opens the record window at the given id directly.
            InstanceRecordLogic.Open(_GroupId);
        }

        /// <summary>
        /// Dead gives a fixed text; Win_Pass formats the used time; Win_Ref adds the reference time
        /// only when it is above 0 and otherwise matches Win_Pass; any other record type returns an
        /// empty string.
        /// </summary>
        string GetThirdText(BInstanceRefRecordMsg945 _msg)
        {
            string thirdText = "";
            if (_msg.recordType == (int)UiInstanceRecordLogic.VictoryType.Dead)
            {
                thirdText = string.Format(CTools.GetTextByStrID(90052148));
            }
            else if (_msg.recordType == (int)UiInstanceRecordLogic.VictoryType.Win_Pass)
            {
                string Time = CTools.Get00_00TimeFormatBySeconds(_msg.useTime);
                thirdText = string.Format(CTools.GetTextByStrID(90052144), Time);
            }
            else if (_msg.recordType == (int)UiInstanceRecordLogic.VictoryType.Win_Ref)
            {
                string Time = CTools.Get00_00TimeFormatBySeconds(_msg.useTime);
                if (_msg.refTime > 0)
                {
                    string RefTime = CTools.Get00_00TimeFormatBySeconds(_msg.refTime);
                    thirdText = string.Format(CTools.GetTextByStrID(90052147), Time, RefTime);
                }
                else
                {
                    thirdText = string.Format(CTools.GetTextByStrID(90052144), Time);
                }
            }
            return thirdText;
        }

        /// <summary>
        /// Last record message received, kept for OpenInstanceRecordWindow.
        /// </summary>
        BInstanceRefRecordMsg945 aBInstanceRefRecordMsg945;

        /// <summary>
        /// Builds a notice of up to four lines joined by newlines: outcome with group and
        /// difficulty name, leader, member names, then the record text. When memberName is null the
        /// record text moves to the third line and the fourth is skipped, so it appears once.
        /// </summary>
        void HandleBInstanceRefRecordMsg(BInstanceRefRecordMsg945 _msg)
        {
            aBInstanceRefRecordMsg945 = _msg;
            string allContent = "";
            string firstText = "";
            //第一行根据副本服类型来
            if ((int)UiInstanceRecordLogic.VictoryType.Dead == _msg.recordType)
            {
                firstText = CTools.GetTextByStrID(90052141);
            }
            else if ((int)UiInstanceRecordLogic.VictoryType.Win_Pass == _msg.recordType)
            {
                firstText = CTools.GetTextByStrID(90052142);
            }
            else if ((int)UiInstanceRecordLogic.VictoryType.Win_Ref == _msg.recordType)
            {
                firstText = CTools.GetTextByStrID(90052145);
            }

            //获取副本名称
            string GroupName = "";
            string LevelName = "";
            InstanceGroupData _groupdata;
            if (AData<InstanceGroupData>.Dict.TryGetValue(_msg.instanceGroupId, out _groupdata))
            {
                GroupName = CTools.GetTextByStrID(_groupdata.instance_group_name);
            }
            InstanceData _instancedata;
            if (AData<InstanceData>.Dict.TryGetValue(_msg.instanceId, out _instancedata))
            {
                LevelName = CTools.GetTextByStrID(_instancedata.difficulty_name);
            }
            // Group and difficulty names stay empty when their config entry is missing, and the
            // template is still formatted.
            string GroupLevel = string.Format(CTools.GetTextByStrID(90094780), GroupName, LevelName); // 完成副本【x-D难度x】
            allContent = string.Format(firstText, GroupLevel);

            //第二行
            string leaderName = "";
            // A non-empty union name selects the template that shows it with the leader's name;
            // otherwise only the leader's name is used.
            if (!string.IsNullOrEmpty(_msg.leaderUnionName))
            {
                leaderName = string.Format(CTools.GetTextByStrID(90052143), _msg.leaderUnionName, _msg.leaderName);
            }
            else
            {
                leaderName = string.Format(CTools.GetTextByStrID(90052146), _msg.leaderName);
            }
            bool needRecordText = true;
            if (!string.IsNullOrEmpty(leaderName))
            {
                allContent += "\n" + leaderName;
            }
            //第三行
            string thirdText = "";
            if (_msg.memberName != null)
            {
                string names = "";
                // Names are joined with the same separator the code uses, none after the last:
                // "A", "B", "C" become "A、B、C"; an empty list gives an empty line that is skipped.
                for (int i = 0; i < _msg.memberName.Count; i++)
                {
                    names += _msg.memberName[i];
                    if (i < _msg.memberName.Count - 1)
                    {
                        names +="、";
                    }
                }
                thirdText = names;
            }
            else
            {
                thirdText = GetThirdText(_msg);
                needRecordText = false;
            }
            if (!string.IsNullOrEmpty(thirdText))
            {
                allContent += "\n" + thirdText;
            }
            //第四行根据副本服类型来
            string recordText = "";
            if (needRecordText)
            {
                recordText = GetThirdText(_msg);
            }
            if (!string.IsNullOrEmpty(recordText))
            {
                allContent += "\n" + recordText;
            }

            // Shown as a Record_World notice through the module's record notice window.
            RENLABEX.Ui.RecordNoticeClass recordNoticeClass = new RENLABEX.Ui.RecordNoticeClass();
            recordNoticeClass.m_RecordNotice = RENLABEX.Ui.RecordNotice.Record_World;
            recordNoticeClass.m_strContent = allContent;
            m_iMoudlePlay.InstanceRecordNoticeLogic.Open(recordNoticeClass);
        }
        #endregion
        /// <summary>
        /// The token countdown advances before the base update each frame.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            SetTheTokeTimeShow();
            base.Update(fDeltaTime);
        }
        /// <summary>
        /// 获得具体副本首次奖励领取状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public E_InstanceFirstRewardState GetRewardState(int id)
        {
            // None when no difficulty list is held or the id is not in it.
            if (OpenInstanceDifficultyList != null)
            {
                var model = OpenInstanceDifficultyList.Find(p => p.nInstanceId == id);
                if (model != null)
                {
                    return model.nInstanceFirstRewardState;
                }
            }
            return E_InstanceFirstRewardState.None;
        }
        /// <summary>
        /// 判断这个副本组里面是否有首通奖励
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public bool IsHaveGroupFirstReward(int groupId)
        {
            // True as soon as any unclaimed first-reward instance belongs to the group by its
            // config; ids without config are skipped.
            if (ltInstanceFirstRewardRedPoint != null && ltInstanceFirstRewardRedPoint.Count > 0)
            {
                for (int i = 0; i < ltInstanceFirstRewardRedPoint.Count; ++i)
                {
                    InstanceData _instancedata;
                    if (AData<InstanceData>.Dict.TryGetValue(ltInstanceFirstRewardRedPoint[i], out _instancedata))
                    {
                        if (_instancedata.belong_group_id == groupId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region 变量
        /// <summary>
        /// 副本匹配状态类型
        /// </summary>
        public E_MatchTargetType CurMatchTargetType { get { return m_eCurMatchTargetType; } }
        /// <summary>
        /// 副本匹配环境状态
        /// </summary>
        public E_MatchStateType CurMatchStateType { get { return m_eCurMatchStateType; } }
        /// <summary>
        /// 副本匹配难度类型
        /// </summary>
        public int MatchingDiffId { get { return m_nMatchingDiffId; } }
        /// <summary>
        /// 副本匹配难度类型
        /// </summary>
        public int MatchingInstanceId { get { return m_nMatchingInstanceId; } }
        /// <summary>
        /// 入侵类型
        /// </summary>
        public E_InvadeType InvadeType { get { return m_eInvadeType; } }

        /// <summary>
        /// Same list object that HandleSOpenedInstanceGroupListMsg refills.
        /// </summary>
        public List<CInvadeSwitchModel> OpenInstanceIdList { get { return m_lOpenInstanceIdList; } }

        /// <summary>
        /// 当前副本参与人数
        /// </summary>
        public int MatchInstancePlayerNumCount { get { return m_nMatchInstancePlayerNum; } }

        /// <summary>
        /// 匹配团队成员的信息
        /// </summary>
        public CMatchResultMemberInfo[] MatchResultMemberInfos
        {
            // Null until the first match result; the array is replaced for each new match.
            get
            {
                return m_nMatchResultMemberInfos;
            }
        }

        /// <summary>
        /// 当前是否在副本中
        /// </summary>
        public bool IsInInstance
        {
            // Needs both a non-None state and the Instance type, so other instance types, such as
            // acupuncture, report false.
            get
            {
                if (this.InstanceStateType != E_InstanceStateType.None &&
                    this.InstanceType == E_InstanceType.Instance)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 副本Id
        /// </summary>
        public int InstanceId
        {
            get
            {
                return m_nInstanceId;
            }
        }
        /// <summary>
        /// 副本状态
        /// </summary>
        public E_InstanceStateType InstanceStateType
        {
            get
            {
                return m_eInstanceStateType;
            }
        }

        /// <summary>
        /// 副本类型
        /// </summary>
        public E_InstanceType InstanceType
        {
            get
            {
                return m_eInstanceType;
            }
        }

        /// <summary>
        /// 敌对队伍成员列表
        /// </summary>
        public CEnemyTeamInfo EnemyTeamInfo
        {
            get
            {
                return m_enemyTeamInfo;
            }
        }
        /// <summary>
        /// 副本首通奖励红点组信息
        /// </summary>
        public List<int> ltInstanceGroupRewardRedPoint { get { return m_ltInstanceGroupRewardRedPoint; } }
        /// <summary>
        /// 副本首通奖励红点节点
        /// </summary>
        public List<int> ltInstanceFirstRewardRedPoint { get { return m_ltInstanceFirstRewardRedPoint; } }

        /// <summary>
        /// Replaced on each progress message; null before the first one.
        /// </summary>
        public CInstanceInvadeProgressInfo InstanceProgressInfo { get { return m_InstanceProgressInfo; } }
        /// <summary>
        /// 副本主窗体
        /// </summary>
        public UiInstanceMainWndLogic InstanceMainWndLogic
        {
            // Created on first access and kept until Release.
            get
            {
                if (m_InstanceMainWndLogic == null)
                {
                    m_InstanceMainWndLogic = new UiInstanceMainWndLogic(m_iMoudlePlay);
                }
                return m_InstanceMainWndLogic;
            }
        }

        /// <summary>
        /// 通关获取副本掉落物品界面
        /// </summary>
        public UiInstanceResultFinishLogic InstanceResultFinishLogic { get { return m_InstanceResultFinishLogic; } }

        /// <summary>
        /// 锻体界面
        /// </summary>
        public UiAcupunctureResultFinishLogic AcupunctureResultFinishLogic { get { return m_AcupunctureResultFinishLogic; } }
        /// <summary>
        /// 失败界面
        /// </summary>
        public UiInstanceInvadeResultFailLogic InstanceInvadeResultFailLogic { get { return m_InstanceInvadeResultFailLogic; } }
        /// <summary>
        /// 匹配窗口
        /// </summary>
        public UiMainInstanceMatchingLogic MainInstanceMatchingLogic
        {
            get
            {
                // Created on first access; ShowOrCloseMainInstanceMatching opens it through this
                // property.
                if (m_uiMainInstanceMatchingLogic == null)
                {
                    m_uiMainInstanceMatchingLogic = new UiMainInstanceMatchingLogic(m_iMoudlePlay);
                }
                return m_uiMainInstanceMatchingLogic;
            }
        }
        /// <summary>
        /// 副本记录（通天塔等）
        /// </summary>
        public RENLABEX.Ui.UiInstanceRecordLogic InstanceRecordLogic
        {
            get
            {
                // Created on first access; Release does not close or drop it.
                if (m_InstanceRecordLogic == null)
                {
                    m_InstanceRecordLogic = new UiInstanceRecordLogic(m_iMoudlePlay);
                }
                return m_InstanceRecordLogic;
            }
        }
        /// <summary>
        /// 副本通知
        /// </summary>
        UiInstanceRecordNoticeLogic InstanceRecordNoticeLogic;
        /// <summary>
        /// 所开启副本组的难度列表
        /// </summary>
        public List<CInstanceOpenInfo> OpenInstanceDifficultyList
        {
            // Null until the first successful difficulty check.
            get
            {
                return m_ltOpenInstanceDifficulty;
            }
        }

        #region 副本通关奖励
        /// <summary>
        /// Raised after each box red-point message, before chapter red points are recomputed.
        /// </summary>
        public Action EventInstanceBoxRedPoint;
        /// <summary>
        /// Carries the instance id from the box result so one box item can be refreshed.
        /// </summary>
        public Action<int/*副本Id*/> EventInstanceGetBoxRewardRefresh;//刷新某个BoxItem
        #endregion

        #region 首通奖励
        /// <summary>
        /// Raised only for regular instance first-pass rewards; other types raise
        /// EventGotFirstRewardRefresh.
        /// </summary>
        public Action EventInstanceGetFirstRewardRefresh;
        #endregion

        #endregion
    }
}
