/*
 * Keeps client state for the dragon team and for the sworn (结义) flow in step with the server, and
 * turns server replies into callbacks that UI code assigns. Create registers one typed handler per
 * server protocol id, and Release removes the same pairs, so handlers fire only between those two
 * calls. Each handler updates cached state (the lazily built DragonTeamInfo model, the applicant
 * list, the red-point bit mask, the membership flag and the sworn model) and then opens or closes
 * lazily built UI logic objects or invokes public delegate fields. Outgoing requests are message
 * objects sent with ATPackage.Instance.SendToServer on MoudlePlay.Master.NetGame, and most replies
 * come back to the handlers below.
 */
using System.Collections.Generic;
using RENLABEX.Net;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Data;
namespace RENLABEX.Game
{
    /// <summary>
    /// 寻龙团，跟社交逻辑相关
    /// </summary>
    public class CLogicDragonTeamManager : CLogicBase
    {
        #region 属性
        /// <summary>
        /// 模块
        /// </summary>
        public CMoudlePlay MoudlePlay { get; private set; }
        #region UI部分
        /// <summary>
        /// Backing field for PlatformLogic, which OpenDragonTeamDownMsg opens when the server
        /// reports that the player has no team.
        /// </summary>
        private UIDragonTeamPlatformLogic m_PlatformLogic;
        public UIDragonTeamPlatformLogic PlatformLogic
        {
            get
            {
                // Built on first read with the module passed to the constructor, so it reuses one
                // instance per manager. Setting the private setter to null makes the next read
                // build a fresh one.
                m_PlatformLogic = m_PlatformLogic ?? new UIDragonTeamPlatformLogic(MoudlePlay);
                return m_PlatformLogic;
            }
            private set { m_PlatformLogic = value; }
        }

        private UIDragonTeamCreateLogic m_CreateLogic;

        public UIDragonTeamCreateLogic CreateLogic
        {
            get
            {
                // Same lazy pattern as PlatformLogic. This panel opens while the team is in
                // preparation, when two responders are present, when the leader is urged, and when
                // creation is confirmed.
                m_CreateLogic = m_CreateLogic ?? new UIDragonTeamCreateLogic(MoudlePlay);
                return m_CreateLogic;
            }
            private set { m_CreateLogic = value; }
        }

        private UiMyDragonTeamDetailsLogic m_aMyDragonTeamDetailsLogic;
        //我的寻龙团->我的寻龙团详情界面
        public UiMyDragonTeamDetailsLogic MyUiDragonTeamDetailsLogic
        {
            get
            {
                // Created on first read. Several handlers read this property only to test
                // IsShowing, and that read alone builds the details logic if it does not exist
                // yet.
                if (m_aMyDragonTeamDetailsLogic == null)
                {
                    m_aMyDragonTeamDetailsLogic = new UiMyDragonTeamDetailsLogic(MoudlePlay);
                }
                return m_aMyDragonTeamDetailsLogic;
            }
        }
        /// <summary>
        /// Only HandleDragonGroupLevelUp creates this. It stays null until a level-up message
        /// arrives, and until then OpenDragonGroupLevelScene does nothing.
        /// </summary>
        private UiDragonTeamUpgradeLogic m_aDragonTeamUpgradeLogic;

        private UIDragonTeamStartLogic m_StartLogic;

        public UIDragonTeamStartLogic StartLogic
        {
            get
            {
                // Opened by OpenDragonTeamDownMsg whenever its main branch is not taken, that is,
                // when OpenThisSystem is not 1 or the first-open flag is set.
                m_StartLogic = m_StartLogic ?? new UIDragonTeamStartLogic(MoudlePlay);
                return m_StartLogic;
            }
            private set { m_StartLogic = value; }
        }
        #endregion
        /// <summary>
        /// 距离开启寻龙团的倒计时
        /// </summary>
        public int CountDown { get; set; }

        /// <summary>
        /// 是否在开时间内
        /// </summary>
        public bool BTodayStar { get; set; }

        /// <summary>
        /// 是否可以开启
        /// </summary>
        public int OpenThisSystem { get; set; }

        /// <summary>
        /// 小队战的邀请界面
        /// </summary>
        private RENLABEX.Ui.UiSmallTeamBattleInviteLogic m_aUISmallTeamBattleInviteLogic;

        /// <summary>
        /// 催促
        /// </summary>
        public int UrgeCD;

        /// <summary>
        /// Bit mask of red-point kinds, where bit n stands for EDragonTeamRedPointType value n.
        /// RedPointPrompt replaces the whole mask, RemoveRedPointType clears single bits, and zero
        /// means no red point at all.
        /// </summary>
        private int m_nDragonTeamRedPoint;
        /// <summary>
        /// Membership flag written by DragonStateDownMsg, HandleJoinDragonGroupSuccess and
        /// ConfirmCreateDownMsg, and cleared by HandleExitDrgonGroupResult.
        /// </summary>
        private bool m_bHasDragonTeam
            ;
        public bool HaveDragonTeam
        {
            get
            {
                // Either source alone is enough to report a team, so leaving has to clear both the
                // flag and the role's DragonGroupMajorInfo. HandleExitDrgonGroupResult does both.
                return m_bHasDragonTeam || MoudlePlay.RoleInfo.DragonGroupMajorInfo != null;
            }
        }

        public bool BTeamLeader
        {
            get
            {
                
                    // Reading DragonTeamInfo builds an empty model when none exists, so this never
                    // sees null. The answer is whatever BIsDragonLeader reports on the current
                    // model.
                    if (DragonTeamInfo.BIsDragonLeader)
                    {
                        return true;
                    }
                

                return false;
            }
        }
        /// <summary>
        /// 申请加入列表
        /// </summary>
        private List<CLogicTeam.CBeApplyJoinTeamPlayerInfo> m_ltApplyJoinList; 
        public List<CLogicTeam.CBeApplyJoinTeamPlayerInfo> BeApplyJoinTeamList
        {
            get
            {
                // Returns the live list, not a copy. It is null until the first apply-list message
                // arrives, and HandleAgreeSomeJoinGroupResult removes entries through this
                // property.
                return m_ltApplyJoinList;
            }
        }
        private MeunButtonData m_dragonTeamData;
        public MeunButtonData DragonTeamData
        {
            get
            {
                if (m_dragonTeamData == null)
                {
                    // TryGetValue leaves the field null when the key is missing, so the lookup is
                    // tried again on each read until it succeeds. Release clears the field, so a
                    // later session looks it up once more.
                    AData<MeunButtonData>.Dict.TryGetValue(79000078, out m_dragonTeamData);
                }
                return m_dragonTeamData;
            }
        }

        /// <summary>
        /// Set true only when the server confirms creation with result 1, and reset by
        /// HandleExitDrgonGroupResult.
        /// </summary>
        public bool BCreateSuccess = false;

        private DragonGroupInfoModel m_DragonTeamInfo;
        public DragonGroupInfoModel DragonTeamInfo
        {
            get
            {
                if (m_DragonTeamInfo == null)
                {
                    // The getter never returns null: assigning null through the setter only
                    // discards the current model, and the next read builds an empty one.
                    m_DragonTeamInfo = new DragonGroupInfoModel();
                }
                return m_DragonTeamInfo;
            }

            set
            {
                m_DragonTeamInfo = value;
            }
        }

        /// <summary>
        /// 上次发布申请的时间
        /// </summary>
        private int m_nPublishApplyForTime;

        /// <summary>
        /// 被邀请加入结义的询问框
        /// </summary>
        private UiMessageBoxLogic m_uiInviteJoinLogic;
        #region 事件区
        /// <summary>
        /// 显示寻龙团信息的回调
        /// </summary>
        public delegate void DelegateUpdateDragonTeamInfo(EUpdateDragonTeamInfoType eType);
        /// <summary>
        /// 离开寻龙团回调
        /// </summary>
        public delegate void DelegateLeaveDragonTeam();
        /// <summary>
        /// 更新寻龙团的排序信息
        /// </summary>
        public delegate void DelegateUpdateDragonGroupSortInfo(message.SDragonGroupSortInfo827 msg);
        /// <summary>
        /// 更新申请者列表
        /// </summary>
        public delegate void DelegateUpdateDragonGroupApplyList();
        /// <summary>
        /// 更新转让队长
        /// </summary>
        public delegate void DelegateUpdateTransferDragonGroupLeader(int nNewLeaderRoleId, int nAgeLeaderRoleId);
        /// <summary>
        /// 寻龙团等级更新
        /// </summary>
        public delegate void DelegateUpdateDragonGroupLevelUp();
        /// <summary>
        /// 申请了寻龙团
        /// </summary>
        public delegate void DelegateUpdateApplyDragonGroup(string strDragonTeam);
        /// <summary>
        /// 更新我的寻龙团
        /// </summary>
        public delegate void DelegateUpdateHaveDragonTeam();
        /// <summary>
        /// 催促队长结果回调
        /// </summary>
        public delegate void RefreshUrgeLeaderResultHandle();
        /// <summary>
        /// 取消结果回调
        /// </summary>
        public delegate void RefreshCancleResultHandle();
        /// <summary>
        /// 红点信息回调
        /// </summary>
        public delegate void RefreshRedPointPromptHandle();
        /// <summary>
        /// 系统开启回调
        /// </summary>
        public delegate void RefreshSystemOpenHandle();
        /// <summary>
        /// 响应个人回调
        /// </summary>
        public delegate void RefreshResponsePersonalHandle();
        /// <summary>
        /// 确认创建结果回调
        /// </summary>
        public delegate void RefreshConfirmCreateResultHandle(message.SConfirmCreateDragonGroupResult763 msg);

