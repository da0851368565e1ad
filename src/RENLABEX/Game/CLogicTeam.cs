/*
 * Keeps the client-side state of the player's team and turns server team messages into that state,
 * into notices and into calls on the public delegate fields that other code subscribes to. Create
 * registers one handler per server message and hooks world and master events, and Release removes
 * the same set, so the two must stay paired. Handlers write m_aMyTeamInfo, which is null outside a
 * team, the pending apply and invite lists and the team target, then raise the matching delegates.
 * Follow state is split between the cached m_bIsFollowed, the E_TeamFollow secondary state of the
 * self sprite and TeamFollowed, which the follow code in the same class drives.
 */
using System;
using LiteExtra;
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Map;
using message;
using LiteCommon;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game 
{
    public partial class CLogicTeam : CLogicBase
    {
        /// <summary>
        /// Cast straight from the quit message's quitType in HandleQuitTeamMsg, so the order of
        /// members matters: 0 is Exit, 1 KickedOut, 2 TeamDissolve.
        /// </summary>
        public enum E_TeamExit
        { 
            Exit,
            KickedOut,
            TeamDissolve,
        }

        /// <summary>
        /// Phases of following held in TeamFollowed: None when not following, Followed while
        /// tracking the leader, FollowedChangeMap while the leader is out of view or on another
        /// map, FollowedAttack while joining the leader's fight, and FollowedPlayerControls while
        /// the player steers by hand.
        /// </summary>
        public enum E_FollowedState
        {
            None,
            Followed,
            FollowedChangeMap,
            FollowedAttack,
            FollowedPlayerControls,
        }

        public enum MoveType
        {
            Refuse,
            Agree,
            Enemy,
        }

        /// <summary>
        /// Each delegate type backs one public field below; the class invokes a field only after a
        /// null check, so having no subscriber is allowed and no return value is awaited.
        /// </summary>
        public delegate void DelegateCreateTeamSuccess(CTeamInfo aTeamInfo);
        public delegate void DelegateJoinTeam(CTeamInfo aTeamInfo);
        public delegate void DelegateTeamRoleStateChange(int nSpriteId, bool bIsTrue);
        public delegate void DelegateTeamLeaderChange(int nSpriteId);
        public delegate void DelegateTeamMemberInviteTime(int nSpriteId, int inviteTime);
        public delegate void DelegateTeamInfoUpdate(CTeamInfo aTeamInfo);
        public delegate void DelegateBeApplyJoinTeam(CBeApplyJoinTeamPlayerInfo result);
        public delegate void DelegateApplyJoinTeamOperate(int nSpringId);
        public delegate void DelegateTeamChange(CTeamInfo aTeamInfo);
        public delegate void DelegateBeInvite(CBeInviteTeamInfo inviteTeamInfo);
        public delegate void DelegateExitTeam(int spriteId, E_TeamExit teamExit);
        public delegate void DelegateTeamTargetModify();
        public delegate void DelegateApplyInviteRefuseOrFail(int nTeamId, int nSpriteId);
        public delegate void DelegateApplyInviteSuccess();
        public delegate void DelegateSendApplyTeamResult(bool bResult, int nTeamId);
        public delegate void DelegateSendInviteJoinTeamResult(int nSpriteId);
        public delegate void DelegateTeamTargetUpdate(CTeamTargetInfo aTargetInfo);
        public delegate void DelegateTeamMemberWorldChange();
        public delegate void DelegateAddTeamMember(int spriteId);
        public delegate void DelegateTeamMemberHpUpdate();
        public delegate void ShowApplyRedPointHanle(bool bShow);
        public delegate void DelegateSummonTeamMateCDTime();
        public delegate void DelegateFollowStatesChange(bool isFollowed);
        public delegate void DelegatRefreshChangePet(int nSpriteID);
        public DelegateTeamInfoUpdate EventTeamInfoUpdate;
        public DelegateCreateTeamSuccess EventCreateTeamSuccess;
        public DelegateJoinTeam EventJoinTeam;
        public DelegateTeamRoleStateChange EventTeamRoleStateChange;
        public DelegateTeamLeaderChange EventTeamLeaderChange;
        public DelegateTeamMemberInviteTime EventTeamMemberInviteTime;
        public DelegateTeamChange EventTeamChange;
        public DelegateBeApplyJoinTeam EventBeApplyJoinTeam;
        public DelegateApplyJoinTeamOperate EventApplyJoinOperateResult;
        public DelegateExitTeam EventExitTeam;
        public DelegateTeamTargetModify EventTeamTargetModify;
        public DelegateApplyInviteRefuseOrFail EventApplyInviteRefuseOrFail;
        public DelegateApplyInviteSuccess EventApplyInviteSuccess;
        public DelegateSendApplyTeamResult EventSendApplyTeamResult;
        public DelegateSendInviteJoinTeamResult EventSendInviteTeamResult;
        public DelegateBeInvite EventBeInvite;
        /// <summary>
        /// Raised by IsFollowedSetter, and only when the requested value differs from the current
        /// follow flag.
        /// </summary>
        public DelegateFollowStatesChange EventFollowStatesChange;
        public ShowApplyRedPointHanle ShowApplyRedPoint;
        public DelegateTeamTargetUpdate EventTeamTargetUpdate;
        public DelegateTeamMemberWorldChange EventTeamMemberWorldChange;
        public DelegateAddTeamMember EventAddTeamMember;
        public DelegateTeamMemberHpUpdate EventTeamMemberHpUpdate;
        public DelegateSummonTeamMateCDTime EventSummonTeamMateCDTime;
        public DelegatRefreshChangePet EventRefreshChangePet;
        /// <summary>
        /// Returns the live list itself; changes made through it skip the notice count updates that
        /// the handlers perform.
        /// </summary>
        public List<CBeInviteTeamInfo> BeInviteTeamList { get { return m_ltBeInviteTeamList; } }
        /// <summary>
        /// Recreates the list when it is null, so the count reads 0 instead of throwing;
        /// ApplyJoinCount uses the same guard.
        /// </summary>
        public int BeInviteCount { get { if(m_ltBeInviteTeamList == null) { m_ltBeInviteTeamList = new List<CBeInviteTeamInfo>(); } return m_ltBeInviteTeamList.Count; } }
        /// <summary>
        /// Players who asked to join this team, at most one entry per sprite id; filled by
        /// HandleBeApplyJoinTeamMsg and emptied on create, join, quit or handing over leadership.
        /// </summary>
        private List<CBeApplyJoinTeamPlayerInfo> m_ltApplyJoinList = new List<CBeApplyJoinTeamPlayerInfo>();
        /// <summary>
        /// Pending invitations to other teams; HandleBeInviteTeamMsg refuses an entry whose team id
        /// or sender sprite id is already present.
        /// </summary>
        private List<CBeInviteTeamInfo> m_ltBeInviteTeamList = new List<CBeInviteTeamInfo>();
        /// <summary>
        /// These UI logic objects are created on first read of their properties below, each with
        /// the module as argument.
        /// </summary>
        private UiInstanceGroupListLogic m_aUiInstanceGroupListLogic;
        private UiApplyTeamLogic m_aUiApplyTeamLogic;
        private UiFindAcupointMapLogic m_iFindAcupointMapLogic;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// HaveTeam and InTeam both report true just when this is not null, so nulling it is how
        /// leaving a team is expressed.
        /// </summary>
        private CTeamInfo m_aMyTeamInfo;
        /// <summary>
        /// Reset to 0 by ClearStateChangingMap on every map change.
        /// </summary>
        private int m_nCollisionInstanceGateSpriteId;
        private RENLABEX.Ui.TimeLeftNoticeHelper m_noticeHelper;
        private DateTime m_aInviteCoolDownTime;
        /// <summary>
        /// Team name cached on join and on each added member; HandleApplyInviteResult shows it in
        /// the joined-team notice.
        /// </summary>
        private string strTeamName;
        /// <summary>
        /// Role ids of pending transfer calls in arrival order, without duplicates.
        /// </summary>
        private List<int> m_ltTransferList = new List<int>();
        /// <summary>
        /// Role id the open transfer confirm window is about; -1 when none is current.
        /// </summary>
        private int nCurrentTransferId = -1;
        /// <summary>
        /// Closed and nulled by CloseMessageBox once a one-shot result handler reports success.
        /// </summary>
        private UiMessageBoxWithItemLogic m_messageBox;
        /// <summary>
        /// Recreates the list when null so the count reads 0 rather than throwing.
        /// </summary>
        public int ApplyJoinCount { get { if (m_ltApplyJoinList == null) { m_ltApplyJoinList = new List<CBeApplyJoinTeamPlayerInfo>(); } return m_ltApplyJoinList.Count; } }
        /// <summary>
        /// Newest entry first, with no duplicates or empty strings; Create seeds it with three
        /// texts and Release empties it.
        /// </summary>
        public List<string> m_arrRecruitmentHistoryInformation = new List<string>();

        /// <summary>
        /// Sent as the state field of the match request that RemoveMember can offer; reset to
        /// MatchingTeam when this player leaves the team.
        /// </summary>
        public ETeamMatchingType MatchingType = ETeamMatchingType.MatchingTeam;

        private UITeamTargetLogic m_TeamTargetLogic;

        public CMoudlePlay iMoudlePlay { get { return m_iMoudlePlay; } }
        /// <summary>
        /// Plain field access: setting it raises no team event, unlike the message handlers that
        /// replace the team.
        /// </summary>
        public CTeamInfo MyTeamInfo
        {
            get
            {
                return m_aMyTeamInfo;
            }

            set
            {
                m_aMyTeamInfo = value;
            }
        }

        /// <summary>
        /// Created on first read and then kept; Release drops the instance only when it is showing
        /// at that moment.
        /// </summary>
        public UiApplyTeamLogic UIApplyTeamLogic
        {
            get
            {
                if (m_aUiApplyTeamLogic == null)
                {
                    m_aUiApplyTeamLogic = new UiApplyTeamLogic(m_iMoudlePlay);
                }
                return m_aUiApplyTeamLogic;
            }
        }

        /// <summary>
        /// Same lazy creation as UIApplyTeamLogic, with the same Release rule.
        /// </summary>
        public UiInstanceGroupListLogic UIInstanceGroupList
        {
            get
            {
                if (m_aUiInstanceGroupListLogic == null)
                {
                    m_aUiInstanceGroupListLogic = new UiInstanceGroupListLogic(m_iMoudlePlay);
                }
                return m_aUiInstanceGroupListLogic;
            }
        }
     
        /// <summary>
        /// Created on first read; Release neither closes nor drops it.
        /// </summary>
        public UiFindAcupointMapLogic UIFindAcupointMapLogic
        {
            get
            {
                if (m_iFindAcupointMapLogic == null)
                {
                    m_iFindAcupointMapLogic = new UiFindAcupointMapLogic(m_iMoudlePlay);
                }

                return m_iFindAcupointMapLogic;
            }
        }

        public enum E_FindAcupointResultType
        {
            AreaTimeOut,
            EventTimeOut,
            ContinueTimeOut,
            FailEvent,
        }

        /// <summary>
        /// Created on first read with this object as owner; handlers write TargetTemplateData and
        /// TargetInstanceId on it whenever the team target changes.
        /// </summary>
        public UITeamTargetLogic TeamTargetLogic
        {
            get
            {
                if (m_TeamTargetLogic == null)
                {
                    m_TeamTargetLogic = new UITeamTargetLogic(this);
                }
                return m_TeamTargetLogic;
            }
        }

        public List<CBeApplyJoinTeamPlayerInfo> BeApplyJoinTeamList
        {
            get
            {
                return m_ltApplyJoinList;
            }
        }

        public DateTime InviteCoolDownTime
        {
            get
            {
                return m_aInviteCoolDownTime;
            }
        }

        /// <summary>
        /// Sprite of the leader used while following; it can be null inside a team whenever the
        /// leader is not in view.
        /// </summary>
        public CRoamSprite TeamLeader
        {
            get
            {
                return m_aTeamLeader;
            }

            set
            {
                // Same reference: nothing to do, which also keeps the skill handler from being
                // added twice.
                if (m_aTeamLeader == value)
                {
                    return;
                }

                // The old leader's attack is stopped and its skill event unhooked before
                // replacement, so a former leader's skills no longer drive this player.
                if (m_aTeamLeader != null)
                {
                    this.StopTeamLeaderAction();
                    m_aTeamLeader.MechSkill.EventUseSkill -= TeamLeaderAction;
                }

                m_aTeamLeader = value;

                if (m_aTeamLeader != null)
                {
                    // From here on each skill the new leader uses calls TeamLeaderAction.
                    m_aTeamLeader.MechSkill.EventUseSkill += TeamLeaderAction;

                    if (m_aMyTeamInfo != null && m_aMyTeamInfo.leaderMember != null)
                    {
                        m_iMoudlePlay.World.GetController(m_aMyTeamInfo.leaderMember.nSpriteID);
                    }
                }
            }
        }

        /// <summary>
        /// Reading this property has side effects: when the world's self sprite differs from the
        /// bound one, the E_TeamFollow callbacks move from the old sprite to the new one and the
        /// flag is reloaded from the new sprite's state.
        /// </summary>
        public bool IsFollowed
        {
            get
            {
                if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null && m_aSelf != m_iMoudlePlay.World.Self)
                {
                    if (m_aSelf != null)
                    {
                        m_aSelf.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow, OnStateFollowedChange, OnStopFollowedChange);
                    }

                    m_aSelf = m_iMoudlePlay.World.Self;
                    m_aSelf.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow, OnStateFollowedChange, OnStopFollowedChange);
                    // After rebinding, the cached flag matches the sprite's actual state; without
                    // a change of self sprite the cached value is returned as is.
                    m_bIsFollowed = m_aSelf.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow);
                }

                return m_bIsFollowed;
            }

            // Writes only the cached flag; becoming true also marks the next leader position
            // request as the first one, which SendTeamLeaderPos sends as startFollow.
            private set
            {
                m_bIsFollowed = value;
                if (value)
                {
                    bFirstFollowed = true;
                }
            }
        }
        /// <summary>
        /// Asks the self sprite's state directly instead of the cached flag.
        /// </summary>
        public bool SelfIsFollow
        {
            get
            {
                // No sprite bound yet: reading IsFollowed binds the current self sprite so the
                // check below has one.
                if (m_aSelf == null)
                {
                    bool bIsFollowed = this.IsFollowed;
                }

                if (m_aSelf != null && m_aSelf.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Changes the actual E_TeamFollow state on the self sprite; m_bIsFollowed itself is
        /// written by the callbacks that IsFollowed registers for that state. Setting the value the
        /// flag already holds does nothing and raises no event.
        /// </summary>
        private bool IsFollowedSetter
        {
            set
            {
                if (value != this.IsFollowed)
                {
                    if (value)
                    {
                        m_iMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow);
                        // A fresh follow starts with no path in progress, so RefreshSelfMove first
                        // checks the distance to the leader.
                        m_bTeamFollowedPath = false;
                    }
                    else
                    {
                        m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow);

                        // Leaving during a leader-triggered attack also leaves the leader-action
                        // and path-finding states entered for it.
                        if (TeamFollowed == E_FollowedState.FollowedAttack)
                        {
                            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollowLeaderAction);
                            m_iMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath);
                        }

                        TeamFollowed = E_FollowedState.None;
                        // Clearing TeamLeader unhooks the leader's skill event through its setter.
                        this.TeamLeader = null;
                    }

                    // Listeners learn the requested value, not a value reread from the sprite.
                    if (this.EventFollowStatesChange != null)
                        this.EventFollowStatesChange(value);
                }
            }
        }

        private bool m_bIsFollowed;
        /// <summary>
        /// Self sprite the follow callbacks are registered on; compared against the world's self on
        /// each IsFollowed read.
        /// </summary>
        private CPlayerSelfSprite m_aSelf;
        private CRoamSprite m_aTeamLeader;
        /// <summary>
        /// Set when following begins and consumed by the first SendTeamLeaderPos.
        /// </summary>
        private bool bFirstFollowed;
        public bool HaveTeam
        {
            get
            {
                if (m_aMyTeamInfo != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Team matching target id, taken from every server target message and restored to 59000001
        /// by Create, ClearTeamInfo, and quit or leader-change handling when the current target
        /// cannot be used.
        /// </summary>
        public int TeamTargetId { get; set; }

        /// <summary>
        /// Looked up from TeamTargetId on every read, so it tracks later id changes; null when the
        /// id has no data.
        /// </summary>
        public TeamMatchingData TeamTargetTempLate
        {
            get
            {
                return TeamMatchingData.GetTargetById(TeamTargetId);
            }
        }

        /// <summary>
        /// Tick value until which the leader's summon stays on cooldown; 0 means no summon has
        /// succeeded yet.
        /// </summary>
        public int SummonTeamMateTime
        {
            get
            {
                return nSummonTeammateTime;
            }
        }

        private int nSummonTeammateTime = 0;

        public CLogicTeam.E_FollowedState TeamFollowed
        {
            get
            {
                return m_eTeamFollowed;
            }

            set
            {
                // Assigning the current state returns at once, so the reset below runs only on a
                // real change.
                if ( m_eTeamFollowed == value)
                {
                    return;
                }

                if ( m_iMoudlePlay!=null && m_iMoudlePlay.World!=null && 
                     m_iMoudlePlay.World.Self != null && m_iMoudlePlay.World.Self.MechStatus!=null)
                {
                    // Leaving None, with a self sprite present, clears the flag that blocks
                    // following into the leader's map, so each new follow session starts
                    // unblocked.
                    switch (m_eTeamFollowed)
                    {
                        case E_FollowedState.None:
                            m_bTeamLeaderMapNoFollowed = false;
                            break;
                    }
                }

                m_eTeamFollowed = value;
            }
        }

        private E_FollowedState m_eTeamFollowed;

        /// <summary>
        /// Inserts at the front so the list reads newest first. Example: from [B], adding A gives
        /// [A, B], and adding B again leaves it unchanged.
        /// </summary>
        public void AddRecruitmentHistoryInformation(String RecruitmentHistoryInformation)
        {
            if (String.IsNullOrEmpty(RecruitmentHistoryInformation)) return;
            if (!m_arrRecruitmentHistoryInformation.Contains(RecruitmentHistoryInformation))
            {
                m_arrRecruitmentHistoryInformation.Insert(0, RecruitmentHistoryInformation);
            }
        }
        /// <summary>
        /// Stores the module only; message handlers and events are wired later in Create.
        /// </summary>
        public CLogicTeam(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
            int[] times = new int[]
            {
                3,
                5,
                10,
                30,
                60
            };
        }

        private void HaveInstanceTimePass()
        {
        }

        /// <summary>
        /// Needs the module's World and Master to exist, since it subscribes to their events; every
        /// registration here has a matching removal in Release.
        /// </summary>
        public override void Create()
        {
            base.Create();

            ATPackage.Instance.RegistResponseCallback<BVoiceChanne1338>((int)ProtocolId.Server.BVoiceChanne1338, HandleRefreshMemberId);

            ATPackage.Instance.RegistResponseCallback<SCreateTeamResultMsg53>((int)ProtocolId.Server.SCreateTeamResultMsg53, HandleCreateTeamResultMsg);
            ATPackage.Instance.RegistResponseCallback<SJoinTeamMsg62>((int)ProtocolId.Server.SJoinTeamMsg62, HandleJoinTeamMsg);
            ATPackage.Instance.RegistResponseCallback<BQuitTeamMsg64>((int)ProtocolId.Server.BQuitTeamMsg64, HandleQuitTeamMsg);
            ATPackage.Instance.RegistResponseCallback<BChangeTeamLeaderMsg72>((int)ProtocolId.Server.BChangeTeamLeaderMsg72, HandleChangeTeamLeader);
            ATPackage.Instance.RegistResponseCallback<BAddTeamMemberMsg63>((int)ProtocolId.Server.BAddTeamMemberMsg63, HandleAddTeamMember);
            ATPackage.Instance.RegistResponseCallback<SBeApplyJoinTeamMsg60>((int)ProtocolId.Server.SBeApplyJoinTeamMsg60, HandleBeApplyJoinTeamMsg);
            ATPackage.Instance.RegistResponseCallback<SApplyJoinResult96>((int)ProtocolId.Server.SApplyJoinResult96, HandleApplyJoinResult);
            ATPackage.Instance.RegistResponseCallback<SRoleBeInviteMsg57>((int)ProtocolId.Server.SRoleBeInviteMsg57, HandleBeInviteTeamMsg);
            ATPackage.Instance.RegistResponseCallback<SApplyInviteResult98>((int)ProtocolId.Server.SApplyInviteResult98, HandleApplyInviteResult);
            ATPackage.Instance.RegistResponseCallback<SSendApplyJoinTeamResultMsg168>((int)ProtocolId.Server.SSendApplyJoinTeamResultMsg168, HandleSendApplyJoinTeamResultMsg);
            ATPackage.Instance.RegistResponseCallback<SSendInviteJoinTeamResultMsg169>((int)ProtocolId.Server.SSendInviteJoinTeamResultMsg169, HandleSendInviteJoinTeamResultMsg);
            ATPackage.Instance.RegistResponseCallback<STeamInviteMsg431>((int)ProtocolId.Server.STeamInviteMsg431, HandleTeamInviteResult);
            ATPackage.Instance.RegistResponseCallback<BUpdateTeamBaseInfoMsg70>((int)ProtocolId.Server.BUpdateTeamBaseInfoMsg70, HandleTeamBaseInfoUpdate);
            ATPackage.Instance.RegistResponseCallback<BUpdateTeamTargetInfoMsg418>((int)ProtocolId.Server.BUpdateTeamTargetInfoMsg418, HandleTeamTargetUpdate);
            ATPackage.Instance.RegistResponseCallback<BChangeTeamStatusMsg78>((int)ProtocolId.Server.BChangeTeamStatusMsg78, HandleTeamTargetStatusUpdate);
            ATPackage.Instance.RegistResponseCallback<BRoleOnlineMsg102>((int)ProtocolId.Server.BRoleOnlineMsg102, HandleRoleOnline);
            ATPackage.Instance.RegistResponseCallback<BRoleDownlineMsg101>((int)ProtocolId.Server.BRoleDownlineMsg101, HandleRoleOffline);
            ATPackage.Instance.RegistResponseCallback<BUpdateTeamMemHPMsg172>((int)ProtocolId.Server.BUpdateTeamMemHPMsg172, HandleTeamMemberHpUpdate);
            ATPackage.Instance.RegistResponseCallback<BTeamMemberChangeWorldMsg185>((int)ProtocolId.Server.BTeamMemberChangeWorldMsg185, HandleTeamMemberInWorldChange);
            ATPackage.Instance.RegistResponseCallback<SBeCallForTransmitToMsg233>((int)ProtocolId.Server.SBeCallForTransmitToMsg233, HandleInvitationTransmit);
            ATPackage.Instance.RegistResponseCallback<BMoveToTeamLeaderMsg433>((int)ProtocolId.Server.BMoveToTeamLeaderMsg433, HandleMoveToTeamLeader);
            ATPackage.Instance.RegistResponseCallback<BPrepareExploreMsg75>((int)ProtocolId.Server.BPrepareExploreMsg75, HandlePrepareExplorMsg);
            ATPackage.Instance.RegistResponseCallback<SFollowInfoMsg646>((int)ProtocolId.Server.SFollowInfoMsg646, HandleTeamLeaderPosMsg);
            ATPackage.Instance.RegistResponseCallback<STeamLeaderEnterMapMsg696>((int)ProtocolId.Server.STeamLeaderEnterMapMsg696, HandleTeamLeaderEnterMap);
            ATPackage.Instance.RegistResponseCallback<SUpdateTeamDartStateMsg1453>((int)ProtocolId.Server.SUpdateTeamDartStateMsg1453, HandleSUpdateTeamDartStateMsg);
            ATPackage.Instance.RegistResponseCallback<BTeamLeaderDownlineMsg1466>((int)ProtocolId.Server.BTeamLeaderDownlineMsg1466, HandleBTeamLeaderDownlineMsg);
            ATPackage.Instance.RegistResponseCallback<BCloseChangeLeaderUIMsg1514>((int)ProtocolId.Server.BCloseChangeLeaderUIMsg1514, HandleBCloseChangeLeaderUIMsg);

            ATPackage.Instance.RegistResponseCallback<SAlertMergeTeamMsg1538>((int)ProtocolId.Server.SAlertMergeTeamMsg1538, HandleSAlertMergeTeamMsg);

            // Starting target id; the same value is restored whenever the target is reset.
            TeamTargetId = 59000001;

            // Map changes, removed head info, transfer results and pet changes from the module and
            // world feed the follow and member code.
            m_iMoudlePlay.EventChangingMap += ClearStateChangingMap;
            m_iMoudlePlay.World.EventRemoveHeadInfo += RemoveHeadInfo;
            m_iMoudlePlay.World.EventTransferResult += UpdateTransferResult;
            m_iMoudlePlay.World.EventRefreshChangePet += RefreshChangePet;

            //匹配
            ATPackage.Instance.RegistResponseCallback<SSendTeamsByTargetMsg672>((int)ProtocolId.Server.SSendTeamsByTargetMsg672, this.MatchingTeamDownMsg);
            //匹配结果
            ATPackage.Instance.RegistResponseCallback<SMatchSuccessMsg675>((int)ProtocolId.Server.SMatchSuccessMsg675, MatchingResultDownMsg);

            // Disconnect and logout both reset the team through ClearTeamInfo.
            m_iMoudlePlay.Master.EventOnNetGameDisconnect += ClearTeamInfo;
            m_iMoudlePlay.Master.EventLoginOut += ClearTeamInfo;

            //刷新队伍成员信息
            ATPackage.Instance.RegistResponseCallback<SUpdateTeamMemberInfoMsg951>((int)ProtocolId.Server.SUpdateTeamMemberInfoMsg951, UpdateTeamMemInfo);

            // Summon flow: the leader's request result, the member's prompt with the leader's map,
            // and the leader's notice about each member's answer.
            ATPackage.Instance.RegistResponseCallback<SRspConveningResultMsg1068>((int)ProtocolId.Server.SRspConveningResultMsg1068, HandelSummonTeammateResult);
            ATPackage.Instance.RegistResponseCallback<SNotifyPositionMsg1069>((int)ProtocolId.Server.SNotifyPositionMsg1069, HandelSummonFollowUseResult);
            ATPackage.Instance.RegistResponseCallback<SSendLadderConveningResultMsg1071>((int)ProtocolId.Server.SSendLadderConveningResultMsg1071, HandelTellTeamLeaderSummonResult);

            if (m_arrRecruitmentHistoryInformation == null)
            {
                m_arrRecruitmentHistoryInformation = new List<string>();
            }
            // Each insert goes to the front, so after these three calls the list holds them in
            // reverse order.
            AddRecruitmentHistoryInformation(CTools.GetTextByStrID(90099040));
            AddRecruitmentHistoryInformation(CTools.GetTextByStrID(90099042));
            AddRecruitmentHistoryInformation(CTools.GetTextByStrID(90099041));
        }

        /// <summary>
        /// Opens the shared message box with a 10-second countdown; only the second button callback
        /// is set, and it asks the server to make this player leader.
        /// </summary>
        private void HandleBTeamLeaderDownlineMsg(BTeamLeaderDownlineMsg1466 obj)
        {
            UiMessageBoxLogic.DelegateBtnCallBack delegateBtnCallBack = delegate ()
            {
                CApplyBeLeaderMsg1513 msg = new CApplyBeLeaderMsg1513();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            };
            m_iMoudlePlay.UiMessageBoxLogic.SetUpRemaining(10, false);
            m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90160899), CTools.GetTextByStrID(90160900), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), null, delegateBtnCallBack, false, false);
        }

        /// <summary>
        /// Closes whatever the shared message box is showing at that moment, which is where the
        /// leader offer above opens.
        /// </summary>
        private void HandleBCloseChangeLeaderUIMsg(BCloseChangeLeaderUIMsg1514 obj)
        {
            if (m_iMoudlePlay.UiMessageBoxLogic.IsShowing)
                m_iMoudlePlay.UiMessageBoxLogic.Close();
        }

        /// <summary>
        /// Stores the new world id on the first member with the message's sprite id and raises
        /// EventTeamMemberWorldChange once; with no team or no match nothing happens.
        /// </summary>
        private void HandleTeamMemberInWorldChange(BTeamMemberChangeWorldMsg185 msg)
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null)
            {
                CTeamMemberInfo teamInfo = null;
                for (int index = 0; index < m_aMyTeamInfo.ltMemberList.Count; ++index)
                {
                    teamInfo = m_aMyTeamInfo.ltMemberList[index];
                    if (teamInfo != null && teamInfo.nSpriteID == msg.spriteId)
                    {
                        teamInfo.nWorldId = msg.currWorldId;
                        if (this.EventTeamMemberWorldChange != null)
                        {
                            this.EventTeamMemberWorldChange();
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the member list; returns null outside a team or when no member has that
        /// sprite id.
        /// </summary>
        public CTeamMemberInfo GetTeamInfoBySpriteId(int nSpriteId)
        {
            if (this.HaveTeam == true)
            {
                CTeamMemberInfo teamInfo = null;
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    teamInfo = m_aMyTeamInfo.ltMemberList[nIndex];
                    if (teamInfo != null && teamInfo.nSpriteID == nSpriteId)
                    {
                        return teamInfo;
                    }
                }
            }

            return null;
        }
        //传送
        public bool TransToLeader(int nSelectType)
        {
            // Sends the chosen move type and returns the send call's result;
            // HandleMoveToTeamLeader passes 0 from its back button and 1 from its item-costing
            // button, and closes its box only on true.
            CMoveToTeamLeaderMsg88 msg = new CMoveToTeamLeaderMsg88();
            msg.type = nSelectType;
            return ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Reports this player's voice channel id together with the team id; does nothing outside a
        /// team.
        /// </summary>
        public void SendMyMemberId(int nMemberId)
        {
            if (this.m_aMyTeamInfo != null)
            {
                CVoiceChannel1337 msg = new CVoiceChannel1337();
                msg.channelId = nMemberId;
                msg.teamId = m_aMyTeamInfo.nTeamID;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            } 
        }

        /// <summary>
        /// Uses a new message box instance instead of the shared one; either answer sends the merge
        /// confirmation with agree set to match.
        /// </summary>
        private void HandleSAlertMergeTeamMsg(SAlertMergeTeamMsg1538 msg)
        {
            UiMessageBoxLogic logic = new UiMessageBoxLogic();
            UiMessageBoxLogic.DelegateBtnCallBack agreeFunc = delegate ()
            {
                CConfirmMergeTeamMsg1539 mergeTeamMsg = new CConfirmMergeTeamMsg1539();
                mergeTeamMsg.agree = true;
                ATPackage.Instance.SendToServer(mergeTeamMsg, iMoudlePlay.Master.NetGame);
            };
            UiMessageBoxLogic.DelegateBtnCallBack refuseFunc = delegate ()
            {
                CConfirmMergeTeamMsg1539 mergeTeamMsg = new CConfirmMergeTeamMsg1539();
                mergeTeamMsg.agree = false;
                ATPackage.Instance.SendToServer(mergeTeamMsg, iMoudlePlay.Master.NetGame);
            };

            logic.OpenAskBox(CTools.GetTextByStrID(90161099), agreeFunc, refuseFunc, CTools.GetTextByStrID(90090649));
        }

        private void HandleMoveToTeamLeader(BMoveToTeamLeaderMsg433 msg)
        {
            // Without the module or its item message box there is nowhere to show the prompt, so
            // the message is dropped.
            if (m_iMoudlePlay == null || m_iMoudlePlay.MessageBoxWithItemLogic == null)
                return;

            //道具
            ItemNeed itemNeed = new ItemNeed();
            // One of item 50000021 is listed as the cost of the teleport button.
            itemNeed.nItemDataID = 50000021;
            itemNeed.nNumber = 1;
            List<ItemNeed> listNeedItems = new List<ItemNeed>();
            listNeedItems.Add(itemNeed);

            //安静返回
            UiMessageBoxWithItemLogic.BtnDesc btnDescBack = new UiMessageBoxWithItemLogic.BtnDesc();
            btnDescBack.strBtnText = CTools.GetTextByStrID(90090047);
            // Back button: sends move type 0, which needs no item check here.
            UiMessageBoxWithItemLogic.DelegateBtnCallback funBack = () =>
            {
                if (TransToLeader(0))
                {
                    m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                }
            };
            btnDescBack.EventCallback += funBack;

            //传送
            UiMessageBoxWithItemLogic.BtnDesc btnDescOk = new UiMessageBoxWithItemLogic.BtnDesc();
            btnDescOk.strBtnText = CTools.GetTextByStrID(90090046);
            UiMessageBoxWithItemLogic.DelegateBtnCallback funOk = () =>
            {
                // The owned count includes bound items; with none, a notice naming the item is
                // shown only if text 90091077 exists, and no request is sent.
                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000021, true) < 1)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90091077))
                    {
                        m_iMoudlePlay.ShowNotice(string.Format(AData<TxtData>.Dict[90091077].Txt, itemNeed.aItemData.name), 0);
                    }

                    return;
                }

                //停止自己的动作
                m_iMoudlePlay.World.Self.Stop();
                //选择场景瞬移
                if(TransToLeader(1))
                {
                    // The self sprite is stopped before the request so its current movement ends;
                    // the box closes only when the send succeeded.
                    m_iMoudlePlay.MessageBoxWithItemLogic.Close();
                }
            };
            btnDescOk.EventCallback += funOk;

            // A box already open is closed first so the new content replaces it.
            if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
            {
                m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            }

            m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(
                 90090092,
                 msg.txtId,
                 90090087,
                 listNeedItems.ToArray(),
                 btnDescBack,
                 btnDescOk,
                 BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI,
                 -1f,
                 true,
                 0);
        }

        /// <summary>
        /// Undoes Create group by group, then clears the lists, the team object and the follow
        /// binding before the base release.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<BVoiceChanne1338>((int)ProtocolId.Server.BVoiceChanne1338, HandleRefreshMemberId);

            ATPackage.Instance.UnregistResponseCallBack<SCreateTeamResultMsg53>((int)ProtocolId.Server.SCreateTeamResultMsg53, HandleCreateTeamResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SJoinTeamMsg62>((int)ProtocolId.Server.SJoinTeamMsg62, HandleJoinTeamMsg);
            ATPackage.Instance.UnregistResponseCallBack<BQuitTeamMsg64>((int)ProtocolId.Server.BQuitTeamMsg64, HandleQuitTeamMsg);
            ATPackage.Instance.UnregistResponseCallBack<BChangeTeamLeaderMsg72>((int)ProtocolId.Server.BChangeTeamLeaderMsg72, HandleChangeTeamLeader);
            ATPackage.Instance.UnregistResponseCallBack<BAddTeamMemberMsg63>((int)ProtocolId.Server.BAddTeamMemberMsg63, HandleAddTeamMember);
            ATPackage.Instance.UnregistResponseCallBack<SBeApplyJoinTeamMsg60>((int)ProtocolId.Server.SBeApplyJoinTeamMsg60, HandleBeApplyJoinTeamMsg);
            ATPackage.Instance.UnregistResponseCallBack<SApplyJoinResult96>((int)ProtocolId.Server.SApplyJoinResult96, HandleApplyJoinResult);
            ATPackage.Instance.UnregistResponseCallBack<SRoleBeInviteMsg57>((int)ProtocolId.Server.SRoleBeInviteMsg57, HandleBeInviteTeamMsg);
            ATPackage.Instance.UnregistResponseCallBack<SApplyInviteResult98>((int)ProtocolId.Server.SApplyInviteResult98, HandleApplyInviteResult);
            ATPackage.Instance.UnregistResponseCallBack<SSendApplyJoinTeamResultMsg168>((int)ProtocolId.Server.SSendApplyJoinTeamResultMsg168, HandleSendApplyJoinTeamResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSendInviteJoinTeamResultMsg169>((int)ProtocolId.Server.SSendInviteJoinTeamResultMsg169, HandleSendInviteJoinTeamResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<STeamInviteMsg431>((int)ProtocolId.Server.STeamInviteMsg431, HandleTeamInviteResult);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateTeamBaseInfoMsg70>((int)ProtocolId.Server.BUpdateTeamBaseInfoMsg70, HandleTeamBaseInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateTeamTargetInfoMsg418>((int)ProtocolId.Server.BUpdateTeamTargetInfoMsg418, HandleTeamTargetUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BChangeTeamStatusMsg78>((int)ProtocolId.Server.BChangeTeamStatusMsg78, HandleTeamTargetStatusUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BRoleOnlineMsg102>((int)ProtocolId.Server.BRoleOnlineMsg102, HandleRoleOnline);
            ATPackage.Instance.UnregistResponseCallBack<BRoleDownlineMsg101>((int)ProtocolId.Server.BRoleDownlineMsg101, HandleRoleOffline);
            ATPackage.Instance.UnregistResponseCallBack<BUpdateTeamMemHPMsg172>((int)ProtocolId.Server.BUpdateTeamMemHPMsg172, HandleTeamMemberHpUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BTeamMemberChangeWorldMsg185>((int)ProtocolId.Server.BTeamMemberChangeWorldMsg185, HandleTeamMemberInWorldChange);
            ATPackage.Instance.UnregistResponseCallBack<SBeCallForTransmitToMsg233>((int)ProtocolId.Server.SBeCallForTransmitToMsg233, HandleInvitationTransmit);
            ATPackage.Instance.UnregistResponseCallBack<BMoveToTeamLeaderMsg433>((int)ProtocolId.Server.BMoveToTeamLeaderMsg433, HandleMoveToTeamLeader);
            ATPackage.Instance.UnregistResponseCallBack<BPrepareExploreMsg75>((int)ProtocolId.Server.BPrepareExploreMsg75, HandlePrepareExplorMsg);
            ATPackage.Instance.UnregistResponseCallBack<SFollowInfoMsg646>((int)ProtocolId.Server.SFollowInfoMsg646, HandleTeamLeaderPosMsg);
            ATPackage.Instance.UnregistResponseCallBack<STeamLeaderEnterMapMsg696>((int)ProtocolId.Server.STeamLeaderEnterMapMsg696, HandleTeamLeaderEnterMap);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTeamDartStateMsg1453>((int)ProtocolId.Server.SUpdateTeamDartStateMsg1453, HandleSUpdateTeamDartStateMsg);
            ATPackage.Instance.UnregistResponseCallBack<BTeamLeaderDownlineMsg1466>((int)ProtocolId.Server.BTeamLeaderDownlineMsg1466, HandleBTeamLeaderDownlineMsg);
            ATPackage.Instance.UnregistResponseCallBack<BCloseChangeLeaderUIMsg1514>((int)ProtocolId.Server.BCloseChangeLeaderUIMsg1514, HandleBCloseChangeLeaderUIMsg);

            //匹配
            ATPackage.Instance.UnregistResponseCallBack<SSendTeamsByTargetMsg672>((int)ProtocolId.Server.SSendTeamsByTargetMsg672, MatchingTeamDownMsg);
            //匹配结果
            ATPackage.Instance.UnregistResponseCallBack<SMatchSuccessMsg675>((int)ProtocolId.Server.SMatchSuccessMsg675, MatchingResultDownMsg);

            m_iMoudlePlay.Master.EventOnNetGameDisconnect -= ClearTeamInfo;
            m_iMoudlePlay.Master.EventLoginOut -= ClearTeamInfo;

            m_iMoudlePlay.EventChangingMap -= ClearStateChangingMap;
            m_iMoudlePlay.World.EventRemoveHeadInfo -= RemoveHeadInfo;
            m_iMoudlePlay.World.EventTransferResult -= UpdateTransferResult;
            m_iMoudlePlay.World.EventRefreshChangePet -= RefreshChangePet;

            //刷新队伍成员信息
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTeamMemberInfoMsg951>((int)ProtocolId.Server.SUpdateTeamMemberInfoMsg951, this.UpdateTeamMemInfo);
            ATPackage.Instance.UnregistResponseCallBack<SAlertMergeTeamMsg1538>((int)ProtocolId.Server.SAlertMergeTeamMsg1538, this.HandleSAlertMergeTeamMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRspConveningResultMsg1068>((int)ProtocolId.Server.SRspConveningResultMsg1068, HandelSummonTeammateResult);
            ATPackage.Instance.UnregistResponseCallBack<SNotifyPositionMsg1069>((int)ProtocolId.Server.SNotifyPositionMsg1069, HandelSummonFollowUseResult);
            ATPackage.Instance.UnregistResponseCallBack<SSendLadderConveningResultMsg1071>((int)ProtocolId.Server.SSendLadderConveningResultMsg1071, HandelTellTeamLeaderSummonResult);

            // A UI logic that is not showing keeps its instance; only a showing one is closed and
            // dropped.
            if (m_aUiApplyTeamLogic != null)
            {
                if (m_aUiApplyTeamLogic.IsShowing)
                {
                    m_aUiApplyTeamLogic.Close();
                    m_aUiApplyTeamLogic = null;
                }
            }

            if (m_aUiInstanceGroupListLogic != null)
            {
                if (m_aUiInstanceGroupListLogic.IsShowing)
                {
                    m_aUiInstanceGroupListLogic.Close();
                    m_aUiInstanceGroupListLogic = null;
                }
            }

            // Empties the transfer queue so no later confirm click acts on an old call.
            this.nCurrentTransferId = -1;
            this.m_ltTransferList.Clear();

            // The team object is released before the reference is nulled, which also makes
            // HaveTeam false.
            if (m_aMyTeamInfo != null)
            {
                m_aMyTeamInfo.Release();
                m_aMyTeamInfo = null;
            }

            if (m_arrRecruitmentHistoryInformation != null)
            {
                m_arrRecruitmentHistoryInformation.Clear(); 
            }

            if (m_ltApplyJoinList != null)
            {
                m_ltApplyJoinList.Clear();
            }

            if (m_ltBeInviteTeamList != null)
            {
                m_ltBeInviteTeamList.Clear();
            }

            // Removes the follow callbacks from the current self sprite; m_aSelf is cleared after
            // so the next IsFollowed read binds afresh.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow, OnStateFollowedChange, OnStopFollowedChange);
            }

            m_aSelf = null;
            // Writes only the cached flag through the private setter; the sprite's state is left
            // alone.
            this.IsFollowed = false;
            // Unhooks the leader's skill event through the TeamLeader setter.
            this.TeamLeader = null;
            m_nCurTeamMatchTickCount = 0;

            base.Release();
        }

        /// <summary>
        /// When the removed head belongs to the leader being followed, the cached leader is dropped
        /// so the follow code looks it up again.
        /// </summary>
        private void RemoveHeadInfo(CSprite aSprite)
        {
            if (this.IsFollowed && this.TeamLeader != null && this.TeamLeader.SpriteId == aSprite.SpriteId)
            {
                this.TeamLeader = null;
            }
        }

        //清理申请列表上面某一个申请玩家
        public void RemoveApplyJoinTeamBySpriteId(int nSpringId)
        {
            // Raises EventApplyJoinOperateResult once per removed applicant; the notice count is
            // left to the caller, as HandleApplyJoinResult does.
            for (int nIndex = 0; nIndex < m_ltApplyJoinList.Count; ++nIndex)
            {
                CBeApplyJoinTeamPlayerInfo applyInfo = m_ltApplyJoinList[nIndex];
                if (applyInfo != null && applyInfo.nSpriteID == nSpringId)
                {
                    m_ltApplyJoinList.RemoveAt(nIndex);

                    if (EventApplyJoinOperateResult != null)
                    {
                        EventApplyJoinOperateResult(nSpringId);
                    }
                }
            }
        }
        /// <summary>
        /// 清除指定的被邀请队伍申请
        /// </summary>
        /// <param name="nTeamId"></param>
        public void RemoveBeInviteByTeamId(int nTeamId, int nSpriteId)
        {
            // Both passes run backward so RemoveAt does not shift unvisited entries: first by team
            // id when it is nonzero, then by sender sprite id. Example: entries (team 7, sprite 3)
            // and (team 0, sprite 3) with arguments (7, 3) lose the first in pass one and the
            // second in pass two, with two events and a notice count of 0.
            if (nTeamId != 0)
            {
                for (int index = m_ltBeInviteTeamList.Count - 1; index >= 0; --index)
                {
                    CBeInviteTeamInfo aBeInviteTeamInfo = m_ltBeInviteTeamList[index];

                    if (aBeInviteTeamInfo != null && aBeInviteTeamInfo.nInviteTeamId == nTeamId)
                    {
                        m_ltBeInviteTeamList.RemoveAt(index);

                        if (EventApplyInviteRefuseOrFail != null)
                        {
                            EventApplyInviteRefuseOrFail(nTeamId, nSpriteId);
                        }
                    }
                }
            }

            for (int index = m_ltBeInviteTeamList.Count - 1; index >= 0; --index)
            {
                CBeInviteTeamInfo aBeInviteTeamInfo = m_ltBeInviteTeamList[index];

                if (aBeInviteTeamInfo != null && aBeInviteTeamInfo.nSpriteId == nSpriteId)
                {
                    m_ltBeInviteTeamList.RemoveAt(index);

                    if (EventApplyInviteRefuseOrFail != null)
                    {
                        EventApplyInviteRefuseOrFail(nTeamId, nSpriteId);
                    }
                }
            }
            // The invite notice count is refreshed after both passes, even when nothing matched.
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
        }

        /// <summary>
        /// Does not update the invite notice; callers that show a count call AddNotice themselves.
        /// </summary>
        public void ClearBeInviteList()
        {
            if (m_ltBeInviteTeamList != null)
            {
                m_ltBeInviteTeamList.Clear();
            }
        }

        /// <summary>
        /// Also switches off the apply red point, unlike ClearBeInviteList.
        /// </summary>
        public void ClearApplyJoinList()
        {
            if (m_ltApplyJoinList != null)
            {
                m_ltApplyJoinList.Clear();
            }

            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TeamApplyUIPrompt, false, false);
        }

        /// <summary>
        /// Needs a current team; a sprite id already listed is ignored. After adding, the self
        /// index and follow path are recomputed, since both depend on member order.
        /// </summary>
        public void AddMember(CTeamMemberInfo aMember)
        {
            for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
            {
                if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == aMember.nSpriteID)
                {
                    return;
                }
            }

            m_aMyTeamInfo.AddMember(aMember);
            m_aMyTeamInfo.RefreshSelfTeamIndex();
            m_aMyTeamInfo.RefreshFollowPath();
        }

        /// <summary>
        /// True at five or more members.
        /// </summary>
        public bool IsFullTeam()
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList.Count > 0 && m_aMyTeamInfo.ltMemberList.Count >= 5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The match prompt is decided before the member is removed, so it appears when the leader
        /// of a full team loses one member; its callback asks to match with the current target,
        /// MatchingType and instance id.
        /// </summary>
        public void RemoveMember(int nSpriteID)
        {
            if (m_aMyTeamInfo == null)
            {
                return;
            }

            if (TeamTargetLogic.TargetTemplateData.MatchingLicense == 1 && IsFullTeam() && SelfIsLeader())
            {
                UiMessageBoxLogic.DelegateBtnCallBack matchCallBack = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    CTeamMatchMsg671 msg = new CTeamMatchMsg671();
                    msg.targetId = TeamTargetLogic.TargetTemplateData.iId;
                    msg.state = (int)MatchingType;
                    msg.difficulty = TeamTargetLogic.TargetInstanceId;
                    ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
                });
                m_iMoudlePlay.UiMessageBoxLogic.SetUpRemaining(10, true);
                m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn("", CTools.GetTextByStrID(90094787), CTools.GetTextByStrID(90090047), CTools.GetTextByTxtData(TeamTargetLogic.TargetTemplateData.oMatchText), null, matchCallBack, true, false);
            }

            // Only the first entry with that sprite id is removed: the team object drops the
            // sprite, then the list entry goes and the self index and follow path are recomputed.
            for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
            {
                if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == nSpriteID)
                {
                    m_aMyTeamInfo.RemoveSprite(nSpriteID);
                    m_aMyTeamInfo.ltMemberList.RemoveAt(nIndex);
                    break;
                }
            }

            m_aMyTeamInfo.RefreshSelfTeamIndex();
            m_aMyTeamInfo.RefreshFollowPath();
        }

        /// <summary>
        /// EventSendApplyTeamResult fires for success and failure alike; on failure reasons 1 to 6
        /// each pick a notice and any other reason shows nothing.
        /// </summary>
        private void HandleSendApplyJoinTeamResultMsg(SSendApplyJoinTeamResultMsg168 msg)
        {
            if (EventSendApplyTeamResult != null)
            {
                EventSendApplyTeamResult(msg.success, msg.teamId);
            }

            if (msg.success)
            {
                m_iMoudlePlay.ShowNotice(90090833, 0);
                return;
            }

            switch (msg.reason)
            {
                case 1:
                    m_iMoudlePlay.ShowNotice(90091284, 0);
                    break;
                case 2:
                    m_iMoudlePlay.ShowNotice(90091285, 0);
                    break;
                case 3:
                    m_iMoudlePlay.ShowNotice(90091286, 0);
                    break;
                case 4:
                    m_iMoudlePlay.ShowNotice(90091287, 0);
                    break;
                case 5:
                    m_iMoudlePlay.ShowNotice(90090038, 0);
                    break;
                case 6:
                    m_iMoudlePlay.ShowNotice(90091295, 0);
                    break;
            }
        }

        /// <summary>
        /// The event fires only on success, with the invited role id; failure reasons 1 to 8 pick a
        /// notice and others are silent.
        /// </summary>
        private void HandleSendInviteJoinTeamResultMsg(SSendInviteJoinTeamResultMsg169 msg)
        {
            if (msg.success)
            {
                if (EventSendInviteTeamResult != null)
                {
                    EventSendInviteTeamResult(msg.roleId);
                }
                return;
            }

            switch (msg.reason)
            {
                case 1:
                    m_iMoudlePlay.ShowNotice(90091288, 0);
                    break;
                case 2:
                    m_iMoudlePlay.ShowNotice(90091289, 0);
                    break;
                case 3:
                    m_iMoudlePlay.ShowNotice(90091290, 0);
                    break;
                case 4:
                    m_iMoudlePlay.ShowNotice(90091291, 0);
                    break;
                case 5:
                    m_iMoudlePlay.ShowNotice(90091292, 0);
                    break;
                case 6:
                    m_iMoudlePlay.ShowNotice(90091293, 0);
                    break;
                case 7:
                    m_iMoudlePlay.ShowNotice(90091294, 0);
                    break;
                case 8:
                    m_iMoudlePlay.ShowNotice(90190204, 0);
                    break;
            }
        }

        /// <summary>
        /// Type 3 formats the message's countdown into its notice; types outside 0 to 3 show
        /// nothing.
        /// </summary>
        private void HandleTeamInviteResult(STeamInviteMsg431 aGameData)
        {
            switch (aGameData.type)
            {
                case 0:
                    m_iMoudlePlay.ShowNotice(90090949, 0);
                    break;
                case 1:
                    m_iMoudlePlay.ShowNotice(90090950, 0);
                    break;
                case 2:
                    m_iMoudlePlay.ShowNotice(90090951, 0);
                    break;
                case 3:
                    string strNotice = string.Format(CTools.GetTextByStrID(90090844), aGameData.countDown);
                    m_iMoudlePlay.ShowNotice(strNotice, 0);
                    break;
            }
        }

        /// <summary>
        /// Gives the same answer as SelfIsLeader, which already requires a team.
        /// </summary>
        private bool HaveEnterInstanceAuthority()
        {
            if (m_aMyTeamInfo != null && SelfIsLeader())
            {
                return true;
            }

            return false;
        }

        public void PublishInviteMessage(string PublishTxt)
        {
            CTeamInviteMsg430 msg = new CTeamInviteMsg430();
            msg.msg = PublishTxt;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public bool InTeam()
        {
            if (m_aMyTeamInfo != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the self sprite id with the leader member's id; false with no team, no leader
        /// entry or no self sprite.
        /// </summary>
        public bool SelfIsLeader()
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.leaderMember != null && m_iMoudlePlay.World.Self != null
                && m_iMoudlePlay.World.Self.SpriteId == m_aMyTeamInfo.leaderMember.nSpriteID)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks every member entry, skipping null ones; false outside a team or with an empty
        /// list.
        /// </summary>
        public bool HasUnOnlineTeammate()
        {
            if (!InTeam())
            {
                return false;
            }

            if (m_aMyTeamInfo.ltMemberList == null || m_aMyTeamInfo.ltMemberList.Count < 1)
            {
                return false;
            }

            for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
            {
                if (m_aMyTeamInfo.ltMemberList[nIndex] != null && !m_aMyTeamInfo.ltMemberList[nIndex].bIsOnline)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Acts on the member's answer to a summon, then reports the answer to the server whichever
        /// way it went.
        /// </summary>
        private void SendAgreeTeamSummon(bool bAgree, WorldData aData = null)
        {
            if (!bAgree)
            {
                m_iMoudlePlay.ShowNotice(90097474, 0);
            }
            else if (aData != null)
            {
                // Removed before being added so repeated summons leave one subscription; on the
                // next scene entry AgreeTeamSummonResule starts following and unsubscribes.
                m_iMoudlePlay.World.EventSelfEnterScene -= AgreeTeamSummonResule;
                m_iMoudlePlay.World.EventSelfEnterScene += AgreeTeamSummonResule;

                // World type 2 is reached by a transfer to the leader, another world by a world
                // transmit after the warning check, and the current world by following at once.
                if (aData.world_type == 2)
                {
                    TransferLeader();
                }
                else if (m_iMoudlePlay.CurWorldId != aData.iId)
                {
                    m_iMoudlePlay.DemontowerLogic.CheckWarning(aData.iId, delegate ()
                    {
                        m_iMoudlePlay.DemontowerLogic.CheckShowTips(aData.iId);
                        m_iMoudlePlay.SendTransmitToWorldMsg(aData.iId);
                    }, true);
                }
                else
                {
                    FollowCaptain();
                }
            }
            else
            {
                // Agreeing without map data starts following in place.
                FollowCaptain();
            }

            // Sent after the local handling above, for both answers.
            CAccedeConveningMsg1070 msg = new CAccedeConveningMsg1070();
            msg.accede = bAgree;
            ATPackage.Instance.SendToServer(msg, iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// One-shot: unsubscribes itself before following.
        /// </summary>
        private void AgreeTeamSummonResule()
        {
            m_iMoudlePlay.World.EventSelfEnterScene -= AgreeTeamSummonResule;
            FollowCaptain();
        }

        /// <summary>
        /// Leader only; while the tick count is below the cooldown end set by
        /// HandelSummonTeammateResult, only a notice is shown.
        /// </summary>
        public void SendSummonTeammate()
        {
            if (!InTeam() || !SelfIsLeader())
            {
                return;
            }

            if (nSummonTeammateTime > CTools.TickCount())
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90097498), 0);
                return;
            }

            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(90097469, new UiMessageBoxLogic.DelegateBtnCallBack(() =>
            {
                CConveningMemberMsg1067 msg = new CConveningMemberMsg1067();
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }), "");
        }

        /// <summary>
        /// Leader side: names a member who refused; an agreement shows nothing.
        /// </summary>
        private void HandelTellTeamLeaderSummonResult(SSendLadderConveningResultMsg1071 msg)
        {
            if (!msg.accede)
            {
                m_iMoudlePlay.ShowNotice(CTools.GetTextByStrID(90097473, msg.memberName), 0);
            }
        }

        /// <summary>
        /// Only non-leader members get the 10-second yes/no box, naming the leader's map when its
        /// data exists; otherwise a plain text is used and an error is logged.
        /// </summary>
        private void HandelSummonFollowUseResult(SNotifyPositionMsg1069 msg)
        {
            if (InTeam() && !SelfIsLeader())
            {
                m_iMoudlePlay.UiMessageBoxLogic.nRemainingTime = 10;
                string strContent = "";
                WorldData aData = null;
                if (AData<WorldData>.Dict.TryGetValue(msg.mapId, out aData) && aData != null)
                {
                    strContent = CTools.GetTextByStrID(90097472, aData.name);
                }
                else
                {
                    strContent = CTools.GetTextByStrID(90097472);
                    BLog.E("召唤队友的队长地图未找到  ID为" + msg.mapId);
                }

                m_iMoudlePlay.UiMessageBoxLogic.AutoPopUI = true;
                m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(strContent,
                    new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                    {
                        // Yes passes the looked-up map data, which may be null, to
                        // SendAgreeTeamSummon; no passes null.
                        SendAgreeTeamSummon(true, aData);
                    }),
                    new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                    {
                        SendAgreeTeamSummon(false, null);
                    }), "");
            }
        }

        /// <summary>
        /// Result 1 starts the cooldown at 1000 ticks per configured unit. Example:
        /// nTeamLeaderSummonCD 60 at tick 100000 sets the end to 160000, and SendSummonTeammate
        /// refuses until then.
        /// </summary>
        private void HandelSummonTeammateResult(SRspConveningResultMsg1068 msg)
        {
            if (msg.result == 1)
            {
                nSummonTeammateTime = CTools.TickCount() + GameConfigData.Get().nTeamLeaderSummonCD * 1000;
                m_iMoudlePlay.ShowNotice(90097471, 0);
                if (EventSummonTeamMateCDTime != null)
                {
                    EventSummonTeamMateCDTime();
                }
            }
            else
            {
                m_iMoudlePlay.ShowNotice(90097470, 0);
            }
        }

        /// <summary>
        /// Stores the voice channel id on the first member with the message's sprite id.
        /// </summary>
        private void HandleRefreshMemberId(BVoiceChanne1338 msg)
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null)
            {
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == msg.spriteId)
                    {
                        m_aMyTeamInfo.ltMemberList[nIndex].nMemberId = msg.channelId;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A failed create changes nothing. On success the new team replaces m_aMyTeamInfo and the
        /// target id and template come from the message.
        /// </summary>
        private void HandleCreateTeamResultMsg(SCreateTeamResultMsg53 msg)
        {
            if (!msg.result)
            {
                return;
            }

            m_aMyTeamInfo = new CTeamInfo(msg.teamInfo, iMoudlePlay, false);
            TeamTargetId = msg.teamInfo.targetInfo.targetSubType;
            TeamMatchingData aTargetData = TeamMatchingData.GetTargetById(TeamTargetId);
            if (aTargetData != null)
            {
                TeamTargetLogic.TargetTemplateData = aTargetData;
            }

            // Target type 5 carries an instance model id; every other type resets it to 0. The
            // join and target-update handlers use the same rule.
            if (msg.teamInfo.targetInfo != null && msg.teamInfo.targetInfo.targetType == 5)
            {
                TeamTargetLogic.TargetInstanceId = msg.teamInfo.targetInfo.instanceInfo.instanceModelId;
            }
            else
            {
                TeamTargetLogic.TargetInstanceId = 0;
            }

            // Both pending lists are emptied when the team is created.
            ClearBeInviteList();
            ClearApplyJoinList();

            // The invite notice is zeroed only while the main notice UI is showing.
            if (m_iMoudlePlay.UiMainNoticeLogic.IsShowing)
            {
                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, 0);
            }

            // Events run in this order: create success, team change, then leader change with the
            // new team's leader id.
            if (EventCreateTeamSuccess != null)
            {
                EventCreateTeamSuccess(m_aMyTeamInfo);
            }

            if (EventTeamChange != null)
            {
                EventTeamChange(m_aMyTeamInfo);
            }

            if (EventTeamLeaderChange != null)
            {
                EventTeamLeaderChange(m_aMyTeamInfo.leaderMember.nSpriteID);
            }

            iMoudlePlay.SocialLogic.CheckJoinTeamRoomFromJoinTeamEvt();
        }

        /// <summary>
        /// The first join builds the team object; later messages for an existing team update it in
        /// place. Target fields are then set as in HandleCreateTeamResultMsg, events are raised,
        /// and both pending lists and their notices are cleared.
        /// </summary>
        private void HandleJoinTeamMsg(SJoinTeamMsg62 msg)
        {
            if (m_aMyTeamInfo == null)
            {
                m_aMyTeamInfo = new CTeamInfo(msg.info, iMoudlePlay, msg.isFirestEnterTeam);
            }
            else
            {
                m_aMyTeamInfo.UpDataTeamInfo(msg.info);
            }

            TeamTargetId = msg.info.targetInfo.targetSubType;
            TeamMatchingData aTargetData = TeamMatchingData.GetTargetById(TeamTargetId);
            if (aTargetData != null)
            {
                TeamTargetLogic.TargetTemplateData = aTargetData;
            }

            if (msg.info.targetInfo != null && msg.info.targetInfo.targetType == 5)
            {
                TeamTargetLogic.TargetInstanceId = msg.info.targetInfo.instanceInfo.instanceModelId;
            }
            else
            {
                TeamTargetLogic.TargetInstanceId = 0;
            }

            if (EventJoinTeam != null)
            {
                EventJoinTeam(m_aMyTeamInfo);
            }

            if (EventTeamInfoUpdate != null)
            {
                EventTeamInfoUpdate(m_aMyTeamInfo);
            }

            if (EventTeamChange != null)
            {
                EventTeamChange(m_aMyTeamInfo);
            }

            // Cached for the notice HandleApplyInviteResult shows.
            strTeamName = MyTeamInfo.strTeamName;
            ClearBeInviteList();
            ClearApplyJoinList();
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_ltApplyJoinList.Count);

            if (!string.IsNullOrEmpty(strTeamName))
            {
                m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90091008), strTeamName), 0);
            }

            if (EventTeamLeaderChange != null)
            {
                EventTeamLeaderChange(m_aMyTeamInfo.leaderMember.nSpriteID);
            }

            // A pending isAddFriend flag sends friend requests to all members only when this is
            // not the first entry into the team; either way the flag ends false.
            if (!msg.isFirestEnterTeam)
            {
                if (iMoudlePlay.InstanceLogic.isAddFriend)
                {
                    if (MyTeamInfo != null)
                    {
                        iMoudlePlay.SocialLogic.SendAddFriend(MyTeamInfo.ltMemberList);
                    }
                    iMoudlePlay.InstanceLogic.isAddFriend = false;
                }
            }
            else
            {
                iMoudlePlay.InstanceLogic.isAddFriend = false;
            }

            iMoudlePlay.SocialLogic.CheckJoinTeamRoomFromJoinTeamEvt();
        }

        /// <summary>
        /// Ignored outside a team. The new member is added and taken off the apply list; a leader
        /// of a full team whose target allows matching then gets a go-to-target prompt, and
        /// everyone else goes through GoTeamTarget, which makes its own leader and size checks.
        /// </summary>
        private void HandleAddTeamMember(BAddTeamMemberMsg63 msg)
        {
            if (m_aMyTeamInfo == null)
            {
                return;
            }

            CTeamMemberInfo aMember = new CTeamMemberInfo(msg.memberInfo);
            AddMember(aMember);

            if (m_ltApplyJoinList != null && m_ltApplyJoinList.Count > 0)
            {
                for (int nIndex = 0; nIndex < m_ltApplyJoinList.Count; ++nIndex)
                {
                    if (m_ltApplyJoinList[nIndex].nSpriteID == msg.memberInfo.spriteId)
                    {
                        m_ltApplyJoinList.Remove(m_ltApplyJoinList[nIndex]);
                    }
                }
                // The apply notice shows the remaining count after the new member is taken off.
                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_ltApplyJoinList.Count);
            }

            if (EventAddTeamMember != null)
            {
                EventAddTeamMember(msg.memberInfo.spriteId);
            }

            if (EventTeamInfoUpdate != null)
            {
                EventTeamInfoUpdate(m_aMyTeamInfo);
            }

            // Refreshes the cached team name used by the invite success notice.
            strTeamName = m_aMyTeamInfo.strTeamName;

            // The prompt is skipped, and TeamMemCountChanged is not reached, when the activity's
            // join_close_jump task is being handed in or can be submitted, or when the activity
            // type is 25 while the current world type is 15.
            if (TeamTargetLogic.TargetTemplateData.MatchingLicense == 1 && IsFullTeam() && SelfIsLeader())
            {
                ActiveBaseData aActiveData;
                if (AData<ActiveBaseData>.Dict.TryGetValue(TeamTargetLogic.TargetTemplateData.ActivityId, out aActiveData))
                {
                    CTaskInfo aTaskInfo = m_iMoudlePlay.LogicTask.GetTaskInfoById(aActiveData.join_close_jump);
                    if (aTaskInfo != null && (aTaskInfo.eStatus == E_TaskStatus.Handing || aTaskInfo.eStatus == E_TaskStatus.CanSubmit))
                    {
                        return;
                    }

                    if (aActiveData.activity_type == 25 && m_iMoudlePlay.World.DatWorldTemplate.world_type == 15)
                    {
                        return;
                    }
                }

                UiMessageBoxLogic.DelegateBtnCallBack gotoCallBack = new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                {
                    GotoTarget();
                });
                m_iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn("", CTools.GetTextByStrID(90094788), CTools.GetTextByStrID(90090047), CTools.GetTextByTxtData(TeamTargetLogic.TargetTemplateData.oGoText), null, gotoCallBack, true, false);
            }
            else
            {
                GoTeamTarget();
            }

            TeamMemCountChanged();
        }

        /// <summary>
        /// A repeated application from the same sprite id is ignored; a new one is stored,
        /// announced, counted in the notice and lights the apply red point if it is off.
        /// </summary>
        private void HandleBeApplyJoinTeamMsg(SBeApplyJoinTeamMsg60 msg)
        {
            for (int nIndex = 0; nIndex < m_ltApplyJoinList.Count; ++nIndex)
            {
                CBeApplyJoinTeamPlayerInfo applyInfo = m_ltApplyJoinList[nIndex];
                if (applyInfo != null && applyInfo.nSpriteID == msg.spriteId)
                {
                    return;
                }
            }

            CBeApplyJoinTeamPlayerInfo aInfo = new CBeApplyJoinTeamPlayerInfo();
            aInfo.nSpriteID = msg.spriteId;
            aInfo.nJobID = msg.careerId;
            aInfo.strName = msg.roleName;
            aInfo.nGsValue = msg.battlePower;
            aInfo.nLevel = msg.level;
            aInfo.eSex = (E_Sex)msg.sex;
            aInfo.PeakLevel = msg.peakLevel;
            aInfo.CampId = msg.camp;
            aInfo.UnionName = msg.unionName;
            aInfo.nHonorLevel = msg.powerRankLevel;
            m_ltApplyJoinList.Add(aInfo);

            if (EventBeApplyJoinTeam != null)
            {
                EventBeApplyJoinTeam(aInfo);
            }

            m_iMoudlePlay.ShowNotice(90091137, 0);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_ltApplyJoinList.Count);

            if (!m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.TeamApplyUIPrompt))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TeamApplyUIPrompt, true, false);
            }
        }

        /// <summary>
        /// The applicant leaves the list and the apply notice count is refreshed.
        /// </summary>
        private void HandleApplyJoinResult(SApplyJoinResult96 msg)
        {
            int nSpriteId = msg.spriteId;
            RemoveApplyJoinTeamBySpriteId(nSpriteId);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_ltApplyJoinList.Count);
        }

        /// <summary>
        /// Duplicate rule: a message with team id 0 matches existing entries by sender sprite id
        /// only, and a nonzero team id matches by team id or sender. Example: with (team 4, sprite
        /// 9) stored, (team 0, sprite 2) is added while (team 4, sprite 2) is dropped.
        /// </summary>
        private void HandleBeInviteTeamMsg(SRoleBeInviteMsg57 msg)
        {
            for (int nIndex = 0; nIndex < m_ltBeInviteTeamList.Count; ++nIndex)
            {
                CBeInviteTeamInfo aInviteInfo = m_ltBeInviteTeamList[nIndex];
                if (aInviteInfo != null)
                {
                    if (msg.nTeamID == 0)
                    {
                        if (aInviteInfo.nSpriteId == msg.spriteId)
                        {
                            return;
                        }
                    }
                    else if (aInviteInfo.nInviteTeamId == msg.nTeamID || aInviteInfo.nSpriteId == msg.spriteId)
                    {
                        return;
                    }
                }
            }

            CBeInviteTeamInfo aInfo = new CBeInviteTeamInfo(msg);
            m_ltBeInviteTeamList.Add(aInfo);

            if (EventBeInvite != null)
            {
                EventBeInvite(aInfo);
            }

            m_iMoudlePlay.ShowNotice(90091138, 0);
            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
        }

        /// <summary>
        /// Success empties every pending invite and shows the cached team name; failure removes
        /// only entries matching the team or sender. The invite notice count is refreshed at the
        /// end on both paths.
        /// </summary>
        private void HandleApplyInviteResult(SApplyInviteResult98 msg)
        {
            if (msg.success)
            {
                ClearBeInviteList();

                if (EventApplyInviteSuccess != null)
                {
                    EventApplyInviteSuccess();
                }

                if (!string.IsNullOrEmpty(strTeamName))
                {
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90091008), strTeamName), 0);
                }

                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
            }
            else
            {
                RemoveBeInviteByTeamId(msg.teamId, msg.spriteId);
            }

            m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
        }

        private void HandleQuitTeamMsg(BQuitTeamMsg64 msg)
        {
            // Needs a world with a self sprite to tell whether this player is the one leaving.
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return;
            }

            if (m_aMyTeamInfo == null)
            {
                return;
            }

            // Types 0 and 1 show a notice only to the player who left; type 2 shows one to
            // everyone.
            switch (msg.quitType)
            {
                case 0:
                    if (msg.spriteId == m_iMoudlePlay.World.Self.SpriteId)
                    {
                        m_iMoudlePlay.ShowNotice(90096451, 0);
                    }
                    break;
                case 1:
                    if (msg.spriteId == m_iMoudlePlay.World.Self.SpriteId)
                    {
                        m_iMoudlePlay.ShowNotice(90092467, 0);
                    }
                    break;
                case 2:
                    m_iMoudlePlay.ShowNotice(90092468, 0);
                    break;
            }

            string strVoiceId = "";
            // Own exit: the leader and voice ids are read before the team object is released, the
            // leader-change event gets the old leader id, the target is reset if unusable,
            // following stops and the voice room is left.
            if (msg.spriteId == m_iMoudlePlay.World.Self.SpriteId)
            {
                int nLeaderId = m_aMyTeamInfo.leaderMember.nSpriteID;
                strVoiceId = m_aMyTeamInfo.strTeamVoiceId;
                // Timed callbacks owned by the team object are stopped before it is released.
                TimeCallBack.StopAllSelf(m_aMyTeamInfo);
                if (m_aMyTeamInfo != null)
                {
                    m_aMyTeamInfo.Release();
                }
                m_aMyTeamInfo = null;

                if (EventTeamLeaderChange != null)
                {
                    EventTeamLeaderChange(nLeaderId);
                }

                if (!CheckCanUseCurTarget())
                {
                    TeamTargetId = 59000001;
                    TeamTargetLogic.TargetInstanceId = 0;
                    TeamTargetLogic.MatchingGroupId();
                }

                MatchingType = ETeamMatchingType.MatchingTeam;
                _CancelFollowCaptain(false);
                ClearApplyJoinList();

                if (!string.IsNullOrEmpty(strVoiceId))
                {
                    iMoudlePlay.SocialLogic.QuitRoom(strVoiceId, false);
                }

                iMoudlePlay.UiMainNoticeLogic.RemoveNotice(NoticType.Team_Chat);
            }
            else
            {
                // The notice comes before RemoveMember because ShowTeamNotic finds the name in the
                // member list.
                ShowTeamNotic(msg.spriteId, 90090033);
                RemoveMember(msg.spriteId);
                TeamMemCountChanged();
            }

            // quitType is cast to E_TeamExit; after an own exit EventTeamChange and
            // EventTeamInfoUpdate receive null.
            if (EventExitTeam != null)
            {
                EventExitTeam(msg.spriteId, (E_TeamExit)msg.quitType);
            }

            if (EventTeamChange != null)
            {
                EventTeamChange(m_aMyTeamInfo);
            }

            if (EventTeamInfoUpdate != null)
            {
                EventTeamInfoUpdate(m_aMyTeamInfo);
            }

            // The apply notice is zeroed only while the main notice UI is showing; the red point
            // is switched off in every case.
            if (m_iMoudlePlay.UiMainNoticeLogic.IsShowing)
            {
                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, 0);
            }

            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TeamApplyUIPrompt, false, false);
        }

        private void HandleChangeTeamLeader(BChangeTeamLeaderMsg72 msg)
        {
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return;
            }

            // If this player becomes leader, the target is reset and sent when unusable, following
            // stops and pending invites are cleared.
            if (msg.newLeaderId == m_iMoudlePlay.World.Self.SpriteId)
            {
                if (!CheckCanUseCurTarget())
                {
                    TeamTargetId = 59000001;
                    TeamTargetLogic.TargetInstanceId = 0;
                    TeamTargetLogic.MatchingGroupId();
                    ChangeTeamTarget(TeamTargetLogic.TargetTemplateData.iId, TeamTargetLogic.TargetInstanceId, false);
                }

                _CancelFollowCaptain(false);
                ClearBeInviteList();
                m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Invite, m_ltBeInviteTeamList.Count);
                m_iMoudlePlay.ShowNotice(90091167, 0);
            }

            // The followed leader sprite is dropped on any leader change, so the follow code looks
            // up the new one.
            TeamLeader = null;

            if (m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null)
            {
                m_aMyTeamInfo.ClearLeaderPath();
                int nNewLeaderId = msg.newLeaderId;
                // Marks only the new leader id as leader and points leaderMember at that entry.
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    CTeamMemberInfo aMember = m_aMyTeamInfo.ltMemberList[nIndex];
                    if (aMember != null)
                    {
                        if (aMember.nSpriteID == nNewLeaderId)
                        {
                            aMember.bIsLeader = true;
                            m_aMyTeamInfo.leaderMember = aMember;
                        }
                        else
                        {
                            aMember.bIsLeader = false;
                        }
                    }
                }

                // A former leader who handed over drops applicants and starts following the new
                // leader.
                if (iMoudlePlay.World.Self.SpriteId == msg.oldLeaderId && msg.oldLeaderId != msg.newLeaderId)
                {
                    ClearApplyJoinList();
                    m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_ApplyJoin, m_ltApplyJoinList.Count);
                    FollowCaptain();
                }

                // The self index is recomputed after the leader flags change.
                m_aMyTeamInfo.RefreshSelfTeamIndex();

                if (EventTeamInfoUpdate != null)
                {
                    EventTeamInfoUpdate(m_aMyTeamInfo);
                }

                ShowChangeLeaderNotice(msg.newLeaderId, 90090042);
            }

            // The event receives the old leader's id, not the new one.
            if (EventTeamLeaderChange != null)
            {
                EventTeamLeaderChange(msg.oldLeaderId);
            }
        }

        /// <summary>
        /// Updates every entry with that sprite id. When the leader comes online while this player
        /// follows, the state returns to Followed; when the leader goes offline, TeamFollowed
        /// becomes None, which stops Update's follow branch.
        /// </summary>
        private void SetRoleOnlineState(int nSpriteId, bool state)
        {
            if (m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null)
            {
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    CTeamMemberInfo aMember = m_aMyTeamInfo.ltMemberList[nIndex];
                    if (aMember != null && nSpriteId == aMember.nSpriteID)
                    {
                        aMember.bIsOnline = state;
                    }
                }

                if (nSpriteId == m_aMyTeamInfo.leaderMember.nSpriteID)
                {
                    if (state)
                    {
                        if (IsFollowed)
                        {
                            TeamFollowed = E_FollowedState.Followed;
                        }
                    }
                    else
                    {
                        TeamFollowed = E_FollowedState.None;
                    }
                }

                // Raised for any sprite id once a team exists, even when no member matched.
                if (EventTeamRoleStateChange != null)
                {
                    EventTeamRoleStateChange(nSpriteId, state);
                }
            }
        }

        private void HandleRoleOnline(BRoleOnlineMsg102 msg)
        {
            SetRoleOnlineState(msg.spriteId, true);
        }

        private void HandleRoleOffline(BRoleDownlineMsg101 msg)
        {
            SetRoleOnlineState(msg.spriteId, false);
            ShowTeamNotic(msg.spriteId, 90090032);
        }

        /// <summary>
        /// Replies agree to every explore prompt without asking the player.
        /// </summary>
        private void HandlePrepareExplorMsg(BPrepareExploreMsg75 msg)
        {
            CMemberAgreeExploreResultMsg76 resultMsg = new CMemberAgreeExploreResultMsg76();
            resultMsg.agree = true;
            ATPackage.Instance.SendToServer(resultMsg, m_iMoudlePlay.Master.NetGame);
        }

        private void HandleTeamBaseInfoUpdate(BUpdateTeamBaseInfoMsg70 msg)
        {
            if (m_aMyTeamInfo != null)
            {
                m_aMyTeamInfo.UpdateBaseInfo(msg.baseInfo);
            }
        }

        private void ChangeTeamTargetState(int nState)
        {
            if (m_aMyTeamInfo == null)
            {
                return;
            }

            switch (m_aMyTeamInfo.aTeamTarget.Type)
            {
                case E_TeamTarget.E_None:
                case E_TeamTarget.E_Common:
                case E_TeamTarget.E_Ladder:
                case E_TeamTarget.E_FindingAcupoint:
                case E_TeamTarget.E_BigInstance:
                case E_TeamTarget.E_Instance:
                case E_TeamTarget.E_Invade:
                    break;
            }
        }

        /// <summary>
        /// Passes the current target, or null when there is no team.
        /// </summary>
        private void HandleTeamTargetStatusUpdate(BChangeTeamStatusMsg78 msg)
        {
            if (EventTeamTargetUpdate != null)
            {
                EventTeamTargetUpdate(m_aMyTeamInfo != null ? m_aMyTeamInfo.aTeamTarget : null);
            }
        }

        /// <summary>
        /// Own death cancels following; other deaths are ignored.
        /// </summary>
        private void HandleSpriteDie(BDieMsg36 msg)
        {
            CRoamSprite aSprite = m_iMoudlePlay.World.GetSprite(msg.spriteId) as CRoamSprite;
            if (aSprite == null)
            {
                return;
            }

            if (aSprite.BeSelf())
            {
                _CancelFollowCaptain(false);
            }
        }

        /// <summary>
        /// A member whose world sprite has E_DeathSneak above 0 is shown with 0 hp whatever the
        /// message reports; max hp is always copied.
        /// </summary>
        private void HandleTeamMemberHpUpdate(BUpdateTeamMemHPMsg172 msg)
        {
            if (m_aMyTeamInfo == null || m_aMyTeamInfo.ltMemberList == null)
            {
                return;
            }

            CTeamMemberInfo aMember = null;
            for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
            {
                aMember = m_aMyTeamInfo.ltMemberList[nIndex];
                if (aMember != null && aMember.nSpriteID == msg.spriteId)
                {
                    CSprite aSprite = iMoudlePlay.World.GetSprite(aMember.nSpriteID);
                    if (aSprite != null && aSprite.MechPropertyFight != null && aSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_DeathSneak] > 0f)
                    {
                        aMember.nCurHp = 0;
                    }
                    else
                    {
                        aMember.nCurHp = msg.currHp;
                    }

                    aMember.nMaxHp = msg.maxHp;

                    if (EventTeamMemberHpUpdate != null)
                    {
                        EventTeamMemberHpUpdate();
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// bHaveTarget and bTargetChange are taken from the old target before UpdateByMsg
        /// overwrites it. Example: old type 5 subtype 10 and a message with type 5 subtype 11 give
        /// a change and the new-target notice.
        /// </summary>
        private void HandleTeamTargetUpdate(BUpdateTeamTargetInfoMsg418 msg)
        {
            if (m_aMyTeamInfo == null || m_aMyTeamInfo.aTeamTarget == null)
            {
                return;
            }

            if ((int)m_aMyTeamInfo.aTeamTarget.Type != msg.targetInfo.targetType)
            {
                ChangeTeamTargetState(0);
            }

            bool bHaveTarget = m_aMyTeamInfo.aTeamTarget.Type != E_TeamTarget.E_None;
            bool bTargetChange = false;
            if ((int)m_aMyTeamInfo.aTeamTarget.Type != msg.targetInfo.targetType
                || (int)m_aMyTeamInfo.aTeamTarget.TeamTargetSmall != msg.targetInfo.targetSubType)
            {
                bTargetChange = true;
            }

            m_aMyTeamInfo.aTeamTarget.UpdateByMsg(msg.targetInfo);

            if (bHaveTarget)
            {
                ChangeTeamTargetState(m_aMyTeamInfo.aTeamTarget.GetState());
            }

            // The target id, template and instance id follow the same rules as on create and join.
            TeamTargetId = msg.targetInfo.targetSubType;
            TeamMatchingData aTargetData = TeamMatchingData.GetTargetById(TeamTargetId);
            if (aTargetData != null)
            {
                TeamTargetLogic.TargetTemplateData = aTargetData;
            }

            if (msg.targetInfo != null && msg.targetInfo.targetType == 5)
            {
                TeamTargetLogic.TargetInstanceId = msg.targetInfo.instanceInfo.instanceModelId;
            }
            else
            {
                TeamTargetLogic.TargetInstanceId = 0;
            }

            if (bTargetChange)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098981, "【" + CGameMaster.Instance.MoudlePlay.TeamLogic.GetCurTargetText() + "】"), 0);
            }

            if (EventTeamTargetUpdate != null)
            {
                EventTeamTargetUpdate(m_aMyTeamInfo.aTeamTarget);
            }
        }

        /// <summary>
        /// Copies the self sprite's VIP level into its member entry and raises EventTeamInfoUpdate
        /// even when no entry matched.
        /// </summary>
        public void RefreshSelfVipInfo()
        {
            if (m_aMyTeamInfo == null || m_aMyTeamInfo.ltMemberList == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return;
            }

            for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
            {
                if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == m_iMoudlePlay.World.Self.SpriteId)
                {
                    m_aMyTeamInfo.ltMemberList[nIndex].nVipLv = m_iMoudlePlay.World.Self.VipLv;
                    break;
                }
            }

            if (EventTeamInfoUpdate != null)
            {
                EventTeamInfoUpdate(m_aMyTeamInfo);
            }
        }

        /// <summary>
        /// Shows a notice with the name of the member with that sprite id; nothing for self, a text
        /// id of 0 or less, or a missing or empty name.
        /// </summary>
        private void ShowChangeLeaderNotice(int spriteId, int txtId)
        {
            if (iMoudlePlay == null || iMoudlePlay.World == null || iMoudlePlay.World.Self == null)
            {
                return;
            }

            if (iMoudlePlay.World.Self.SpriteId != spriteId && m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null && txtId > 0)
            {
                string strName = null;
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == spriteId)
                    {
                        strName = m_aMyTeamInfo.ltMemberList[nIndex].strRoleName;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(strName))
                {
                    iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(txtId), strName), 0);
                }
            }
        }

        /// <summary>
        /// Like ShowChangeLeaderNotice, but formats the first match's name without an emptiness
        /// check.
        /// </summary>
        private void ShowTeamNotic(int spriteId, int txtId)
        {
            if (iMoudlePlay == null || iMoudlePlay.World == null || iMoudlePlay.World.Self == null)
            {
                return;
            }

            if (iMoudlePlay.World.Self.SpriteId != spriteId && m_aMyTeamInfo != null && m_aMyTeamInfo.ltMemberList != null && txtId > 0)
            {
                for (int nIndex = 0; nIndex < m_aMyTeamInfo.ltMemberList.Count; ++nIndex)
                {
                    if (m_aMyTeamInfo.ltMemberList[nIndex].nSpriteID == spriteId)
                    {
                        iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(txtId), m_aMyTeamInfo.ltMemberList[nIndex].strRoleName), 0);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Blocked with a notice while a trial runs; otherwise sends the invite with this player's
        /// sprite id as sender.
        /// </summary>
        public void SendInvitationAddTeam(int nTargetId)
        {
            if (iMoudlePlay.TrialLogic.IsTrialing())
            {
                iMoudlePlay.ShowNotice(90094684, 0);
                return;
            }

            if (m_iMoudlePlay != null)
            {
                CTeamInviteRoleMsg56 msg = new CTeamInviteRoleMsg56();
                msg.beInvitedId = nTargetId;
                msg.spriteId = m_iMoudlePlay.World.Self.SpriteId;
                ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        private void CloseMessageBox()
        {
            if (m_messageBox != null)
            {
                m_messageBox.Close();
                m_messageBox = null;
            }
        }

        /// <summary>
        /// One-shot: unregisters itself on the first reply and closes m_messageBox only on success.
        /// </summary>
        private void HandleSendToInstanceEntryResult(SSendToInstanceEntryResultMsg136 msg)
        {
            ATPackage.Instance.UnregistResponseCallBack<SSendToInstanceEntryResultMsg136>(136, HandleSendToInstanceEntryResult);
            if (msg.success)
            {
                CloseMessageBox();
            }
        }

        /// <summary>
        /// Same one-shot pattern for the move-to-leader reply.
        /// </summary>
        private void HandleMoveToLeaderResult(SMoveToTeamLeaderResultMsg137 msg)
        {
            ATPackage.Instance.UnregistResponseCallBack<SMoveToTeamLeaderResultMsg137>(137, HandleMoveToLeaderResult);
            if (msg.success)
            {
                CloseMessageBox();
            }
        }

        public class CApplyJoinResult
        {
            public int nApplyRoleId;
        }

        /// <summary>
        /// Built field by field from the apply message in HandleBeApplyJoinTeamMsg.
        /// </summary>
        public class CBeApplyJoinTeamPlayerInfo
        {
            public int nSpriteID;
            public int nJobID;
            public string strName = "";
            public int nLevel;
            public int nGsValue;
            public E_Sex eSex;
            public int PeakLevel { get; set; }
            public int CampId { get; set; }
            public string UnionName = "";
            public int nHonorLevel = 0; //荣誉等级
        }
        public class CBeInviteTeamInfo
        {
            public int nSpriteId;
            public int nInviteTeamId;
            public string strInviteTeamName = "";
            public int TeamTargetId = 0;
            public int nInstanceId = 0;
            public int MemCount = 0;
            public string strUnionName = "";
            public int CampType = 0;    //Camp type
            public int Sex = 0;         //1男 2女
            public int Carrer = 0;      //1-战士，2-法师，3-刺客，4-弓手，5-圣职
            public int Lv = 0;
            public int nPeakLevel = 0;  //巅峰等级
            public int HonorLevel = 0;  //荣誉等级
            public string spriteName = "";
            /// <summary>
            /// teamName is copied only when not null, so the name otherwise stays empty; the other
            /// fields are copied as sent.
            /// </summary>
            public CBeInviteTeamInfo(SRoleBeInviteMsg57 msg)
            {
                nSpriteId = msg.spriteId;
                nInviteTeamId = msg.nTeamID;
                if (msg.teamName != null)
                {
                    strInviteTeamName = msg.teamName;
                }
                this.TeamTargetId = msg.targetType;
                this.nInstanceId = msg.difficultyId;
                this.MemCount = msg.memberNum;
                this.strUnionName = msg.unionName;
                this.CampType = msg.campType;
                this.Sex = msg.sex;
                this.Carrer = msg.carrer;
                this.Lv = msg.level;
                this.nPeakLevel = msg.peakLevel;
                this.HonorLevel = msg.powerRankLevel;
                this.spriteName = msg.spriteName;
            }
        }
}
}
