/*
 * Keeps the client's view of a union instance (boss fights, progress and rewards) in sync with the
 * server. The constructor subscribes ten server responses to handler methods, and Release removes
 * the same ten. Each Req/Request method sends one message and returns; the matching handler later
 * rebuilds the cached state and invokes an optional Action callback so open windows can redraw.
 * UnionInstanceDetail holds the instance list from the list response, and CSimpleUnionInstanceInfo
 * describes one instance, built either from a list entry or from a detail response. Entering an
 * instance opens the fight windows and subscribes a one-shot map-change hook that closes them
 * again.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;
namespace RENLABEX.Game
{
    public class CUnionInstance
    {

        /// <summary>
        /// Instance list from the latest list response; it is created once and then reset and
        /// refilled in place, so references to it stay valid across refreshes.
        /// </summary>
        public UnionInstanceDetail UnionInstanceDetailInfo;
        /// <summary>
        /// Detail of the single instance most recently requested; each detail response replaces it
        /// with a new object, and the reward handler edits it in place.
        /// </summary>
        public CSimpleUnionInstanceInfo UnionInstanceSomeoneDetail;

        #region 数据
        public CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Owner passed to the constructor; this class reads its MoudlePlay and drops the reference
        /// in Release.
        /// </summary>
        private CLogicUnion m_aUnionLogic;
        #endregion

        /// <summary>
        /// Registers every server handler straight away, so a CUnionInstance must be paired with a
        /// Release call, or the handlers keep firing into this object.
        /// </summary>
        public CUnionInstance(CLogicUnion aLogic)
        {
            m_aUnionLogic = aLogic;
            m_iMoudlePlay = aLogic.MoudlePlay;
            ATPackage.Instance.RegistResponseCallback<message.SRspUnionInstanceList1915>((ushort)ProtocolId.Server.SRspUnionInstanceList1915, HandleUnionInstanceList);
            ATPackage.Instance.RegistResponseCallback<message.SRspUnionInstanceDetail1917>((ushort)ProtocolId.Server.SRspUnionInstanceDetail1917, HandleUnionInstanceDetail);
            ATPackage.Instance.RegistResponseCallback<message.SReceiveUnionInstanceReward1919>((ushort)ProtocolId.Server.SReceiveUnionInstanceReward1919, HandleReceiveUnionInstanceRewardResult);
            ATPackage.Instance.RegistResponseCallback<message.SUnionInstanceEmbolden1921>((ushort)ProtocolId.Server.SUnionInstanceEmbolden1921, HandleUnionInstanceEmbolden);
            ATPackage.Instance.RegistResponseCallback<message.SUnionInstanceBossHpMsg1922>((ushort)ProtocolId.Server.SUnionInstanceBossHpMsg1922, HandleUnionInstanceBossHpMsg);
            ATPackage.Instance.RegistResponseCallback<message.SRspUnionInstanceProcessList1924>((ushort)ProtocolId.Server.SRspUnionInstanceProcessList1924, HandleUnionInstanceProcessList);
            ATPackage.Instance.RegistResponseCallback<message.SRspUnionInstanceHurtList1926>((ushort)ProtocolId.Server.SRspUnionInstanceHurtList1926, HandleUnionInstanceHurtList);
            ATPackage.Instance.RegistResponseCallback<message.SUnionInstanceEndMsg1927>((ushort)ProtocolId.Server.SUnionInstanceEndMsg1927, HandleSUnionInstanceEndMsg);
            ATPackage.Instance.RegistResponseCallback<message.SEnterUnionInstance1928>((ushort)ProtocolId.Server.SEnterUnionInstance1928, HandleSEnterUnionInstanceMsg);
            ATPackage.Instance.RegistResponseCallback<message.SKillUnionInstanceBossMsg1964>((ushort)ProtocolId.Server.SKillUnionInstanceBossMsg1964, HandleKillUnionInstanceBossMsg);
        }

        /// <summary>
        /// Unregisters the same ten handlers registered in the constructor, closes the hurt-rank
        /// and detail windows, and drops the cached state.
        /// </summary>
        public void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SRspUnionInstanceList1915>((ushort)ProtocolId.Server.SRspUnionInstanceList1915, HandleUnionInstanceList);
            ATPackage.Instance.UnregistResponseCallBack<message.SRspUnionInstanceDetail1917>((ushort)ProtocolId.Server.SRspUnionInstanceDetail1917, HandleUnionInstanceDetail);
            ATPackage.Instance.UnregistResponseCallBack<message.SReceiveUnionInstanceReward1919>((ushort)ProtocolId.Server.SReceiveUnionInstanceReward1919, HandleReceiveUnionInstanceRewardResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SUnionInstanceEmbolden1921>((ushort)ProtocolId.Server.SUnionInstanceEmbolden1921, HandleUnionInstanceEmbolden);
            ATPackage.Instance.UnregistResponseCallBack<message.SUnionInstanceBossHpMsg1922>((ushort)ProtocolId.Server.SUnionInstanceBossHpMsg1922, HandleUnionInstanceBossHpMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SRspUnionInstanceProcessList1924>((ushort)ProtocolId.Server.SRspUnionInstanceProcessList1924, HandleUnionInstanceProcessList);
            ATPackage.Instance.UnregistResponseCallBack<message.SRspUnionInstanceHurtList1926>((ushort)ProtocolId.Server.SRspUnionInstanceHurtList1926, HandleUnionInstanceHurtList);
            ATPackage.Instance.UnregistResponseCallBack<message.SUnionInstanceEndMsg1927>((ushort)ProtocolId.Server.SUnionInstanceEndMsg1927, HandleSUnionInstanceEndMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SEnterUnionInstance1928>((ushort)ProtocolId.Server.SEnterUnionInstance1928, HandleSEnterUnionInstanceMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SKillUnionInstanceBossMsg1964>((ushort)ProtocolId.Server.SKillUnionInstanceBossMsg1964, HandleKillUnionInstanceBossMsg);

            if (m_UiUnionInstanceHurtWndLogic != null)
            {
                m_UiUnionInstanceHurtWndLogic.Close();
                m_UiUnionInstanceHurtWndLogic = null;
            }

            if (m_uiUnionInstanceDetailLogic != null)
            {
                m_uiUnionInstanceDetailLogic.Close();
                m_uiUnionInstanceDetailLogic = null;
            }

            // Removes the map-change hook before m_iMoudlePlay is nulled, because that is the only
            // object the hook can be removed from.
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.EventChangingMap -= OnEventChangeMap;
            }
            m_iMoudlePlay = null;
            m_aUnionLogic = null;
            UnionInstanceDetailInfo = null;
        }


        private UiUnionInstanceDetailLogic m_uiUnionInstanceDetailLogic;
        /// <summary>
        /// Each window property below is created on first access with the current play module and
        /// then reused, so reading one has the side effect of building it.
        /// </summary>
        public UiUnionInstanceDetailLogic UnionInstanceDetailLogic
        {
            get
            {
                if (m_uiUnionInstanceDetailLogic == null)
                {
                    m_uiUnionInstanceDetailLogic = new UiUnionInstanceDetailLogic(m_iMoudlePlay);
                }

                return m_uiUnionInstanceDetailLogic;
            }
        }

        private UiUnionInstanceMainWndLogic m_UiUnionInstanceMainWndLogic;
        public UiUnionInstanceMainWndLogic UnionInstanceMainWndLogic
        {
            get
            {
                if (m_UiUnionInstanceMainWndLogic == null)
                {
                    m_UiUnionInstanceMainWndLogic = new UiUnionInstanceMainWndLogic(m_iMoudlePlay);
                }

                return m_UiUnionInstanceMainWndLogic;
            }
        }

        private UiUnionInstanceHurtRankLogic m_UiUnionInstanceHurtWndLogic;
        public UiUnionInstanceHurtRankLogic UnionInstanceHurtRankLogic
        {
            get
            {
                if (m_UiUnionInstanceHurtWndLogic == null)
                {
                    m_UiUnionInstanceHurtWndLogic = new UiUnionInstanceHurtRankLogic(m_iMoudlePlay);
                }

                return m_UiUnionInstanceHurtWndLogic;
            }
        }

        private UiUnionInstanceGameOverLogic m_UiUnionInstanceGameOverLogic;
        public UiUnionInstanceGameOverLogic UnionInstanceGameOverLogic
        {
            get
            {
                if (m_UiUnionInstanceGameOverLogic == null)
                {
                    m_UiUnionInstanceGameOverLogic = new UiUnionInstanceGameOverLogic(m_iMoudlePlay);
                }

                return m_UiUnionInstanceGameOverLogic;
            }
        }


        private UiUnionInstanceFightWndLogic m_UiUnionInstanceFightWndLogic;
        public UiUnionInstanceFightWndLogic UnionInstanceFightWndLogic
        {
            get
            {
                if (m_UiUnionInstanceFightWndLogic == null)
                {
                    m_UiUnionInstanceFightWndLogic = new UiUnionInstanceFightWndLogic(m_iMoudlePlay);
                }

                return m_UiUnionInstanceFightWndLogic;
            }
        }

        private UiUnionInstanceMemberProcessLogic m_UiUnionInstanceMemberProcessLogic;
        public UiUnionInstanceMemberProcessLogic UnionInstanceMemberProcessLogic
        {
            get
            {
                if (m_UiUnionInstanceMemberProcessLogic == null)
                {
                    m_UiUnionInstanceMemberProcessLogic = new UiUnionInstanceMemberProcessLogic(m_iMoudlePlay);
                }

                return m_UiUnionInstanceMemberProcessLogic;
            }
        }
        

        /// <summary>
        /// Asks the server for the full instance list; the reply arrives in
        /// HandleUnionInstanceList. It sends nothing when the play module is already gone, for
        /// example after Release.
        /// </summary>
        public void RequestUnionCopyInfo()
        {
            if (m_iMoudlePlay != null)
            {
                message.CReqUnionInstanceList1914 msg = new message.CReqUnionInstanceList1914();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        public System.Action<UnionInstanceDetail> RefreshInstanceMainInfo;
        /// <summary>
        /// Resets the cached detail before filling it, so entries and the in-battle instance from
        /// an older reply cannot survive into the new one.
        /// </summary>
        void HandleUnionInstanceList(message.SRspUnionInstanceList1915 msg)
        {
            if (UnionInstanceDetailInfo == null)
            {
                UnionInstanceDetailInfo = new UnionInstanceDetail();
            }

            UnionInstanceDetailInfo.Reset();
            
            UnionInstanceDetailInfo.SetUpInfo(msg);
            if (RefreshInstanceMainInfo != null)
            {
                RefreshInstanceMainInfo(UnionInstanceDetailInfo);
            }
        }

        /// <summary>
        /// The reply is handled by HandleUnionInstanceDetail. Unlike RequestUnionCopyInfo, this and
        /// the other senders do not check m_iMoudlePlay for null.
        /// </summary>
        public void RequestUnionInstanceDetail(int instanceId)
        {
            message.CReqUnionInstanceDetail1916 msg = new message.CReqUnionInstanceDetail1916();
            msg.instanceId = instanceId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public System.Action<CSimpleUnionInstanceInfo> RefreshInstancePageDetail;
        /// <summary>
        /// Replaces the cached single-instance detail and checks it against the list. If the list
        /// entry with the same id has a different LevelState, the list is stale and a fresh list is
        /// requested. The break sends at most one request per reply.
        /// </summary>
        public void HandleUnionInstanceDetail(message.SRspUnionInstanceDetail1917 msg)
        {
            UnionInstanceSomeoneDetail = new CSimpleUnionInstanceInfo(msg);

            if (UnionInstanceDetailInfo != null && UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList != null)
            {
                for (int i = 0; i < UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList.Count; i++)
                {
                    var info = UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList[i];
                    if (info.InstanceId == UnionInstanceSomeoneDetail.InstanceId && info.LevelState != UnionInstanceSomeoneDetail.LevelState)
                    {
                        RequestUnionCopyInfo();
                        break;
                    }
                }
            }

            // The page callback fires whether or not a list refresh was triggered, so the page
            // redraws from the new detail at once.
            if (RefreshInstancePageDetail != null)
            {
                RefreshInstancePageDetail(UnionInstanceSomeoneDetail);
            }
        }

        /// <summary>
        /// type selects what is claimed and rewardId goes out as processReward; the handler below
        /// treats 1 as one progress box, 2 as the kill reward and 3 as the whole instance.
        /// </summary>
        public void ReceiveUnionInstanceReward(int insId, int type, int rewardId = 0)
        {
            message.CReceiveUnionInstanceReward1918 msg = new message.CReceiveUnionInstanceReward1918();
            msg.instanceId = insId;
            msg.type = type;
            msg.processReward = rewardId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public System.Action<CSimpleUnionInstanceInfo> RefreshCReceiveAward;
        /// <summary>
        /// On success (rst 0) it updates the cached detail only when the reply's instance matches
        /// it. Type 1 records the box id as received; type 2 marks the kill reward taken. The
        /// cached list entry is then marked AlreadyReceivedAward when type is 3, or when the
        /// matching detail has nothing left to claim. The callback fires even on failure and may
        /// receive null.
        /// </summary>
        public void HandleReceiveUnionInstanceRewardResult(message.SReceiveUnionInstanceReward1919 msg)
        {
            if (msg.rst == 0)
            {
                if (UnionInstanceSomeoneDetail != null && msg.instanceId == UnionInstanceSomeoneDetail.InstanceId)
                {
                    if (msg.type == 1)
                    {
                        UnionInstanceSomeoneDetail.m_ltReawardReceived.Add(msg.processReward);
                    }
                    else if (msg.type == 2)
                    {
                        UnionInstanceSomeoneDetail.AwardState = E_AwardState.AlreadyReceivedAward;
                    }
                }
                
                //所有奖励领取完毕，强行修改副本 状态
                if (msg.type == 3 || (UnionInstanceSomeoneDetail != null && msg.instanceId == UnionInstanceSomeoneDetail.InstanceId && !UnionInstanceSomeoneDetail.IsHaveReward() ))
                {
                    // Only the first list entry with this instance id is changed; the others keep
                    // the state from the last list reply.
                    if (UnionInstanceDetailInfo != null && UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList != null)
                    {
                        for (int i = 0; i < UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList.Count; i++)
                        {
                            if (UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList[i].InstanceId == msg.instanceId)
                            {
                                UnionInstanceDetailInfo.m_ltUnionCopyLevelInfoList[i].AwardState = E_AwardState.AlreadyReceivedAward;
                                break;
                            }
                        }
                    }
                }
            }

            if (RefreshCReceiveAward != null)
            {
                RefreshCReceiveAward(UnionInstanceSomeoneDetail);
            }
        }

        /// <summary>
        /// Set from embolden replies and from the enter-instance message; it keeps its old value
        /// when an embolden request fails.
        /// </summary>
        public int EmboldenCount
        {
            get;
            private set;
        }

        public void RequestUnionInstanceEmbolden(int insId)
        {
            message.CUnionInstanceEmbolden1920 msg = new message.CUnionInstanceEmbolden1920();
            msg.instanceId = insId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public System.Action<int> RefreshEmboldenCount;
        /// <summary>
        /// A nonzero rst leaves EmboldenCount unchanged, but the callback still fires with the
        /// current value so the UI can reset.
        /// </summary>
        public void HandleUnionInstanceEmbolden(message.SUnionInstanceEmbolden1921 iMsg)
        {
            if (iMsg.rst == 0)
            {
                EmboldenCount = iMsg.emboldenCount;
            }

            if (RefreshEmboldenCount != null)
            {
                RefreshEmboldenCount(EmboldenCount);
            }
        }

        public float BossHp
        {
            get;
            private set;
        }

        public Action<float> RefreshBossHp;
        /// <summary>
        /// Pushed by the server without a request; every message overwrites BossHp and notifies the
        /// listener.
        /// </summary>
        public void HandleUnionInstanceBossHpMsg(message.SUnionInstanceBossHpMsg1922 iMsg)
        {
            BossHp = iMsg.hp;
            if (RefreshBossHp != null)
            {
                RefreshBossHp(BossHp);
            }
        }

        /// <summary>
        /// Member progress list; it is emptied when a request goes out and refilled when the reply
        /// arrives.
        /// </summary>
        public List<CUnionInstanceMemberInfo> UnionInstanceProcessList;
        /// <summary>
        /// Clears the cached list before sending, so any reader sees an empty list until the reply
        /// replaces it.
        /// </summary>
        public void ReqUnionInstanceProcessList()
        {
            if (UnionInstanceProcessList != null)
            {
                UnionInstanceProcessList.Clear();
            }

            message.CReqUnionInstanceProcessList1923 msg = new message.CReqUnionInstanceProcessList1923();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public Action<List<CUnionInstanceMemberInfo>> RefreshMemberProcessList;
        /// <summary>
        /// Rebuilds the list from the reply and sorts it with ProcessCompare before handing it to
        /// the listener.
        /// </summary>
        void HandleUnionInstanceProcessList(message.SRspUnionInstanceProcessList1924 iMsg)
        {
            if (UnionInstanceProcessList == null)
            {
                UnionInstanceProcessList = new List<CUnionInstanceMemberInfo>();
            }
            UnionInstanceProcessList.Clear();
            for (int i = 0; i < iMsg.processInfo.Count; i++)
            {
                UnionInstanceProcessList.Add(new CUnionInstanceMemberInfo(iMsg.processInfo[i]));
            }
            UnionInstanceProcessList.Sort(ProcessCompare);

            if (RefreshMemberProcessList != null)
            {
                RefreshMemberProcessList(UnionInstanceProcessList);
            }
        }

        /// <summary>
        /// Orders null entries first, then by RolePosition ascending, then RoleLvl, then RoleId.
        /// For example (position 2, level 50) comes before (2, 60), and (2, 60) before (3, 10).
        /// </summary>
        int ProcessCompare(CUnionInstanceMemberInfo x, CUnionInstanceMemberInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    // The level and id tie-breakers run only when the previous keys are equal; a
                    // nonzero result from position or level is returned as is.
                    int retval = x.RolePosition.CompareTo(y.RolePosition);
                    if (retval == 0)
                    {
                        retval = x.RoleLvl.CompareTo(y.RoleLvl);
                        if (retval == 0)
                        {
                            return x.RoleId.CompareTo(y.RoleId);
                        }
                    }
                    return retval;
                }
            }
        }

        /// <summary>
        /// Damage ranking, cleared on request and refilled and sorted by Rank on reply, like the
        /// process list above.
        /// </summary>
        public List<CUnionInstanceMemberInfo> UnionInstanceHurtList;
        public void ReqUnionInstanceHurtList(int insId)
        {
            if (UnionInstanceHurtList != null)
            {
                UnionInstanceHurtList.Clear();
            }
            message.CReqUnionInstanceHurtList1925 msg = new message.CReqUnionInstanceHurtList1925();
            msg.instanceId  = insId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public Action<List<CUnionInstanceMemberInfo>> RefreshUnionInstanceHurtList;
        public void HandleUnionInstanceHurtList(message.SRspUnionInstanceHurtList1926 iMsg)
        {
            if (UnionInstanceHurtList == null)
            {
                UnionInstanceHurtList = new List<CUnionInstanceMemberInfo>();
            }
            UnionInstanceHurtList.Clear();
            for (int i = 0; i < iMsg.hurtInfo.Count; i++)
            {
                UnionInstanceHurtList.Add(new CUnionInstanceMemberInfo(iMsg.hurtInfo[i]));
            }

            // Sorts ascending by Rank, so rank 1 comes first whatever order the server sent.
            UnionInstanceHurtList.Sort((a, b) =>{
                return a.Rank.CompareTo(b.Rank);
            });

            if (RefreshUnionInstanceHurtList != null)
            {
                RefreshUnionInstanceHurtList(UnionInstanceHurtList);
            }
        }

        /// <summary>
        /// Runs when the fight ends: it closes the fight window and any open relive window, then
        /// opens the game-over window with the damage and percentage values from the message.
        /// </summary>
        void HandleSUnionInstanceEndMsg(message.SUnionInstanceEndMsg1927 iMsg)
        {
            if (UnionInstanceFightWndLogic != null)
            {
                UnionInstanceFightWndLogic.Close();
            }
            // The relive window is closed only if it exists and is showing, so it is not left on
            // top of the results.
            if (m_iMoudlePlay.FightLogic.ReliveLogic != null && m_iMoudlePlay.FightLogic.ReliveLogic.IsShowing)
            {
                m_iMoudlePlay.FightLogic.ReliveLogic.Close();
            }

            if (UnionInstanceGameOverLogic != null)
            {
                UnionInstanceGameOverLogic.OpenWithParams(new InstanceGameOver(iMsg.hurt, iMsg.hurtPersent, iMsg.remainPersent));
            }
        }

        /// <summary>
        /// Starts the fight; the server's SEnterUnionInstance1928 reply, handled below, opens the
        /// fight UI.
        /// </summary>
        public void ReqStartUnionInstance(int insId)
        {
            message.CReqStartUnionInstance1945 msg = new message.CReqStartUnionInstance1945();
            msg.instanceId = insId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Handles entry into the instance. It subscribes the map-change hook, stores the embolden
        /// count and end time, and opens the main and fight windows unless time is already up or
        /// the game-over window is showing.
        /// </summary>
        void HandleSEnterUnionInstanceMsg(message.SEnterUnionInstance1928 iMsg)
        {
            // Removing before adding ensures at most one subscription from this method when the
            // enter message arrives more than once.
            m_iMoudlePlay.EventChangingMap -= OnEventChangeMap;
            m_iMoudlePlay.EventChangingMap += OnEventChangeMap;

            EmboldenCount = iMsg.emboldenCount;
            // Integer division by 1000 truncates, so an endTime of 125999 becomes 125. The result
            // is compared against CurServerTime below.
            FightEndTime = (int)(iMsg.endTime / 1000L);
            // When the remaining time is zero or negative, or results are already on screen, the
            // count and end time are still updated but no window opens.
            if (FightEndTime - CGameMaster.Instance.CurServerTime <= 0 || UnionInstanceGameOverLogic.IsShowing)
            {
                return;
            }
            // The residue time passed next is FightEndTime minus the server time; an end of 500 at
            // server time 440 shows 60.
            m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.UnionInstance);
            m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(FightEndTime - CGameMaster.Instance.CurServerTime);
            UnionInstanceFightWndLogic.OpenWithParams(iMsg.instanceId, FightEndTime);
        }

        /// <summary>
        /// End of the current fight in the units of CurServerTime; written only by
        /// HandleSEnterUnionInstanceMsg.
        /// </summary>
        public int FightEndTime;

        /// <summary>
        /// One-shot hook: it unsubscribes itself first, so one enter message closes the instance
        /// windows on the next map change only.
        /// </summary>
        public void OnEventChangeMap()
        {
            m_iMoudlePlay.EventChangingMap -= OnEventChangeMap;
            m_iMoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.UnionInstance);
            if (UnionInstanceFightWndLogic != null && UnionInstanceFightWndLogic.IsShowing)
            {
                UnionInstanceFightWndLogic.Close();
            }
        }

        /// <summary>
        /// Shows a display-only family chat line built from a text id formatted with the killer and
        /// boss names; nothing is sent to other players.
        /// </summary>
        void HandleKillUnionInstanceBossMsg(message.SKillUnionInstanceBossMsg1964 obj)
        {
            m_iMoudlePlay.SocialLogic.SendChatOnlyDisplay(E_ChannelType.Family, CTools.GetTextByStrID(90171062, obj.killerName, obj.bossName));
        }

        /// <summary>
        /// Closes the fight window after a reconnect. Reading the property creates the window logic
        /// if it does not exist yet.
        /// </summary>
        public void ReconnectSuccess()
        {
            UnionInstanceFightWndLogic.Close();
        }

        /// <summary>
        /// True when the current world template's world_type equals FamilyInstance; it reads the
        /// world each time and caches nothing.
        /// </summary>
        public bool IsInUnionInstance
        {
            get
            {
                return (m_iMoudlePlay.World.DatWorldTemplate.world_type == (int)CWorldPlay.WorldType.FamilyInstance);
            }
        }


    }

    /// <summary>
    /// Parsed form of the instance list reply: the instances sorted by id, the instance in battle,
    /// the stage and the counters.
    /// </summary>
    public class UnionInstanceDetail
    {
        public List<CSimpleUnionInstanceInfo> m_ltUnionCopyLevelInfoList;
        /// <summary>
        /// The last list entry, in server order, whose state is InBattle; Reset clears it so it
        /// stays null when no instance is in battle.
        /// </summary>
        public CSimpleUnionInstanceInfo CurrentBattleInstance;
        public long m_nEndTime;
        public E_InstanceOpenState m_nStage;
        public int leftNum;

        /// <summary>
        /// Reads the header fields, then rebuilds the list in place. m_nEndTime is remainTime plus
        /// 1000 and leftNum comes from msg.process.
        /// </summary>
        public void SetUpInfo(message.SRspUnionInstanceList1915 msg)
        {
            m_nEndTime = msg.remainTime + 1000L ;
            m_nStage = (E_InstanceOpenState)msg.openState;
            leftNum = msg.process;
            if (m_ltUnionCopyLevelInfoList == null)
            {
                m_ltUnionCopyLevelInfoList = new List<CSimpleUnionInstanceInfo>();
            }
            m_ltUnionCopyLevelInfoList.Clear();
            for (int i = 0; i < msg.simpleInfo.Count; i++)
            {
                var msginfo = msg.simpleInfo[i];
                CSimpleUnionInstanceInfo info = new CSimpleUnionInstanceInfo(msginfo);
                m_ltUnionCopyLevelInfoList.Add(info);
                // With several InBattle entries, later ones overwrite earlier ones, so the last
                // one in server order wins.
                if (info.LevelState == E_UnionInstanceLevelState.InBattle)
                {
                    CurrentBattleInstance = info;
                }
            }

            // The sort runs after CurrentBattleInstance is chosen, so it reorders the list without
            // changing which entry was picked.
            m_ltUnionCopyLevelInfoList.Sort((a, b) => {
                return a.InstanceId.CompareTo(b.InstanceId);
            });
        }

        /// <summary>
        /// Returns the object to an empty state but keeps the list instance, so existing references
        /// see the cleared contents.
        /// </summary>
        public void Reset()
        {
            if (m_ltUnionCopyLevelInfoList != null)
            {
                m_ltUnionCopyLevelInfoList.Clear();
            }
            CurrentBattleInstance = null;
            m_nEndTime = 0;
            m_nStage = E_InstanceOpenState.Close;
            leftNum = 0;
        }
    }

    /// <summary>
    /// One instance's state. The list-entry constructor leaves KillerName and the received-reward
    /// list unset; only the detail constructor fills them.
    /// </summary>
    public class CSimpleUnionInstanceInfo
    {
        public int InstanceId;
        public float Progress;
        public E_UnionInstanceLevelState LevelState;
        public string KillerName;
        public E_AwardState AwardState;

        /// <summary>
        /// Box reward ids already claimed; filled by the detail constructor and appended to by the
        /// reward handler on type 1 claims.
        /// </summary>
        public List<int> m_ltReawardReceived; //已经领取的奖励
        private UnionInstanceData m_data;
        /// <summary>
        /// Looks up the static table row by InstanceId on first access. If the id is missing,
        /// m_data stays null and the lookup runs again on the next access.
        /// </summary>
        public UnionInstanceData InstanceLevelData
        {
            get
            {
                if (m_data == null)
                {
                    AData<UnionInstanceData>.Dict.TryGetValue(InstanceId, out m_data);
                }
                return m_data;
            }
        }

        /// <summary>
        /// Built from one list entry; hpPercent becomes Progress and rewardState becomes
        /// AwardState.
        /// </summary>
        public CSimpleUnionInstanceInfo(message.SimpleUnionInstanceInfo info)
        {
            InstanceId = info.instanceId;
            LevelState = (E_UnionInstanceLevelState)info.state;
            Progress = info.hpPercent;
            AwardState = (E_AwardState)info.rewardState;
        }

        /// <summary>
        /// Built from a detail reply; unlike the list constructor it copies the killer name and the
        /// ids of rewards already received.
        /// </summary>
        public CSimpleUnionInstanceInfo(message.SRspUnionInstanceDetail1917 msg)
        {
            InstanceId = msg.instanceId;
            LevelState = (E_UnionInstanceLevelState)msg.state;
            Progress = msg.hpPercent;
            AwardState = (E_AwardState)msg.killReward;
            KillerName = msg.whoKillName;

            if (m_ltReawardReceived == null)
            {
                m_ltReawardReceived = new List<int>();
            }
            m_ltReawardReceived.Clear();
            m_ltReawardReceived.AddRange(msg.reawardReceived);
        }


        /// <summary>
        /// Returns true if any box is still claimable or the kill reward can be taken. A box is
        /// skipped when its m_nType is at or below Progress, or when it is already received. With
        /// Progress 30 and box types 20, 50 and 80, none received, 20 is skipped and 50 returns
        /// true. If every box is skipped, the result depends on AwardState being CanReceiveAward.
        /// </summary>
        public bool IsHaveReward()
        {
            for (int i = 0; i < InstanceLevelData.m_ltBoxAward.Count; i++)
            {
                int type = InstanceLevelData.m_ltBoxAward[i].m_nType;
                if (type <= Progress)
                {
                    //已经过时的宝箱
                    continue;
                }

                // Received boxes are matched by the same m_nType value that the reward handler
                // adds on a type 1 claim.
                if (m_ltReawardReceived.Contains(type))
                {
                    continue;
                }

                return true;
            }

            //击杀奖励
            if (AwardState == E_AwardState.CanReceiveAward)
                return true;

            return false;
        }
    }
}