        /// <summary>
        /// UI寻龙团催促享受掌门面板回调
        /// </summary>
        public RefreshUrgeLeaderResultHandle RefreshUrgeLeaderResult;

        /// <summary>
        /// 取消响应个人的面板回调
        /// </summary>
        public RefreshCancleResultHandle RefreshCancleResult;

        /// <summary>
        /// 红点界面的信息
        /// </summary>
        public RefreshRedPointPromptHandle RefreshRedPointPrompt;

        /// <summary>
        /// 系统是否开启
        /// </summary>
        public RefreshSystemOpenHandle RefreshSystemOpen;

        /// <summary>
        /// 响应个人的选择回调
        /// </summary>
        public RefreshResponsePersonalHandle RefreshResponsePersonal;

        /// <summary>
        /// 创建寻龙团界面已经准备完毕可以关闭门帘
        /// </summary>
        public RefreshConfirmCreateResultHandle RefreshConfirmCreateResult;

        /// <summary>
        /// 游戏内砸龙团显示信息
        /// </summary>
        public DelegateUpdateDragonTeamInfo EventUpdateDragonTeamInfo;

        /// <summary>
        /// 游戏内砸龙团排序信息
        /// </summary>
        public DelegateUpdateDragonGroupSortInfo EventUpdateDragonGroupSortInfo;


        /// <summary>
        /// 离开寻龙团的信息
        /// </summary>
        public DelegateLeaveDragonTeam EventLeaveDragonTeam;

        /// <summary>
        /// 创建寻龙团更新申请列表
        /// </summary>
        public DelegateUpdateDragonGroupApplyList EventUpdateDragonGroupApplyList;
        /// <summary>
        /// 创建寻龙团更新申请列表
        /// </summary>
        public CLogicTeam.DelegateApplyJoinTeamOperate EventApplyJoinOperateResult;
        /// <summary>
        /// 更新转让队长
        /// </summary>
        public DelegateUpdateTransferDragonGroupLeader EventUpdateTransferDragonGroupLeader;

        /// <summary>
        /// 寻龙团等级更新
        /// </summary>
        public DelegateUpdateDragonGroupLevelUp EventUpdateDragonGroupLevelUp;

        /// <summary>
        /// 申请寻龙团龙团更新
        /// </summary>
        public DelegateUpdateApplyDragonGroup EventUpdateApplyDragonGroup;

        /// <summary>
        /// 通知更新是否有寻龙团
        /// </summary>
        public DelegateUpdateHaveDragonTeam EventUpdateHaveDragonTeam;
        #endregion
        /// <summary>
        /// 结义数据
        /// </summary>

        private MySwornModel m_aMySwornModel;
        public MySwornModel MySworn
        {
            get
            {
                if (m_aMySwornModel == null)
                {
                    // Lazily created like DragonTeamInfo, so MySworn never returns null.
                    // HandleSwornFailure sets the field to null, after which the next read creates
                    // an empty model.
                    m_aMySwornModel = new MySwornModel();
                }
                return m_aMySwornModel;
            }
        }
        /// <summary>
        /// Delegate type for the listener that HandleSetSwornTitleNameResult calls after a title
        /// change succeeds.
        /// </summary>
        public delegate void DelegateUpdateSwornTitleName();
        /// <summary>
        /// 更新结义称谓
        /// </summary>
        public DelegateUpdateSwornTitleName EventUpdateSwornTitleName;
        /// <summary>
        /// 更新结义的玩家信息
        /// </summary>
        public List<message.ResponseRoleInfo> ResponseRoleInfos = new List<message.ResponseRoleInfo>();
        /// <summary>
        /// Delegate type for the listener that UpdateSwornPlayerInfo calls after new member records
        /// have been added.
        /// </summary>
        public delegate void DelegateUpdateSwornRoleInfo();
        /// <summary>
        /// 更新结义旁白信息
        /// </summary>
        public DelegateUpdateSwornRoleInfo EventUpdateSwornRoleInfo;
        #endregion

        #region 方法
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="vMoudlePlay"></param>
        public CLogicDragonTeamManager(CMoudlePlay vMoudlePlay)
        {
            // Only stores the module. No handlers are registered until Create, and the lazy UI
            // getters use this reference when they are first read.
            MoudlePlay = vMoudlePlay;
        }
        public override void Create()
        {
            // Dragon-team handlers are registered first and sworn handlers second. Release removes
            // both sets, so a handler added to one Init method needs a matching removal in the
            // paired Release method.
            InitDragonTeamLogic();
            InitSworn();
        }

        public override void Release()
        {
            // Clears the first-open flag and the cached menu row before unregistering. The team
            // model, the applicant list and the sworn model are not reset here.
            m_bIsFirstDragonTeamOpen = false;
            m_dragonTeamData = null;
            ReleaseDragonTeam();
            ReleaseSworn();
        }
        #region 寻龙团逻辑
        /// <summary>
        /// 初始化寻龙团逻辑
        /// </summary>
        private void InitDragonTeamLogic()
        {
            // Each call binds a server protocol id to a typed handler. ReleaseDragonTeam passes
            // the same id and the same method group, so the delegate it removes matches the one
            // added here; a handler left out there would keep firing after Release.
            ATPackage.Instance.RegistResponseCallback<message.SSomeOneResponseGragonGroup748>((int)ProtocolId.Server.SSomeOneResponseGragonGroup748, ResponseRoleInfoDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SleaderAcceptUrge761>((int)ProtocolId.Server.SleaderAcceptUrge761, UrgeLeaderCreateDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SCancelRespResult756>((int)ProtocolId.Server.SCancelRespResult756, CancleResponseDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SCancelCreateResult758>((int)ProtocolId.Server.SCancelCreateResult758, CancleCreateDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SSendDragonGroupState742>((int)ProtocolId.Server.SSendDragonGroupState742, DragonStateDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SRedPointInfo745>((int)ProtocolId.Server.SRedPointInfo745, RedPointPrompt);
            ATPackage.Instance.RegistResponseCallback<message.SDragonGroupInfo744>((int)ProtocolId.Server.SDragonGroupInfo744, OpenDragonTeamDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SSomeCanCelDragonGroupResponse784>((int)ProtocolId.Server.SSomeCanCelDragonGroupResponse784, DeleteCancleResponseDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SConfirmCreateDragonGroupResult763>((int)ProtocolId.Server.SConfirmCreateDragonGroupResult763, ConfirmCreateDownMsg);
            ATPackage.Instance.RegistResponseCallback<message.SModifyDragonGroupInfoResult794>((int)ProtocolId.Server.SModifyDragonGroupInfoResult794, HandleSModifyDragonGroupInfoResult794);
            ATPackage.Instance.RegistResponseCallback<message.SDragonGroupSortInfo827>((int)ProtocolId.Server.SDragonGroupSortInfo827, HandleDragonGroupSortInfo827);
            ATPackage.Instance.RegistResponseCallback<message.SApplyJoinDragonGroupResult832>((int)ProtocolId.Server.SApplyJoinDragonGroupResult832, HandleApplyJoinDragonGroupResult);
            ATPackage.Instance.RegistResponseCallback<message.SDragonGroupLevelUp792>((int)ProtocolId.Server.SDragonGroupLevelUp792, HandleDragonGroupLevelUp);
            ATPackage.Instance.RegistResponseCallback<message.SExitDrgonGroupResult835>((int)ProtocolId.Server.SExitDrgonGroupResult835, HandleExitDrgonGroupResult);
            ATPackage.Instance.RegistResponseCallback<message.SSendDragonGroupApplyList802>((int)ProtocolId.Server.SSendDragonGroupApplyList802, HandleDragonGroupApplyList);
            ATPackage.Instance.RegistResponseCallback<message.SAgreeSomeJoinGroupResult842>((int)ProtocolId.Server.SAgreeSomeJoinGroupResult842, HandleAgreeSomeJoinGroupResult);
            ATPackage.Instance.RegistResponseCallback<message.STransferDragonGroupLeaderResult800>((int)ProtocolId.Server.STransferDragonGroupLeaderResult800, HandleTransferDragonGroupLeaderResult);
            ATPackage.Instance.RegistResponseCallback<message.SDragonGroupLeaderChangeInfo847>((int)ProtocolId.Server.SDragonGroupLeaderChangeInfo847, HandleDragonGroupLeaderChangeInfo);
            ATPackage.Instance.RegistResponseCallback<message.SJoinDragonGroupSuccess843>((int)ProtocolId.Server.SJoinDragonGroupSuccess843, HandleJoinDragonGroupSuccess);
            ATPackage.Instance.RegistResponseCallback<message.SDragongroupLadderMemberMsg1440>((int)ProtocolId.Server.SDragongroupLadderMemberMsg1440, HandleSDragongroupLadderMemberMsg1440);
            ATPackage.Instance.RegistResponseCallback<message.SDragonGroupMatchCancleMsg1407>((int)ProtocolId.Server.SDragonGroupMatchCancleMsg1407, HandleSDragonGroupMatchCancleMsg1407);
        }
        /// <summary>
        /// 释放寻龙团逻辑
        /// </summary>
        private void ReleaseDragonTeam()
        {
            // Mirrors InitDragonTeamLogic entry for entry, with the same ids and the same method
            // groups.
            ATPackage.Instance.UnregistResponseCallBack<message.SSomeOneResponseGragonGroup748>((int)ProtocolId.Server.SSomeOneResponseGragonGroup748, ResponseRoleInfoDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SleaderAcceptUrge761>((int)ProtocolId.Server.SleaderAcceptUrge761, UrgeLeaderCreateDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SCancelRespResult756>((int)ProtocolId.Server.SCancelRespResult756, CancleResponseDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SCancelCreateResult758>((int)ProtocolId.Server.SCancelCreateResult758, CancleCreateDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendDragonGroupState742>((int)ProtocolId.Server.SSendDragonGroupState742, DragonStateDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SRedPointInfo745>((int)ProtocolId.Server.SRedPointInfo745, RedPointPrompt);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragonGroupInfo744>((int)ProtocolId.Server.SDragonGroupInfo744, OpenDragonTeamDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SSomeCanCelDragonGroupResponse784>((int)ProtocolId.Server.SSomeCanCelDragonGroupResponse784, DeleteCancleResponseDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SConfirmCreateDragonGroupResult763>((int)ProtocolId.Server.SConfirmCreateDragonGroupResult763, ConfirmCreateDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SModifyDragonGroupInfoResult794>((int)ProtocolId.Server.SModifyDragonGroupInfoResult794, HandleSModifyDragonGroupInfoResult794);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragonGroupSortInfo827>((int)ProtocolId.Server.SDragonGroupSortInfo827, HandleDragonGroupSortInfo827);
            ATPackage.Instance.UnregistResponseCallBack<message.SApplyJoinDragonGroupResult832>((int)ProtocolId.Server.SApplyJoinDragonGroupResult832, HandleApplyJoinDragonGroupResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragonGroupLevelUp792>((int)ProtocolId.Server.SDragonGroupLevelUp792, HandleDragonGroupLevelUp);
            ATPackage.Instance.UnregistResponseCallBack<message.SExitDrgonGroupResult835>((int)ProtocolId.Server.SExitDrgonGroupResult835, HandleExitDrgonGroupResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SSendDragonGroupApplyList802>((int)ProtocolId.Server.SSendDragonGroupApplyList802, HandleDragonGroupApplyList);
            ATPackage.Instance.UnregistResponseCallBack<message.SAgreeSomeJoinGroupResult842>((int)ProtocolId.Server.SAgreeSomeJoinGroupResult842, HandleAgreeSomeJoinGroupResult);
            ATPackage.Instance.UnregistResponseCallBack<message.STransferDragonGroupLeaderResult800>((int)ProtocolId.Server.STransferDragonGroupLeaderResult800, HandleTransferDragonGroupLeaderResult);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragonGroupLeaderChangeInfo847>((int)ProtocolId.Server.SDragonGroupLeaderChangeInfo847, HandleDragonGroupLeaderChangeInfo);
            ATPackage.Instance.UnregistResponseCallBack<message.SJoinDragonGroupSuccess843>((int)ProtocolId.Server.SJoinDragonGroupSuccess843, HandleJoinDragonGroupSuccess);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragongroupLadderMemberMsg1440>((int)ProtocolId.Server.SDragongroupLadderMemberMsg1440, HandleSDragongroupLadderMemberMsg1440);
            ATPackage.Instance.UnregistResponseCallBack<message.SDragonGroupMatchCancleMsg1407>((int)ProtocolId.Server.SDragonGroupMatchCancleMsg1407, HandleSDragonGroupMatchCancleMsg1407);
        }
        /// <summary>
        /// 号角申请寻龙团开门
        /// </summary>
        public void OpenDragonGroupLevelScene()
        {
            // Does something only after a level-up message has built the upgrade logic. It opens
            // that panel and posts the main notice with 0, whereas the level-up handler posts the
            // same notice type with 1.
            if (m_aDragonTeamUpgradeLogic != null)
            {
                m_aDragonTeamUpgradeLogic.Open();
                MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.DragonTeamUpLevel, 0);
            }
        }
        /// <summary>
        /// 发布申请
        /// </summary>
        public void PublishApplyFor()
        {
            // Returns early when a required object is missing or the cooldown is still running;
            // the last publish tick plus the configured interval must be below the current tick.
            // Example: last publish 10000, interval 30000, now 35000 gives 40000 >= 35000, so
            // nothing is sent, while at 40001 the message goes out. The stored tick starts at 0,
            // so the first publish only needs the current tick to exceed the interval.
            if (MoudlePlay == null
               || MoudlePlay.SocialLogic == null
               || MoudlePlay == null
               || MoudlePlay.RoleInfo == null
               || MoudlePlay.RoleInfo.DragonGroupMajorInfo == null
               || m_nPublishApplyForTime + GameConfigData.Get().DragonTeamPublishApplyForTime >= CTools.TickCount())
            {
                return;
            }

            MyDragonGroupMajorInfo aMyDragonGroupMajorInfo = MoudlePlay.RoleInfo.DragonGroupMajorInfo;
            // The world-channel text comes from a format string filled with SocialLogic's team
            // description and the content field of the player's major team info.
            string strMg = CTools.GetTextByStrID(90095095, MoudlePlay.SocialLogic.GetDragonTeamInfo(), aMyDragonGroupMajorInfo.content);
            string strErrorMsg = MoudlePlay.SocialLogic.SendMessage(E_ChannelType.World, strMg);

            // SendMessage returns an error string, and a non-empty one means nothing was posted.
            // Returning here skips both the success notice and the cooldown stamp, so the player
            // can retry at once.
            if (!string.IsNullOrEmpty(strErrorMsg))
                return;
            MoudlePlay.ShowNotice(90095651);
            // The cooldown starts only after a successful send, measured from this tick.
            m_nPublishApplyForTime = CTools.TickCount();
        }

        /// <summary>
        /// 获取寻龙团红点信息(是否含有提示类型)
        /// </summary>
        /// <param name="ltType"></param>
        /// <returns></returns>
        public bool BDragonTeamRedPoint(params EDragonTeamRedPointType[] ltType)
        {
            // With an empty mask every query is false, including one that asks for EitherOne.
            if (m_nDragonTeamRedPoint == 0)
            {
                return false;
            }
            if (ltType.Length == 0)
            {
                // With no arguments the question is only whether any bit is set.
                return m_nDragonTeamRedPoint > 0;
            }
            // Builds a query mask with one bit per requested enum value. EitherOne anywhere in the
            // list returns true at once, because the stored mask is already known to be non-zero.
            // Example: types 1 and 3 give 0b1010, and a stored mask of 0b1000 ANDs to 8, which is
            // positive, so the result is true.
            int nType = 0;
            for (int nI = 0; nI < ltType.Length; nI++)
            {
                if (ltType[nI] == EDragonTeamRedPointType.EitherOne)
                {
                    return true;
                }
                nType |= 1 << (int)ltType[nI];
            }
            return (m_nDragonTeamRedPoint & nType) > 0;
        }

        /// <summary>
        /// 移除某个红点信息
        /// </summary>
        /// <param name="eType"></param>
        public void RemoveRedPointType(EDragonTeamRedPointType eType)
        {
            // Subtracting the bit only gives the right mask because this check first shows that
            // the bit is set. Example: mask 0b1010 with type 1 removed becomes 0b1000; subtracting
            // a bit that is not set would borrow from the other bits.
            if (BDragonTeamRedPoint(eType))
            {
                m_nDragonTeamRedPoint -= (1 << (int)eType);
                // Listeners are notified only when the mask actually changed.
                if (RefreshRedPointPrompt != null)
                {
                    RefreshRedPointPrompt();
                }
            }
        }
        /// <summary>
        /// 清空申请列表
        /// </summary>
        public void ClearApplyJoinList()
        {
            // The local list is emptied right away, before the server answers. The clear request
            // is sent even when no list has ever been loaded.
            if (m_ltApplyJoinList != null)
            {
                m_ltApplyJoinList.Clear();
            }
            //c请求
            message.CClearAllJoinApply849 msg = new message.CClearAllJoinApply849();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 请求申请列表
        /// </summary>
        public void SendDragonGroupApplyList()
        {

            //c请求
            message.CReqDragonGroupApplyList801 msg = new message.CReqDragonGroupApplyList801();
            // The server replies with SSendDragonGroupApplyList802, which
            // HandleDragonGroupApplyList turns into the local applicant list.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 转让寻龙团队长
        /// </summary>
        public void SendTransferDragonGroupLeader(int nRoleId, string strRoleName, bool bTrans = true)
        {
            // Builds a fresh message box on each call. With bTrans true, the transfer request is
            // sent only from the confirm callback; with false, a single-button notice is shown and
            // nothing is sent.
            UiMessageBoxLogic aMsgBox = new UiMessageBoxLogic();
            if (bTrans)
            {
                //该玩家[3e74ff]【{0}】 [ffffff]成员为团队队长
                UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = (() =>
                {
                    //c请求
                    message.CTransferDragonGroupLeader799 msg = new message.CTransferDragonGroupLeader799();
                    // nRoleId is captured by the lambda, so the request uses the value passed to
                    // this call even though it is sent later, on confirm.
                    msg.beTransferId = nRoleId;
                    ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                });
                aMsgBox.OpenAskBox(CTools.GetTextByStrID(90095600, strRoleName), aDelegateBtnCallBack, CTools.GetTextByStrID(90095741));
            }
            else
            {
                aMsgBox.OpenSingleBtnBox(CTools.GetTextByStrID(90095601, strRoleName), CTools.GetTextByStrID(90095741));
            }
        }

        /// <summary>
        /// 踢出龙团
        /// </summary>
        /// <param name="nRoleId"></param>
        public void SendKickDragonGroupSome(int nRoleId)
        {

            // The kick request is sent only if the player confirms. Unlike the transfer box, this
            // prompt uses the module's shared UiMessageBoxLogic instead of a new instance.
            UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = (() =>
            {
                //c请求
                message.CKickDragonGroupSome797 msg = new message.CKickDragonGroupSome797();
                msg.beKickedRokeId = nRoleId;
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            });
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90095951), CTools.GetTextByStrID(90095940), aDelegateBtnCallBack);
        }
        /// <summary>
        /// 打开寻龙团界面的请求
        /// </summary>
        public void OpenDragonTeamUpMsg()
        {  //c请求
            // The reply SDragonGroupInfo744 goes to OpenDragonTeamDownMsg, which fills
            // DragonTeamInfo and picks the panel to open.
            message.COpenDragonGroupUi743 msg = new message.COpenDragonGroupUi743();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 点击寻龙团界面
        /// </summary>
        public void ClickDragon()
        {
            // Clicking only sends the open request; no panel opens until the server's info message
            // arrives.
            OpenDragonTeamUpMsg();
        }



        /// <summary>
        /// 点击寻龙团的时间判定，由于客户端的时间有错误的可能在主界面就可以请求进行判定
        /// </summary>
        public void SystemOpenUpMsg()
        {
            //c请求
            message.CCreqDragonGroupOpenTime768 msg = new message.CCreqDragonGroupOpenTime768();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);

        }
        /// <summary>
        /// 请求寻龙团的信息
        /// </summary>
        /// <param name="nType">1信息20申请人s</param>
        public void SendDragonGroupInfo(int nType)
        {
            message.CReqDragonGroupInfo796 msg = new message.CReqDragonGroupInfo796();
            // HandleAgreeSomeJoinGroupResult calls this with 1 after an applicant is accepted, to
            // reload team information.
            msg.reqType = nType;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 申请寻龙团
        /// </summary>
        /// <param name="strDragonTeamRoleId">寻龙团号</param>
        public void SendApplyForDragonTeam(string strDragonTeamRoleId)
        {
            //检测寻龙团的开放时间
            bool bCanBeOpen = MoudlePlay.IsOpenFunction(E_UIForType.UI_DragonTeam);
            // The local function-open check runs before anything is sent. When the function is
            // closed, a notice is shown and no request goes out.
            if (!bCanBeOpen)
            {
                MoudlePlay.ShowNotice(90096035);
                return;
            }
            //cto 申请寻龙团
            message.CApplyJoinDragonGroup831 msg = new message.CApplyJoinDragonGroup831();
            // The group id is sent as a string. The result comes back in
            // HandleApplyJoinDragonGroupResult, which passes the requested id on to listeners.
            msg.groupId = strDragonTeamRoleId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }


        #region Handle
        /// <summary>
        /// 切换龙团队长
        /// </summary>
        /// <param name="msg"></param>
        private void HandleDragonGroupLeaderChangeInfo(message.SDragonGroupLeaderChangeInfo847 msg)
        {
            // Only the client of the new leader marks itself as head here. The client that asked
            // for the transfer demotes itself in HandleTransferDragonGroupLeaderResult.
            if (msg.newLeader == MoudlePlay.RoleInfo.RoleId)
            {
                DragonTeamInfo.eTeamHead = DragonTeamPost.TeamHead;
            }
            //b 转让队长
            if (EventUpdateTransferDragonGroupLeader != null)
            {
                // Listeners get the new and the old leader id. The transfer-result handler calls
                // the same event with 0 as the old id, so listeners have to accept 0.
                EventUpdateTransferDragonGroupLeader(msg.newLeader, msg.oldLeader);
            }
        }
        /// <summary>
        /// 队长转让
        /// </summary>
        /// <param name="msg"></param>
        private void HandleTransferDragonGroupLeaderResult(message.STransferDragonGroupLeaderResult800 msg)
        {
            // Only result 1 changes anything. This client, which sent the transfer, becomes a
            // member, and any other result is ignored without a notice.
            if (msg.transferResult == 1)
            {
                DragonTeamInfo.eTeamHead = DragonTeamPost.TeamMember;
                //b 转让队长
                if (EventUpdateTransferDragonGroupLeader != null)
                {
                    EventUpdateTransferDragonGroupLeader(msg.beTransferId, 0);
                }
            }
        }


        /// <summary>
        /// 是否响应别人的申请
        /// </summary>
        /// <param name="msg"></param>
        private void HandleAgreeSomeJoinGroupResult(message.SAgreeSomeJoinGroupResult842 msg)
        {
            // Result 1 reloads team info with request type 1, and results 3 and 2 show different
            // notices. Any other code shows nothing, but in every case the applicant is still
            // dropped from the local list below.
            if (msg.resultCode == 1)
            {
                //请求寻龙团信息更新
                SendDragonGroupInfo(1);
            }
            else if (msg.resultCode == 3)
            {
                MoudlePlay.ShowNotice(90095672);
            }
            else if (msg.resultCode == 2)
            {
                MoudlePlay.ShowNotice(90095674);
            }
            //更新移除
            if (BeApplyJoinTeamList != null)
            {
                // Only the first entry whose nSpriteID matches the role id is removed. The break
                // stops the loop right after the removal shifts the list.
                for (int i = 0; i < BeApplyJoinTeamList.Count; i++)
                {
                    if (BeApplyJoinTeamList[i].nSpriteID == msg.roleId)
                    {
                        BeApplyJoinTeamList.Remove(BeApplyJoinTeamList[i]);
                        break;
                    }
                }
            }
            if (EventApplyJoinOperateResult != null)
            {
                // Listeners get the applicant's role id whatever the result code was.
                EventApplyJoinOperateResult(msg.roleId);
            }

        }
        /// <summary>
        /// 加载申请玩家
        /// </summary>
        /// <param name="msg"></param>
        private void HandleDragonGroupApplyList(message.SSendDragonGroupApplyList802 msg)
        {

            // The list object is reused and refilled in full from the server's copy each time. An
            // empty applylist leaves it empty but still fires the update event.
            if (m_ltApplyJoinList == null)
            {
                m_ltApplyJoinList = new List<CLogicTeam.CBeApplyJoinTeamPlayerInfo>();
            }
            m_ltApplyJoinList.Clear();

            for (int i = 0; i < msg.applylist.Count; i++)
            {

                // Each network record is converted into the team applicant type, so this list has
                // the same element type as CLogicTeam's applicant data.
                m_ltApplyJoinList.Add(GetApplyJoInTeamPlayerInfo(msg.applylist[i]));
            }

            if (EventUpdateDragonGroupApplyList != null)
            {
                EventUpdateDragonGroupApplyList();
            }
        }


        /// <summary>
        /// Copies the record field by field. roleId becomes nSpriteID, the key
        /// HandleAgreeSomeJoinGroupResult matches on, and roleSex is cast straight to E_Sex.
        /// </summary>
        private CLogicTeam.CBeApplyJoinTeamPlayerInfo GetApplyJoInTeamPlayerInfo(message.DragonGrouApplyRoleInfo _info)
        {
            CLogicTeam.CBeApplyJoinTeamPlayerInfo aInfo = new CLogicTeam.CBeApplyJoinTeamPlayerInfo();

            aInfo.nSpriteID = _info.roleId;
            aInfo.nJobID = _info.career;
            aInfo.strName = _info.roleName;
            aInfo.nGsValue = _info.battlepower;
            aInfo.nLevel = _info.level;
            aInfo.eSex = (E_Sex)_info.roleSex;
            aInfo.PeakLevel = _info.peaklevel;
            aInfo.CampId = _info.campId;
            aInfo.UnionName = _info.unionName;
            aInfo.nHonorLevel = _info.powerRankLevel;
            return aInfo;
        }
        /// <summary>
        /// 退出寻龙团
        /// </summary>
        /// <param name="msg"></param>
        private void HandleExitDrgonGroupResult(message.SExitDrgonGroupResult835 msg)
        {
            // Clears every place that marks membership (the team model, the creation flag, the
            // membership flag and the role's major info), so HaveDragonTeam reads false afterwards
            // and the next DragonTeamInfo read builds an empty model.
            DragonTeamInfo = null;
            BCreateSuccess = false;
            m_bHasDragonTeam = false;
            MoudlePlay.RoleInfo.DragonGroupMajorInfo = null;
            m_DragonTeamInfo = null;
            // Camp-type chat entries are removed when the player leaves.
            MoudlePlay.SocialLogic.RemovAllChatType(E_ChannelShowType.Camp);
            if (EventLeaveDragonTeam != null)
            {
                // The leave listeners run before the main-view membership listeners.
                EventLeaveDragonTeam();
            }
            //c 刷新主界面
            if (EventUpdateHaveDragonTeam != null)
            {
                EventUpdateHaveDragonTeam();
            }
        }
        private void HandleJoinDragonGroupSuccess(message.SJoinDragonGroupSuccess843 msg)
        {
            // Only the flag is set here, which already makes HaveDragonTeam true; the major info
            // is not loaded by this handler.
            m_bHasDragonTeam = true;
            //c 发布通知主界面刷新
            if (EventUpdateHaveDragonTeam != null)
            {
                EventUpdateHaveDragonTeam();
            }
        }
        private void HandleSDragongroupLadderMemberMsg1440(message.SDragongroupLadderMemberMsg1440 msg)
        {
            // One invite panel is built and then reused. Each ladder message reopens it with the
            // new message data.
            if (m_aUISmallTeamBattleInviteLogic == null)
            {
                m_aUISmallTeamBattleInviteLogic = new UiSmallTeamBattleInviteLogic(MoudlePlay);
            }
            m_aUISmallTeamBattleInviteLogic.Open(msg);
        }
        private void HandleSDragonGroupMatchCancleMsg1407(message.SDragonGroupMatchCancleMsg1407 msg)
        {
            // A cancel only closes a panel that exists and is showing; otherwise it does nothing.
            if (m_aUISmallTeamBattleInviteLogic != null && m_aUISmallTeamBattleInviteLogic.IsShowing)
            {
                m_aUISmallTeamBattleInviteLogic.Close();
            }
        }


        /// <summary>
        /// 龙团更新等级
        /// </summary>
        /// <param name="msg"></param>
        private void HandleDragonGroupLevelUp(message.SDragonGroupLevelUp792 msg)
        {
            if (m_aDragonTeamUpgradeLogic == null)
            {
                m_aDragonTeamUpgradeLogic = new UiDragonTeamUpgradeLogic(MoudlePlay);
            }
            // The panel is given the new level and the next one, so level 4 is set up with 4 and
            // 5. It is not opened here; only a main notice is posted, and
            // OpenDragonGroupLevelScene opens the panel later.
            m_aDragonTeamUpgradeLogic.SetUp(msg.newlevel, msg.newlevel + 1);
            MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.DragonTeamUpLevel, 1);
        }
        /// <summary>
        /// 申请寻龙团已经发送了请求结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandleApplyJoinDragonGroupResult(message.SApplyJoinDragonGroupResult832 msg)
        {
            // Result 1 shows a notice and passes the requested group id to listeners. Result 2
            // shows another notice, and any other code is only logged.
            if (msg.resultCode == 1)
            {
                MoudlePlay.ShowNotice(90095300);
                if (EventUpdateApplyDragonGroup != null)
                {
                    EventUpdateApplyDragonGroup(msg.reqGroupId);
                }
            }
            else if (msg.resultCode == 2)
            {
                MoudlePlay.ShowNotice(90095301);
            }
            else
            {
                UnityEngine.Debug.Log("申请失败");
            }

        }
        /// <summary>
        /// 修改寻龙团的信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSModifyDragonGroupInfoResult794(message.SModifyDragonGroupInfoResult794 msg)
        {
            // Only a successful result touches state. The major info applies the change itself
            // when it is present.
            if (msg.resultCode == 1)
            {
                if (MoudlePlay.RoleInfo.DragonGroupMajorInfo != null)
                {
                    MoudlePlay.RoleInfo.DragonGroupMajorInfo.Update(msg);
                }
                if (EventUpdateDragonTeamInfo != null)
                {
                    // Listeners learn which field changed through modifyType cast to
                    // EUpdateDragonTeamInfoType. They are notified even when no major info was
                    // there to update.
                    EventUpdateDragonTeamInfo((EUpdateDragonTeamInfoType)msg.modifyType);
                }
            }
        }
        /// <summary>
        /// 寻龙团的排序信息更新
        /// </summary>
        /// <param name="msg"></param>
        private void HandleDragonGroupSortInfo827(message.SDragonGroupSortInfo827 msg)
        {
            // infoType 1 updates member ordering on the major info, and 2 builds or refreshes the
            // sworn model from swornInfo. Other values change nothing, but listeners are notified
            // for every infoType.
            if (msg.infoType == 1)
            {
                if (MoudlePlay.RoleInfo.DragonGroupMajorInfo != null)
                {
                    MoudlePlay.RoleInfo.DragonGroupMajorInfo.UpdateDragonTeamMemberManage(msg);
                }
            }
            else if (msg.infoType == 2)
            {
                if (m_aMySwornModel == null)
                {
                    // Assigns the field directly instead of reading MySworn, so the model is built
                    // from the sworn data rather than empty.
                    m_aMySwornModel = new MySwornModel(msg.swornInfo);
                }
                else
                {
                    m_aMySwornModel.SetUp(msg.swornInfo);
                }
            }
            if (EventUpdateDragonGroupSortInfo != null)
            {
                EventUpdateDragonGroupSortInfo(msg);
            }
        }
        #endregion
        #endregion
        
        #endregion

        #region  以下是方法 处理面板数据逻辑
        /// <summary>
        /// 响应寻龙的人
        /// </summary>
        /// <param name="vMsg"></param> 
        private void ResponseRoleInfoDownMsg(message.SSomeOneResponseGragonGroup748 vMsg)
        {
            // A responder is recorded only when a preparation list exists. Otherwise the message
            // is dropped, but the refresh callback still fires.
            if (DragonTeamInfo.preparationInfo != null && DragonTeamInfo.preparationInfo.responselist != null)
            {
                DragonTeamInfo.preparationInfo.responselist.Add(vMsg.info);

                //当队长不再创建龙团界面门已关时检测，两个人准备并进入时
                if (!CreateLogic.IsShowing && DragonTeamInfo.preparationInfo.responselist.Count == 2)
                {
                    CreateLogic.Open();
                }
            }

            if (RefreshResponsePersonal != null)
            {
                RefreshResponsePersonal();
            }
        }
        /// <summary>
        /// 删除取消响应的人
        /// </summary>
        /// <param name="vMsg"></param>
        private void DeleteCancleResponseDownMsg(message.SSomeCanCelDragonGroupResponse784 vMsg)
        {
            // Without a preparation list there is nothing to remove, and the method returns before
            // the refresh callback.
            if (DragonTeamInfo.preparationInfo == null || DragonTeamInfo.preparationInfo.responselist == null)
            {
                return;
            }
            // Entries are matched by roleId. Only the first match is removed, and an id that is
            // not present is ignored.
            message.ResponseRoleInfo aResponseRoleInfo = DragonTeamInfo.preparationInfo.responselist.Find(P => P.roleId == vMsg.cancelRole.roleId);
            if (aResponseRoleInfo != null)
            {
                DragonTeamInfo.preparationInfo.responselist.Remove(aResponseRoleInfo);
            }
            if (RefreshResponsePersonal != null)
            {
                RefreshResponsePersonal();
            }
        }
        /// <summary>
        /// 获取打开寻龙团的数据的回调
        /// </summary>
        /// <param name="vMsg"></param>
        private void OpenDragonTeamDownMsg(message.SDragonGroupInfo744 vMsg)
        {
            // The model is filled first, so the state checks below use this message's data.
            DragonTeamInfo.SetUp(MoudlePlay, vMsg);
            // The main branch needs OpenThisSystem equal to 1 and the first-open flag off.
            // OpenThisSystem is 0 until DragonStateDownMsg stores levelEnough, so an info message
            // that arrives before the state message leads to the start panel.
            if (OpenThisSystem == 1 && !m_bIsFirstDragonTeamOpen)
            {
                // No team opens the platform panel and preparation opens the creation panel.
                // Having a team opens the details panel, but only when the major info is loaded;
                // otherwise an error is logged and the method returns.
                if (DragonTeamInfo.eDragonGroupStateType == E_DragonGroupStateType.NoDragonTeam)
                {
                    if (!PlatformLogic.IsShowing)
                    {
                        PlatformLogic.Open();
                    }
                }
                else if (DragonTeamInfo.eDragonGroupStateType == E_DragonGroupStateType.Prepareing)
                {
                    if (!CreateLogic.IsShowing)
                    {
                        CreateLogic.Open();
                    }
                }
                else if (DragonTeamInfo.eDragonGroupStateType == E_DragonGroupStateType.HasDragonTeam
                    )
                {

                    if (MoudlePlay.RoleInfo.DragonGroupMajorInfo == null)
                    {
                        LiteCommon.BLog.E("没有我的寻龙团信息");
                        return;
                    }
                    MyUiDragonTeamDetailsLogic.Open();
                }
            }
            else
            {

                if (!StartLogic.IsShowing)
                {
                    StartLogic.Open();
                }
            }
            // When the flag is set, the branch above went to the start panel.
            // RefreshDragonTeamRedPoint(false) then clears the flag and fires the red-point
            // refresh, so the next info message takes the normal branch.
            if (m_bIsFirstDragonTeamOpen)
            {
                RefreshDragonTeamRedPoint(false);
            }
        }
        /// <summary>
        /// 队长催促创建
        /// </summary>
        /// <param name="vMsg"></param>
        private void UrgeLeaderCreateDownMsg(message.SleaderAcceptUrge761 vMsg)
        {
            // The urge result callback runs before the creation panel is opened, if that panel is
            // not already showing.
            if (RefreshUrgeLeaderResult != null)
            {
                RefreshUrgeLeaderResult();
            }
            if (!CreateLogic.IsShowing)
            {
                CreateLogic.Open();
            }
        }
        /// <summary>
        /// 取消寻龙团的面板回调
        /// </summary>
        /// <param name="vMsg"></param>
        private void CancleResponseDownMsg(message.SCancelRespResult756 vMsg)
        {
            // Only result 1 notifies the panel, and other results are ignored.
            if (vMsg.resultCode == 1)
            {
                if (RefreshCancleResult != null)
                {
                    RefreshCancleResult();
                }
            }
        }
        /// <summary>
        /// 队长取消创建
        /// </summary>
        /// <param name="vMsg"></param>
        private void CancleCreateDownMsg(message.SCancelCreateResult758 vMsg)
        {
            if (vMsg.resultCode == 1)
            {
                // Local state is reset to no team and no post before the same cancel callback is
                // used that a member's own cancel uses.
                DragonTeamInfo.eDragonGroupStateType = E_DragonGroupStateType.NoDragonTeam;
                DragonTeamInfo.eTeamHead = DragonTeamPost.None;
                if (RefreshCancleResult != null)
                {
                    RefreshCancleResult();
                }
            }
        }
        /// <summary>
        /// 寻龙团系统是否开放
        /// </summary>
        /// <param name="vMsg"></param>
        private void DragonStateDownMsg(message.SSendDragonGroupState742 vMsg)
        {
            // Copies four server fields. levelEnough feeds OpenThisSystem, which
            // OpenDragonTeamDownMsg compares to 1, and isInDragonGroup overwrites the membership
            // flag.
            CountDown = vMsg.countDownTime;
            BTodayStar = vMsg.isTodayOpen;
            OpenThisSystem = vMsg.levelEnough;
            m_bHasDragonTeam = vMsg.isInDragonGroup;
            if (RefreshSystemOpen != null)
            {
                RefreshSystemOpen();
            }
            
        }
        /// <summary>
        /// 发送主界面的红点信息
        /// </summary>
        /// <param name="vMsg"></param>
        private void RedPointPrompt(message.SRedPointInfo745 vMsg)
        {
            // Replaces the whole mask, so bits removed locally by RemoveRedPointType come back if
            // the server still sends them.
            m_nDragonTeamRedPoint = vMsg.repointType;
            if (RefreshRedPointPrompt != null)
            {
                RefreshRedPointPrompt();
            }
            // Reading the property builds the details logic if needed. ClearRedPoint is called
            // only while that panel is visible.
            if (MyUiDragonTeamDetailsLogic.IsShowing)
            {
                MyUiDragonTeamDetailsLogic.ClearRedPoint();
            }
            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
        }
        /// <summary>
        /// 队长门开了提示已经准备ok
        /// </summary>
        /// <param name="vMsg"></param>
        private void ConfirmCreateDownMsg(message.SConfirmCreateDragonGroupResult763 vMsg)
        {
            if (vMsg.resultCode == 1)
            {
                // Both flags are set before the panel opens, so HaveDragonTeam is already true
                // when the listeners below run.
                BCreateSuccess = true;
                m_bHasDragonTeam = true;
                // The panel opens with the confirmation data. The finish callback is assigned
                // afterwards, so RefreshConfirmCreateResult fires once opening reports it has
                // finished.
                CreateLogic.Open(vMsg);
                BomberUiLogicBase.DelegateOpenFinish aDelegateOpenFinish = (() =>
                {
                    if (RefreshConfirmCreateResult != null)
                    {
                        RefreshConfirmCreateResult(vMsg);
                    }
                });
                // Assignment replaces any earlier finish callback rather than adding to it. The
                // lambda captures vMsg for later use.
                CreateLogic.EventOpenFinish = aDelegateOpenFinish;
                if (EventUpdateHaveDragonTeam != null)
                {
                    EventUpdateHaveDragonTeam();
                }
            }
        }
        #endregion


        #region 结义部分
        /// <summary>
        /// 是否正在发起结义
        /// </summary>
        public bool BInCreateSworning
        {
            get
            {
                // Reads the field, not MySworn, so asking this question never creates an empty
                // sworn model.
                if (m_aMySwornModel == null || !m_aMySwornModel.BInCreateSworning)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 初始化结义
        /// </summary>
        public void  InitSworn()
        {
            //被邀请加入
            ATPackage.Instance.RegistResponseCallback<message.SBeInviteJoinSworn896>((int)ProtocolId.Server.SBeInviteJoinSworn896, HandleBeInviteJoinSworn896);
            //结义询问信息
            ATPackage.Instance.RegistResponseCallback<message.SDoSwornInviteUiInfo899>((int)ProtocolId.Server.SDoSwornInviteUiInfo899, HandleSwornAgreeCreatePlayer);
            //倒计时结束，所有玩家点击同意
            ATPackage.Instance.RegistResponseCallback<message.SAddSomeOneToInviteUi900>((int)ProtocolId.Server.SAddSomeOneToInviteUi900, HandleSwornOneAgreeCreatePlayer);
            //开始排序
            ATPackage.Instance.RegistResponseCallback<message.SStartSwornResult903>((int)ProtocolId.Server.SStartSwornResult903, HandleStartSwornResult);
            //排序结束
            ATPackage.Instance.RegistResponseCallback<message.SConfirmSwornOrderResult908>((int)ProtocolId.Server.SConfirmSwornOrderResult908, HandleSwornSortFinshResult);
            //广播排序完毕
            ATPackage.Instance.RegistResponseCallback<message.SBroadCastSwornOrder906>((int)ProtocolId.Server.SBroadCastSwornOrder906, HandleBroadCastSwornOrderResult);
            //命名完毕
            ATPackage.Instance.RegistResponseCallback<message.SConfirmSwornTitleResult910>((int)ProtocolId.Server.SConfirmSwornTitleResult910, HandleConfirmSwornTitleResult);
            //广播命名完毕
            ATPackage.Instance.RegistResponseCallback<message.SBroadCastSwornTitle911>((int)ProtocolId.Server.SBroadCastSwornTitle911, HandleBroadCastSwornTitle);
            //有玩家离开结义
            ATPackage.Instance.RegistResponseCallback<message.SSomeLeaveSworn912>((int)ProtocolId.Server.SSomeLeaveSworn912, HandleSomeLeaveSworn);

            //结义失败
            ATPackage.Instance.RegistResponseCallback<message.SSwornFail913>((int)ProtocolId.Server.SSwornFail913, HandleSwornFailure);
            //申请加入结义
            ATPackage.Instance.RegistResponseCallback<message.SApplyJoinSwornResult918>((int)ProtocolId.Server.SApplyJoinSwornResult918, HandleApplyJsinSwornResult);
            //结义步骤
            ATPackage.Instance.RegistResponseCallback<message.SBroadCastSwornStep927>((int)ProtocolId.Server.SBroadCastSwornStep927, HandleBroadCastSwornStep);

            //广播添加队员或踢出队员
            ATPackage.Instance.RegistResponseCallback<message.SAgreeJoinSwornResult930>((int)ProtocolId.Server.SAgreeJoinSwornResult930, HandleAgreeJoinSwornResult );
            //广播添加队员或踢出队员
            ATPackage.Instance.RegistResponseCallback<message.SKickSomeInSwornResult932>((int)ProtocolId.Server.SKickSomeInSwornResult932, HandleKickSomeInSwornResult);

            //点击结义返回
            ATPackage.Instance.RegistResponseCallback<message.SClickSwornUiButtonResult898>((int)ProtocolId.Server.SClickSwornUiButtonResult898, HandleClickSwornUiButtonResult);
            //结义称谓返回
            ATPackage.Instance.RegistResponseCallback<message.SModifySwornTitleResult916>((int)ProtocolId.Server.SModifySwornTitleResult916, HandleSetSwornTitleNameResult);
            //断线重连
            ATPackage.Instance.RegistResponseCallback<message.SReconnSwornInfo934>((int)ProtocolId.Server.SReconnSwornInfo934, HandleReconnSwornInfo);

        }

        /// <summary>
        /// 释放结义
        /// </summary>
        public void ReleaseSworn()
        {
            //被邀请加入
            ATPackage.Instance.UnregistResponseCallBack<message.SBeInviteJoinSworn896>((int)ProtocolId.Server.SBeInviteJoinSworn896, HandleBeInviteJoinSworn896);
            //结义询问信息
            ATPackage.Instance.UnregistResponseCallBack<message.SDoSwornInviteUiInfo899>((int)ProtocolId.Server.SDoSwornInviteUiInfo899, HandleSwornAgreeCreatePlayer);
            //倒计时结束，所有玩家点击同意
            ATPackage.Instance.UnregistResponseCallBack<message.SAddSomeOneToInviteUi900>((int)ProtocolId.Server.SAddSomeOneToInviteUi900, HandleSwornOneAgreeCreatePlayer);

            //开始排序
            ATPackage.Instance.UnregistResponseCallBack<message.SStartSwornResult903>((int)ProtocolId.Server.SStartSwornResult903, HandleStartSwornResult);
            //排序结束
            ATPackage.Instance.UnregistResponseCallBack<message.SConfirmSwornOrderResult908>((int)ProtocolId.Server.SConfirmSwornOrderResult908, HandleSwornSortFinshResult);
            //广播排序完毕
            ATPackage.Instance.UnregistResponseCallBack<message.SBroadCastSwornOrder906>((int)ProtocolId.Server.SBroadCastSwornOrder906, HandleBroadCastSwornOrderResult);
            //命名玩家返回
            ATPackage.Instance.UnregistResponseCallBack<message.SConfirmSwornTitleResult910>((int)ProtocolId.Server.SConfirmSwornTitleResult910, HandleConfirmSwornTitleResult);
            //广播命名完毕
            ATPackage.Instance.UnregistResponseCallBack<message.SBroadCastSwornTitle911>((int)ProtocolId.Server.SBroadCastSwornTitle911, HandleBroadCastSwornTitle);
            //有玩家离开结义
            ATPackage.Instance.UnregistResponseCallBack<message.SSomeLeaveSworn912>((int)ProtocolId.Server.SSomeLeaveSworn912, HandleSomeLeaveSworn);
            //结义失败
            ATPackage.Instance.UnregistResponseCallBack<message.SSwornFail913>((int)ProtocolId.Server.SSwornFail913, HandleSwornFailure);
            //申请加入结义
            ATPackage.Instance.UnregistResponseCallBack<message.SApplyJoinSwornResult918>((int)ProtocolId.Server.SApplyJoinSwornResult918, HandleApplyJsinSwornResult);
            //结义步骤
            ATPackage.Instance.UnregistResponseCallBack<message.SBroadCastSwornStep927>((int)ProtocolId.Server.SBroadCastSwornStep927, HandleBroadCastSwornStep);

            //广播添加队员或踢出队员
            ATPackage.Instance.UnregistResponseCallBack<message.SAgreeJoinSwornResult930>((int)ProtocolId.Server.SAgreeJoinSwornResult930, HandleAgreeJoinSwornResult);
            //广播添加队员或踢出队员
            ATPackage.Instance.UnregistResponseCallBack<message.SKickSomeInSwornResult932>((int)ProtocolId.Server.SKickSomeInSwornResult932, HandleKickSomeInSwornResult);

            //点击结义返回
            ATPackage.Instance.UnregistResponseCallBack<message.SClickSwornUiButtonResult898>((int)ProtocolId.Server.SClickSwornUiButtonResult898, HandleClickSwornUiButtonResult);
            //结义称谓返回
            ATPackage.Instance.UnregistResponseCallBack<message.SModifySwornTitleResult916>((int)ProtocolId.Server.SModifySwornTitleResult916, HandleSetSwornTitleNameResult);
            //断线重连
            ATPackage.Instance.UnregistResponseCallBack<message.SReconnSwornInfo934>((int)ProtocolId.Server.SReconnSwornInfo934, HandleReconnSwornInfo);
        }
        /// <summary>
        /// 退出结义
        /// </summary>
        public void SendExitSworn()
        {
            message.CExitSworn939 msg = new message.CExitSworn939();
            // Sends the exit request with no confirmation and changes no local state here.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 踢出结义
        /// </summary>
        /// <param name="nRoleId"></param>
        public void SendKickSomeInSworn(int  nRoleId)
        {
            message.CKickSomeInSworn931 msg = new message.CKickSomeInSworn931();
            // The role id is sent as given; the model is updated only when
            // HandleKickSomeInSwornResult arrives.
            msg.roleId = nRoleId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求登陆结义面板后的信息
        /// </summary>
        public void SendReqSwornInviteUiInfo()
        {
            message.CReqSwornInviteUiInfo917 msg = new message.CReqSwornInviteUiInfo917();
            // The same request that OnFindPathEnd sends after reaching the sworn NPC.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求设置结义称谓
        /// </summary>
        public void SendSetTitleName(string strTitleName)
        {
            message.CModifySwornTitle915 msg = new message.CModifySwornTitle915();
            // The stored title changes only when HandleSetSwornTitleNameResult receives result 1.
            msg.newTitle = strTitleName;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 发送订制初始化信息
        /// </summary>
        public void SendSwornInitBtn  (int nType)
        {
            // Type 3 skips the team check. For any other type, a player in a team is asked first;
            // on confirm the team exit is sent and then the sworn request, and declining sends
            // nothing.
            if (nType != 3)
            {
                if (MoudlePlay.TeamLogic.HaveTeam)
                {
                    UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = delegate ()
                    {
                        //离开队伍
                        MoudlePlay.TeamLogic.SendExitTeam();
                        SendSwornInit(nType);
                    };
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(90095842, aDelegateBtnCallBack);
                    // Returning here keeps the request from going out before the player answers.
                    // It is sent later from the callback.
                    return;
                }
            }
         
            SendSwornInit(nType);
        }
        public void SendSwornInit(int nType)
        {
            message.CClickSwornUiButton895 msg = new message.CClickSwornUiButton895();
            // HandleClickSwornUiButtonResult reads the echoed reqType and treats 3 differently
            // from the other types.
            msg.reqType = nType;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 发送同意加入结义
        /// </summary>
        public void SendAgreeJoinSworn()
        {
            message.CAgreeJoinSworn897 msg = new message.CAgreeJoinSworn897();
            // Takes no arguments; the server ties the agreement to the invite it sent in
            // SBeInviteJoinSworn896.
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        #region handle

        /// <summary>
        /// 断线重连
        /// </summary>
        /// <param name="msg"></param>
        private void HandleReconnSwornInfo(message.SReconnSwornInfo934 msg)
        {
            // After a reconnect, the sworn tab is opened and state is replayed through the normal
            // handlers by building local copies of the live messages. The member list goes first,
            // then the step and countdown.
            MyUiDragonTeamDetailsLogic.Open(EMyDragonTeamDetails.Sworn);
            message.SDoSwornInviteUiInfo899 msgAgree = new message.SDoSwornInviteUiInfo899();
            msgAgree.agreeMemList.AddRange(msg.agreeMemList);
            // A message built here is fed to the same handler that live invite-info messages use,
            // so the model is updated the same way.
            HandleSwornAgreeCreatePlayer(msgAgree);
            message.SBroadCastSwornStep927 msgStep = new message.SBroadCastSwornStep927();
            msgStep.countDown = msg.countDown;
            msgStep.swornStep = msg.currSwornStep;
            // Passing the step through HandleBroadCastSwornStep also plays the finish movie if the
            // reconnect lands on the final step.
            HandleBroadCastSwornStep(msgStep);

        }
        /// <summary>
        /// 玩家设置了结义称谓
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSetSwornTitleNameResult(message.SModifySwornTitleResult916 msg)
        {
            if (msg.resultCode == 1)
            {
                // The title is stored only when a sworn model already exists, but listeners are
                // notified in either case. Any code other than 1 shows one failure notice.
                if (m_aMySwornModel != null)
                {
                    m_aMySwornModel.SwornName = msg.newTitle;
                }
                if (EventUpdateSwornTitleName != null)
                {
                    EventUpdateSwornTitleName();
                }
            }
            else
            {
                MoudlePlay.ShowNotice(90095851);
            }
        }
        /// <summary>
        /// 点击结义的返回
        /// 
        /// </summary>
        /// <param name="msg"></param>
        private void HandleClickSwornUiButtonResult(message.SClickSwornUiButtonResult898 msg)
        {
            if (msg.resultCode == 1)
            {
                // On success, any type other than 3 closes the details panel and starts walking to
                // the sworn NPC, while type 3 only shows a notice.
                if (3 != msg.reqType)
                {
                    if (MyUiDragonTeamDetailsLogic.IsShowing)
                    {
                        MyUiDragonTeamDetailsLogic.Close();
                    }
                    //判定是否已经找到NPC有就就向NPC处移动
                    FindSwornNpc();
                }
                else
                {
                    MoudlePlay.ShowNotice(90095762);
                }
            }
            else if (msg.resultCode == 13)
            {
                //物品不足打开快速购买界面
                if (SwornConfigData.Get().SwornUseItem != null
                    && SwornConfigData.Get().SwornUseItem.Count > 0)
                {
                    // Code 13 opens quick buy for the first configured sworn item, and only when
                    // the config lists at least one; other codes do nothing.
                    MoudlePlay.OpenUiForType(E_UIForType.UI_QuickBuy, SwornConfigData.Get().SwornUseItem[0].nItemDataID);
                }
            }
        }

        private void FindSwornNpc()
        {
            // Builds a user-level path to the configured NPC and its world, then hands it to the
            // player's controller.
            CNpcFindPath aFindPath = new CNpcFindPath(SwornConfigData.Get().SwornNpcWorldId, E_FindPathLevel.User, SwornConfigData.Get().SwornNpcID);
            //找到NPC面板并检测是否发起结义
            MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aFindPath);
            // The subscription is added after the path is applied, and OnFindPathEnd removes it
            // again when the path ends.
            MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
        }

        /// <summary>
        /// 结义creat
        /// </summary>
        /// <param name="bArrive"></param>
        /// <param name="aFindPathPara"></param>
        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // Only an arrival opens the sworn tab and requests sworn and team info.
            if (bArrive)
            {
                MyUiDragonTeamDetailsLogic.Open(EMyDragonTeamDetails.Sworn);
                //请求结义信息和龙团信息
                message.CReqSwornInviteUiInfo917 msg = new message.CReqSwornInviteUiInfo917();
                ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
            }
            // The handler unsubscribes whether or not the player arrived, so each FindSwornNpc
            // call gets exactly one end callback.
            MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
        }
        /// <summary>
        /// 有玩家被踢出结义
        /// </summary>
        /// <param name="msg"></param>
        private void HandleKickSomeInSwornResult(message.SKickSomeInSwornResult932 msg)
        {
            // IsSwornNull returns true when the sworn model and its create model both exist, so
            // the removal runs only then.
            if (IsSwornNull())
            {
                m_aMySwornModel.PlayerSwornCreateModel.RemoveSwornPlayer(msg.roleId);
            }
        }
        /// <summary>
        /// 广播玩家同意加入结义
        /// </summary>
        /// <param name="msg"></param>
        private void HandleAgreeJoinSwornResult(message.SAgreeJoinSwornResult930 msg)
        {
        }

        /// <summary>
        /// 结义步骤
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBroadCastSwornStep(message.SBroadCastSwornStep927 msg)
        {
            ESwornCreateType eSwornCreateType = (ESwornCreateType)msg.swornStep;
            // The details logic always receives the step, even with no model. The create model
            // also receives the step and countdown when it exists.
            MyUiDragonTeamDetailsLogic.SetSwornCreateState(eSwornCreateType);
            if (IsSwornNull())
            {
                m_aMySwornModel.PlayerSwornCreateModel.SetSwornCreateType(eSwornCreateType, msg.countDown);
            }
            // On the finish step the details panel closes and a finish movie plays, and closing
            // the movie reopens details on the sworn tab.
            if (eSwornCreateType == ESwornCreateType.SwornFinsh)
            {
                if (MyUiDragonTeamDetailsLogic.IsShowing)
                {
                    MyUiDragonTeamDetailsLogic.Close();
                }
                UiSwornCreateFinshMovieLogic aFinshsMovie = new UiSwornCreateFinshMovieLogic();
                // EventClose is set before Open, so the reopen is in place however the movie is
                // closed.
                aFinshsMovie.EventClose = PlayerSwornFinshMovie;
                aFinshsMovie.Open();
            }
        }

        private void PlayerSwornFinshMovie()
        {
            // Runs as the movie's close callback and brings the player back to the sworn tab.
            MyUiDragonTeamDetailsLogic.Open(EMyDragonTeamDetails.Sworn);

        }

        private void HandleApplyJsinSwornResult(message.SApplyJoinSwornResult918 msg)
        {

        }
        /// <summary>
        /// 结义失败
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSwornFailure(message.SSwornFail913 msg)
        {
            // Notices and closing happen only while the details panel is showing. failCode 1
            // notifies only non-leaders, 2 notifies everyone, and other codes close silently.
            if (MyUiDragonTeamDetailsLogic.IsShowing)
            {
                if (msg.failCode == 1 && !BTeamLeader)
                {
                    MoudlePlay.ShowNotice(90095837);
                }
                else if (msg.failCode == 2)
                {
                    MoudlePlay.ShowNotice(90095981);
                }
                MyUiDragonTeamDetailsLogic.Close();

            }
            // The sworn model is dropped in every case, so the next MySworn read builds an empty
            // one.
            m_aMySwornModel = null;
        }
        /// <summary>
        /// 有玩家离开结义
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSomeLeaveSworn(message.SSomeLeaveSworn912 msg)
        {
            if (IsSwornNull())
            {
                // The leaver is removed from the create model when it exists.
                m_aMySwornModel.PlayerSwornCreateModel.RemoveSwornPlayer(msg.roleId);
            }
            // If the leaver is this player, the details panel closes even when no model was there
            // to update.
            if (msg.roleId == MoudlePlay.RoleInfo.RoleId)
            {
                MyUiDragonTeamDetailsLogic.Close();
            }
        }
        /// <summary>
        /// 广播结义玩家命名
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBroadCastSwornTitle(message.SBroadCastSwornTitle911 msg)
        {
            if (IsSwornNull())
            {
                // Stores the broadcast title for that role on the create model when it exists.
                m_aMySwornModel.PlayerSwornCreateModel.SetSwornTitle(msg.roleId, msg.titleName);
            }
        }
        /// <summary>
        /// 确认玩家结义命名结果
        /// </summary>
        /// <param name="msg"></param>
        private void HandleConfirmSwornTitleResult(message.SConfirmSwornTitleResult910 msg)
        {

        }


        /// <summary>
        /// 广播发起人确定结义排序（或收到排序改变状态时要改变自己本地排序）
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBroadCastSwornOrderResult(message.SBroadCastSwornOrder906 msg)
        {
            if (IsSwornNull())
            {
                // The whole order message goes to the create model, which applies the broadcast
                // order locally.
                m_aMySwornModel.PlayerSwornCreateModel.SetSwornSort(msg);
            }
        }
        /// <summary>
        /// 确认结义排序顺序通知
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSwornSortFinshResult(message.SConfirmSwornOrderResult908 msg)
        {
          
        }
        /// <summary>
        /// 开始排序
        /// </summary>
        /// <param name="msg"></param>
        private void HandleStartSwornResult(message.SStartSwornResult903 msg)
        {
         
        }



        /// <summary>
        /// 单人同意创建
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSwornOneAgreeCreatePlayer(message.SAddSomeOneToInviteUi900 msg)
        {
            if (IsSwornNull())
            {
                // Adds a single member, with both flags passed as false.
                m_aMySwornModel.PlayerSwornCreateModel.AddSwornPlayer(msg.addMemberInfo, false, false);
            }
        }
        /// <summary>
        /// 所有人同意创建
        /// </summary>
        /// <param name="msg"></param>
        private void HandleSwornAgreeCreatePlayer(message.SDoSwornInviteUiInfo899 msg)
        {
            if (IsSwornNull())
            {
                // Adds the whole agreed list. HandleReconnSwornInfo also calls this with a message
                // it builds itself after a reconnect.
                MySworn.PlayerSwornCreateModel.AddSwornPlayer(msg.agreeMemList);
            }
        }
        /// <summary>
        /// 玩家被询问加入结义
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBeInviteJoinSworn896(message.SBeInviteJoinSworn896 msg)
        {
            // One box is kept and reused, and an invite that arrives while it is showing is
            // dropped, so at most one invite prompt is visible at a time.
            if (m_uiInviteJoinLogic == null)
            {
                m_uiInviteJoinLogic = new UiMessageBoxLogic();
            }
            if (m_uiInviteJoinLogic.IsShowing)
            {
                return;
            }
            // The default is the plain join path with its text. swornState 1 switches to the
            // creation-join path and its text and sets nRemainingTime to 10 on the box.
            UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = ClickAgreeJoinSure;
            int changeTale = 90095990;
            if (msg.swornState == 1)
            {

                aDelegateBtnCallBack = ClickCreateSwornAgreeJoinSure;
                changeTale = 90095770;
                m_uiInviteJoinLogic.nRemainingTime = 10;

            }
            // The title text and the body text, which is filled with the group name and the
            // inviter's name, are resolved before the box opens.
            m_uiInviteJoinLogic.OpenAskBox(CTools.GetTextByStrID(90095769), CTools.GetTextByStrID(changeTale, msg.groupName, msg.invitedRoleName), aDelegateBtnCallBack);
        }
        /// <summary>
        /// 点击同意加入
        /// </summary>
        private void ClickAgreeJoinSure()
        {
            // The plain join path sends the agreement at once, without moving the player.
            SendAgreeJoinSworn();
        }
        private void ClickCreateSwornAgreeJoinSure()
        {
            // Same leave-team confirmation as SendSwornInitBtn, but confirming walks the player to
            // the sworn NPC instead of sending a request, and declining does nothing.
            if (MoudlePlay.TeamLogic.HaveTeam)
            {
                UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = delegate ()
                {
                    //离开队伍
                    MoudlePlay.TeamLogic.SendExitTeam();
                    FindSwornNpc();
                };
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90095982), aDelegateBtnCallBack, "");
            }
            else
            {
                FindSwornNpc();
            }
        }

        #endregion

        /// <summary>
        /// 添加玩家信息
        /// </summary>
        /// <param name="list"></param>
        public void UpdateSwornPlayerInfo(List<message.SwornMemberSimpleInfo> list)
        {
  
            // Reading MySworn creates the model when it is absent, so the members are always
            // added; listeners are notified afterwards.
            if (MySworn != null)
            {
                MySworn.AddSwornPlayers(list);
            }
            if (EventUpdateSwornRoleInfo != null)
            {
                EventUpdateSwornRoleInfo();
            }
        }
        /// <summary>
        /// 检测是否为空
        /// </summary>
        /// <returns></returns>
        private bool IsSwornNull()
        {
            // Returns true when the sworn model and its create model both exist, and false with an
            // error log otherwise. The first test reads MySworn, which creates the model when it
            // is absent, so calling this can itself build an empty sworn model.
            if (MySworn == null || MySworn.PlayerSwornCreateModel == null)
            {
                if (m_aMySwornModel == null)
                {
                    LiteCommon.BLog.E("结义信息为空 + " + "m_aMySwornModel is Null ");
                    return false;
                }
                if (m_aMySwornModel.PlayerSwornCreateModel == null)
                {
                    LiteCommon.BLog.E("结义信息为空 + " + "m_aMySwornModel.PlayerSwornCreateModel is Null ");
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region 寻龙团是否第一次开启
        /// <summary>
        /// 是否第一次调用了龙团相关接口
        /// </summary>
        private bool m_bIsFirstDragonTeamOpen = false;
        /// <summary>
        /// 返回是否第一次进入一次是否第一次开启寻龙团面板
        /// </summary>
        public bool IsFirstDragonTeamOpen
        {
            get
            {
                // Exposes the flag that OpenDragonTeamDownMsg checks; true there sends the player
                // to the start panel.
                return m_bIsFirstDragonTeamOpen;
            }
        }

        /// <summary>
        /// 刷新寻龙团红点
        /// </summary>
        /// <param name="_bIsFirstOpen">是否设置为第一次开启</param>
        public void RefreshDragonTeamRedPoint(bool _bIsFirstOpen)
        {
            // Stores the caller's value. Passing true makes the next OpenDragonTeamDownMsg show
            // the start panel and then reset the flag to false.
            m_bIsFirstDragonTeamOpen = _bIsFirstOpen;
            //刷新红点
            if (RefreshRedPointPrompt != null)
            {
                // The red-point refresh fires on every call, whatever value was passed.
                RefreshRedPointPrompt();
            }
        }
        #endregion
    }
}
