/*
 * Drives the team platform window. It holds the current team list, the player's team info and the
 * list mode, and it relays server replies and team-logic events to the view through public
 * delegates. Open queues the window and team-chat prefabs and reads activity parameters, which can
 * save a team target and set the list mode. InitLogic registers the list message handlers,
 * requests a list according to TeamListType and subscribes to CLogicTeam and world events. Close
 * undoes those subscriptions and clears state. Both list replies rebuild the list from scratch,
 * sort it with Addon teams first and hand it to EventReceiveTeamList. Player actions check escort,
 * instance, trial or leadership state before sending a request.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiTeamListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Receives either the full sorted list or one of the filter buffers from FilterTeamByType.
        /// It is handed the list instance itself, so a later reply or filter changes what the view
        /// holds.
        /// </summary>
        public DelegateReceiveTeamList EventReceiveTeamList;
        public DelegateSendApplyTeamResult EventSendApplyTeamResult;
        public DelegateRefreshType EventRefreshType;
        public DelegateRefreshTeamLeader EventRefreshTeamLeader;
        public ConfirmChangeTargetHandle ConfirmChangeTarget;
        private UiTeamAddonLogic m_uiTeamAddonLogic;

        /// <summary>
        /// The addon logic is created on first access. Close only closes it if it was ever created.
        /// </summary>
        public UiTeamAddonLogic UITeamAddonLogic
        {
            get
            {
                if ( m_uiTeamAddonLogic == null )
                {
                    m_uiTeamAddonLogic = new UiTeamAddonLogic();
                }
                return m_uiTeamAddonLogic;
            }
        }
        public DelegateShowTeamInfo EventShowTeamInfo;
        public DelegateExitTeamSuccess EventExitTeamSuccess;
        public DelegateTeamTargetModify EventTeamTargetModify;
        public DelegateFollowStatesChange EventFollowStatesChange; 
        public DelegateKickedOutUpdateDisplay EventKickedOutUpdateDisplay; 
        public DelegateAvatarChange EventAvatarChange;
        private CLogicTeam m_iLogicTeam;
        public CLogicTeam iLogicTeam { get { return m_iLogicTeam; } }
        private CTeamInfo m_aTeamInfo;
        public CTeamInfo TeamInfo { get { return m_aTeamInfo; } }
        public CWorldPlay World { get { return m_iMoudlePlay.World; } }
        public bool IsSelfTeam { get { return true; } }
        /// <summary>
        /// Chooses which list InitLogic requests and which open type OpenTarget uses. Activity
        /// parameters can set it, creating or joining a team sets MyTeam, and the local player
        /// leaving a team sets TeamPlatform.
        /// </summary>
        public ETeamListType TeamListType = ETeamListType.TeamPlatform;
        /// <summary>
        /// Cleared and refilled in place on each list reply, and cleared on Close.
        /// </summary>
        private List<CTeamListItemInfo> m_ltTeamList = new List<CTeamListItemInfo>();
        public List<CTeamListItemInfo> TeamList { get { return this.m_ltTeamList; } }
        /// <summary>
        /// Holds the member targeted by a pending kick or transmit prompt. A value of -1 means
        /// none; SendKickedOutTeam resets it after sending and Close also resets it.
        /// </summary>
        private int m_nSpriteId = -1;
        private CMoudlePlay m_iMoudlePlay;
        private const string const_StrWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_MainWindow.prefab";
        public const string const_StrTeamItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformMain_TeamListModel.prefab";
        public const string const_StrPoplistWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_PoplistWindow.prefab";
        public const string const_StrPoplistModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformPoplistWindow_listModel.prefab";
        public const string const_StrChatBubblePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatform_PlayerDialog.prefab";
        public const string const_StrChatItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerDialogListModel.prefab";
        public UiTeamListLogic ( CMoudlePlay iMoudlePlay )
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }
        public CMoudlePlay iMoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_TeamList;
        }
        public override void Open()
        {
            if ( this.IsShowing )
            {
                this.Close();
            }
            this.AddNeedResources( const_StrWindowPath, TUiResourceType.EUi, false );
            this.AddNeedResources( const_StrTeamItemPath, TUiResourceType.EPanel, false );
            this.AddNeedResources( const_StrPoplistWindow, TUiResourceType.EPanel, false ); //队聊弹出表
            this.AddNeedResources( const_StrPoplistModel, TUiResourceType.EPanel, false );  //队聊弹出表元素
            this.AddNeedResources( const_StrChatBubblePath, TUiResourceType.EPanel, false ); //队聊气泡
            this.AddNeedResources( const_StrChatItemPath, TUiResourceType.EPanel, false ); //队聊聊天记录
           
            // The activity parameters are read before base.Open, so the saved target and
            // TeamListType are set before the base class shows the window.
            this.AnalyseActivityParams();
            base.Open();
        }

        public override void Close()
        {
            // Returning early when not showing keeps a second Close from unsubscribing and
            // clearing again.
            if ( !this.IsShowing )
            {
                return;
            }

            ATPackage.Instance.UnregistResponseCallBack<message.STeamsInfoListsResult68>( 68, HandleTeamListMsg );
           
            this.m_ltTeamList.Clear();

            if ( m_uiTeamAddonLogic != null )
                m_uiTeamAddonLogic.Close();

            ATPackage.Instance.UnregistResponseCallBack<message.SSendTeamsListsMsg674>( 674, TargetTeamListDownMsg );


            // m_iLogicTeam is only assigned in InitLogic, so it can still be null here if that
            // never ran.
            if ( this.m_iLogicTeam != null )
            {
                // Removal with a new delegate works because C# delegates compare equal when both
                // the target and the method match.
                this.m_iLogicTeam.EventSendApplyTeamResult -= new CLogicTeam.DelegateSendApplyTeamResult( this.OnApplyTeamResult );
                this.m_iLogicTeam.EventExitTeam -= new CLogicTeam.DelegateExitTeam( this.OnExitTeamSuccess );
                this.m_iLogicTeam.EventCreateTeamSuccess -= new CLogicTeam.DelegateCreateTeamSuccess( this.OnCreateSuccess );
                this.m_iLogicTeam.EventJoinTeam -= new CLogicTeam.DelegateJoinTeam( this.OnJoinTeam );
                this.m_iLogicTeam.EventTeamLeaderChange -= new CLogicTeam.DelegateTeamLeaderChange( this.ChangeLeader );
                this.m_iLogicTeam.EventTeamTargetUpdate -= new CLogicTeam.DelegateTeamTargetUpdate( this.ChangeTargetResult );
                this.m_iLogicTeam.EventTeamInfoUpdate -= new CLogicTeam.DelegateTeamInfoUpdate( this.OnTeamInfoUpdate );
                this.m_iLogicTeam.EventFollowStatesChange -= new CLogicTeam.DelegateFollowStatesChange( this.OnFollowStatesChange );
            }
           
            this.EventShowTeamInfo = null;
            this.EventExitTeamSuccess = null;
            this.m_aTeamInfo = null;
            this.m_nSpriteId = -1;
            this.World.EventSelfSpriteAvatarChange -= new CWorldPlay.DelegateSelfSpriteAvatarChange( this.OnAvatarChange );
            ATPackage.Instance.UnregistResponseCallBack<message.SCheckTeamInfoMsg55>( 55, HandleCheckTeamResult );
            base.Close();
        }

        private void HandleTeamListMsg ( message.STeamsInfoListsResult68 msg )
        {
            // A reply that arrives after the window has closed is dropped instead of refilling the
            // list.
            if ( !IsShowing )
                return;

            m_ltTeamList.Clear();
            for ( int i = 0; i < msg.items.Count; i++ )
            {
                CTeamListItemInfo aInfo = new CTeamListItemInfo( msg.items[i] );
                m_ltTeamList.Add( aInfo );
            }
            // Addon teams move to the front through TeamListSort.
            m_ltTeamList.Sort( TeamListSort );
            if ( EventReceiveTeamList != null )
            {
                EventReceiveTeamList( m_ltTeamList );
            }
        }

        /// <summary>
        /// Addon teams come first, ordered by team id among themselves. Two non-Addon teams compare
        /// equal, so the order of non-Addon teams is unspecified. For example, two
        /// non-Addon teams A and B give 0 for both (A, B) and (B, A).
        /// </summary>
        private int TeamListSort ( CTeamListItemInfo x, CTeamListItemInfo y )
        {
            if ( x.Addon || y.Addon )
            {
                if ( x.Addon && y.Addon )
                {
                    return x.nTeamID.CompareTo( y.nTeamID );
                }
                else
                {
                    if ( x.Addon == true )
                        return -1;
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reusable filter buffers, cleared at the start of each FilterTeamByType call. Despite its
        /// name, ltNoTarget holds the teams whose target matches the requested type.
        /// </summary>
        List<CTeamListItemInfo> ltNoTarget = new List<CTeamListItemInfo>();
        List<CTeamListItemInfo> ltInvasionTarget = new List<CTeamListItemInfo>();
        List<CTeamListItemInfo> ltFriendTarget = new List<CTeamListItemInfo>();
        /// <summary>
        /// A team matches when its eTarget and eTeamType have the same numeric value. For
        /// FriendsTeam the view receives only teams whose leader is a friend, whatever their
        /// target. For every other type it receives the matching buffer. When the team list is
        /// empty no event fires and the view keeps its previous list.
        /// </summary>
        public void FilterTeamByType ( TeamScreeningType eTeamType )
        {
            if ( this.m_ltTeamList != null && this.m_ltTeamList.Count > 0 )
            {
                // Clearing first stops earlier filter results from mixing into this one.
                ClearTargetTeam();
                for ( int i = 0; i < m_ltTeamList.Count; i++ )
                {
                    if ( (int)this.m_ltTeamList[i].eTarget == (int)eTeamType )
                    {
                        ltNoTarget.Add( m_ltTeamList[i] );
                    }

                    if ( eTeamType == TeamScreeningType.FriendsTeam )
                    {
                        if ( this.m_iMoudlePlay.SocialLogic.IsMyFriend( this.m_ltTeamList[i].nLeaderID ) )
                        {
                            this.ltFriendTarget.Add( m_ltTeamList[i] );
                        }
                    }
                }

                if ( eTeamType == TeamScreeningType.FriendsTeam )
                {
                    if ( EventReceiveTeamList != null )
                    {
                        EventReceiveTeamList( this.ltFriendTarget );
                    }
                }
                else
                {
                    if ( EventReceiveTeamList != null )
                    {
                        EventReceiveTeamList( this.ltNoTarget );
                    }
                }
            }
        }
        private void ClearTargetTeam ()
        {
            if ( this.ltNoTarget != null )
            {
                this.ltNoTarget.Clear();
            }

            if ( this.ltInvasionTarget != null )
            {
                this.ltInvasionTarget.Clear();
            }

            if ( this.ltFriendTarget != null )
            {
                this.ltFriendTarget.Clear();
            }
        }

        private void OnApplyTeamResult ( bool bResult, int nTeamId )
        {
            if ( this.EventSendApplyTeamResult != null )
            {
                this.EventSendApplyTeamResult( bResult, nTeamId );
            }
        }
        /// <summary>
        /// Refused with a notice while a union escort is running. Otherwise a join request carrying
        /// the team id is sent, and the outcome comes back through CLogicTeam's
        /// EventSendApplyTeamResult to OnApplyTeamResult.
        /// </summary>
        public void ApplyForOneTeam ( int nTeamID )
        {
            if ( iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() )
            {
                iMoudlePlay.ShowNotice( 90098245, 0 );
                return;
            }

            message.CApplyJoinTeamMsg59 aMsg = new message.CApplyJoinTeamMsg59();
            aMsg.nTeamID = nTeamID;
            ATPackage.Instance.SendToServer( aMsg, m_iMoudlePlay.Master.NetGame );
        }
        /// <summary>
        /// Caches the team logic and the player's current team info before anything reads them,
        /// then registers the target-list handler before the target request is sent.
        /// </summary>
        public override void InitLogic ()
        {
            base.InitLogic();
            this.m_iLogicTeam = m_iMoudlePlay.TeamLogic;
            this.m_aTeamInfo = this.iLogicTeam.MyTeamInfo;
            ATPackage.Instance.RegistResponseCallback<message.SSendTeamsListsMsg674>( 674, TargetTeamListDownMsg );
            // Any other list type, such as MyTeam, sends no list request.
            if ( TeamListType == ETeamListType.TeamPlatform )
            {
                TargetTeamListUpMsg();
            }
            else if ( TeamListType == ETeamListType.TeamNearby )
            {
                NearTeamUpMsg();
            }

            ATPackage.Instance.RegistResponseCallback<message.STeamsInfoListsResult68>( 68, HandleTeamListMsg );
            this.m_iLogicTeam.EventSendApplyTeamResult += new CLogicTeam.DelegateSendApplyTeamResult( this.OnApplyTeamResult );
            this.m_iLogicTeam.EventExitTeam += new CLogicTeam.DelegateExitTeam( this.OnExitTeamSuccess );
            this.m_iLogicTeam.EventCreateTeamSuccess += new CLogicTeam.DelegateCreateTeamSuccess( this.OnCreateSuccess );
            this.m_iLogicTeam.EventJoinTeam += new CLogicTeam.DelegateJoinTeam( this.OnJoinTeam );
            this.m_iLogicTeam.EventTeamLeaderChange += new CLogicTeam.DelegateTeamLeaderChange( this.ChangeLeader );
            this.m_iLogicTeam.EventTeamTargetUpdate += new CLogicTeam.DelegateTeamTargetUpdate( this.ChangeTargetResult );
            this.m_iLogicTeam.EventTeamInfoUpdate += new CLogicTeam.DelegateTeamInfoUpdate( this.OnTeamInfoUpdate );
            this.m_iLogicTeam.EventFollowStatesChange += new CLogicTeam.DelegateFollowStatesChange( this.OnFollowStatesChange );
            this.World.EventSelfSpriteAvatarChange += new CWorldPlay.DelegateSelfSpriteAvatarChange( this.OnAvatarChange );
        }
        public void MatchingTeamUpMsg ()
        {
            StartMatching();
        }
        /// <summary>
        /// Sends nothing when no target template has been chosen. Otherwise it requests teams for
        /// the chosen target id and difficulty.
        /// </summary>
        public void TargetTeamListUpMsg ()
        {
            if ( this.m_iLogicTeam.TeamTargetLogic.TargetTemplateData != null )
            {
                message.CRequestTeamByTargetMsg673 aMsg = new message.CRequestTeamByTargetMsg673();
                aMsg.targetId = this.m_iLogicTeam.TeamTargetLogic.TargetTemplateData.iId;
                aMsg.difficulty = this.m_iLogicTeam.TeamTargetLogic.TargetInstanceId;
                ATPackage.Instance.SendToServer( aMsg, iMoudlePlay.Master.NetGame );
            }
        }

        public void NearTeamUpMsg ()
        {
            message.CRequestTeamsInfo67 aMsg = new message.CRequestTeamsInfo67();
            ATPackage.Instance.SendToServer( aMsg, m_iMoudlePlay.Master.NetGame );
        }
        /// <summary>
        /// Rebuilds and sorts the list the same way as HandleTeamListMsg, then notifies the view.
        /// </summary>
        private void TargetTeamListDownMsg ( message.SSendTeamsListsMsg674 vServerMsg )
        {
            m_ltTeamList.Clear();
            for ( int i = 0; i < vServerMsg.items.Count; i++ )
            {
                CTeamListItemInfo aInfo = new CTeamListItemInfo( vServerMsg.items[i] );
                m_ltTeamList.Add( aInfo );
            }
            m_ltTeamList.Sort( TeamListSort );
            if ( this.EventReceiveTeamList != null )
            {
                this.EventReceiveTeamList( this.m_ltTeamList );
            }
        }
        private void OnExitTeamSuccess ( int spriteId, CLogicTeam.E_TeamExit teamExit )
        {
            // Only the local player's own exit switches the window back to the platform list.
            // Other members leaving are ignored here.
            if ( spriteId == m_iMoudlePlay.World.Self.SpriteId )
            {
                TeamListType = ETeamListType.TeamPlatform;
                if ( EventRefreshType != null )
                {
                    EventRefreshType();
                }
            }
          
        }
        /// <summary>
        /// Stores the new team and switches to the MyTeam view, as OnJoinTeam does.
        /// </summary>
        private void OnCreateSuccess ( CTeamInfo aTeamInfo )
        {
            this.m_aTeamInfo = aTeamInfo;
            TeamListType = ETeamListType.MyTeam;
            if ( EventRefreshType != null )
            {
                EventRefreshType();
            }
        }
        public void OpenTeamTip ()
        {
            if ( m_iMoudlePlay != null )
            {
                if ( iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() )
                {
                    iMoudlePlay.ShowNotice( 90098245, 0 );
                    return;
                }
                m_iMoudlePlay.UICommonExplainLogic.Open( E_HelpExplain.Team );
            }
        }
        public void FastApplyTeam ()
        {
            if ( iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() )
            {
                m_iMoudlePlay.ShowNotice( 90098245, 0 );
                return;
            }
            message.COnekeyReqJoinTeamMsg825 aMsg = new message.COnekeyReqJoinTeamMsg825();
            ATPackage.Instance.SendToServer( aMsg, m_iMoudlePlay.Master.NetGame );
        }
        private void OnJoinTeam ( CTeamInfo teaminfo )
        {
            this.m_aTeamInfo = teaminfo;
            TeamListType = ETeamListType.MyTeam;
            if ( EventRefreshType != null )
            {
                EventRefreshType();
            }
        }
        private void ChangeLeader ( int _LeaderSpriteId )
        {
            if ( this.EventRefreshTeamLeader != null )
            {
                this.EventRefreshTeamLeader();
            }
        }
        private void ChangeTargetResult ( CTeamTargetInfo aTargetInfo )
        {
            if ( this.ConfirmChangeTarget != null )
            {
                this.ConfirmChangeTarget();
            }
        }
        private void OnAvatarChange ( CPlayerSpriteBase aPlayerSprite )
        {
            if ( this.EventAvatarChange != null )
            {
                EventAvatarChange( aPlayerSprite );
            }
        }

        /// <summary>
        /// Replaces the team info both here and on CLogicTeam, so both hold the same new object.
        /// The view is shown at depth 0.
        /// </summary>
        private void HandleCheckTeamResult ( message.SCheckTeamInfoMsg55 msg )
        {
            this.m_aTeamInfo = new CTeamInfo( msg.info, this.m_iLogicTeam.iMoudlePlay );
            this.iLogicTeam.MyTeamInfo = this.m_aTeamInfo;
            if ( EventShowTeamInfo != null )
            {
                EventShowTeamInfo( 0 );
            }
        }
        /// <summary>
        /// Returns false when there is no team, no member list or no local sprite. Otherwise it
        /// scans the members, skipping null entries, for the local sprite's entry with the leader
        /// flag set.
        /// </summary>
        public bool IsCaptain ()
        {
            if ( this.m_aTeamInfo == null || this.m_aTeamInfo.ltMemberList == null || iMoudlePlay.World.Self == null )
            {
                return false;
            }
            for ( int i = 0; i < this.m_aTeamInfo.ltMemberList.Count; i++ )
            {
                if ( this.m_aTeamInfo.ltMemberList[i] != null )
                {
                    if ( this.m_aTeamInfo.ltMemberList[i].nSpriteID == iMoudlePlay.World.Self.SpriteId && this.m_aTeamInfo.ltMemberList[i].bIsLeader == true )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public void MakeSureExitTeam ()
        {
            this.m_iLogicTeam.ExitTeam();
        }

        public void OpenInviteFriendUI ( E_OpenTeamType eTeamType )
        {
            this.m_iMoudlePlay.InviteTeamLogic.Open( eTeamType );
        }
        /// <summary>
        /// Passes the main window's left panel depth so the team info view can be layered relative
        /// to it.
        /// </summary>
        private void OnTeamInfoUpdate ( CTeamInfo aTeamInfo )
        {
            this.m_aTeamInfo = aTeamInfo;
            if ( this.EventShowTeamInfo != null )
            {
                this.EventShowTeamInfo( this.m_iMoudlePlay.UIMainWnd.LeftLogic.WindowDepth );
            }
        }
        /// <summary>
        /// Toggles following: it cancels when the player already follows the captain and starts
        /// following otherwise.
        /// </summary>
        public void FollowOrCancelLeader ()
        {
            if ( m_iLogicTeam.IsFollowed )
            {
                m_iLogicTeam.CancelFollowCaptain( false );
            }
            else
            {
                m_iLogicTeam.FollowCaptain();
            }
        }
        private void OnFollowStatesChange ( bool isFollowed )
        {
            if ( EventFollowStatesChange != null )
            {
                EventFollowStatesChange( isFollowed );
            }
        }
        /// <summary>
        /// Remembers the target member, then asks the team logic to show its confirm prompt for
        /// that member.
        /// </summary>
        public void SendTransmitToTeamMember ( int spriteId )
        {
            m_nSpriteId = spriteId;
            m_iLogicTeam.iMoudlePlay.TeamLogic.PromptConfirmWindow( spriteId );
        }
        public void SummonTeamMember ( int spriteId )
        {
            message.CCallForTeamMemberTransmitHereMsg232 aMsg = new message.CCallForTeamMemberTransmitHereMsg232();
            aMsg.roleId = spriteId;
            ATPackage.Instance.SendToServer( aMsg, m_iLogicTeam.iMoudlePlay.Master.NetGame );
        }
        /// <summary>
        /// Stores the target id before the InTeam check, so the id is kept even when the method
        /// returns early. The member's name comes from the last list entry with that sprite id, or
        /// stays empty when none matches. SendKickedOutTeam is passed as the message box's second
        /// button callback.
        /// </summary>
        public void KickedOutTeam ( int spriteId )
        {
            m_nSpriteId = spriteId;

            if ( !m_iLogicTeam.InTeam() )
                return;

            string strRoleName = "";

            for ( int i = 0; i < m_iLogicTeam.MyTeamInfo.ltMemberList.Count; i++ )
            {
                if ( m_iLogicTeam.MyTeamInfo.ltMemberList[i].nSpriteID == spriteId )
                {
                    strRoleName = m_iLogicTeam.MyTeamInfo.ltMemberList[i].strRoleName;
                }
            }
            UiMessageBoxLogic iLogic = new UiMessageBoxLogic();
            String strContext = String.Format( CTools.GetTextByStrID( 90090090 ), strRoleName );
            iLogic.OpenForLeftAndRightBtn( CTools.GetTextByStrID( 90090089 ), strContext, CTools.GetTextByStrID( 90090079 ), CTools.GetTextByStrID( 90090091 ),
                null, SendKickedOutTeam, true, false );
        }

        private void SendKickedOutTeam ()
        {
            // A kick is refused during any instance state other than None, and during a trial. In
            // those cases m_nSpriteId is kept.
            if ( iMoudlePlay.InstanceLogic.InstanceStateType != RENLABEX.Game.E_InstanceStateType.None )
            {
                iMoudlePlay.ShowNotice( 90098340, 0 );
                return;
            }
            if ( iMoudlePlay.TrialLogic.IsTrialing() )
            {
                iMoudlePlay.ShowNotice( 90100405, 0 );
                return;
            }

            message.CKickTeamMemberMsg73 aMsg = new message.CKickTeamMemberMsg73();
            aMsg.spriteId = m_nSpriteId;
            ATPackage.Instance.SendToServer( aMsg, m_iLogicTeam.iMoudlePlay.Master.NetGame );
            m_nSpriteId = -1;
        }
        public void ChangeTeamLeader ( int spriteId )
        {
            message.CChangeTeamLeaderMsg71 aMsg = new message.CChangeTeamLeaderMsg71();
            aMsg.newLeaderId = spriteId;
            ATPackage.Instance.SendToServer( aMsg, m_iLogicTeam.iMoudlePlay.Master.NetGame );
        }
        public void PublishInviteMessage ( string Publishtxt )
        {
            this.m_iLogicTeam.PublishInviteMessage( Publishtxt );
        }
        /// <summary>
        /// While the "PoZhen" guide is running, the first-trial entry message is sent instead of
        /// starting a match. A team member who is not the leader gets a notice and cannot start
        /// matching.
        /// </summary>
        public void StartMatching ()
        {
            //首次匹配引导
            if ( this.m_iMoudlePlay.UIGuideLogic.TheGuideIsRuning( new string[] { "PoZhen" } ) == true )
            {
                this.m_iMoudlePlay.TrialLogic.SendEnterFirstTrialMsg();
                return;
            }
            if ( m_iLogicTeam.IsHaveTeam() && !m_iLogicTeam.SelfIsLeader() )
            {
                this.m_iMoudlePlay.ShowNotice( 90090789 );
                return;
            }
            this.iLogicTeam.StartMatch();
        }

        public void GotoTeamTarget ()
        {
            this.iLogicTeam.GotoTarget();
        }

        /// <summary>
        /// Only the leader, or a player without a team, may open the target window. The open type
        /// follows the current list mode, and any mode other than TeamPlatform counts as EMyTeam.
        /// </summary>
        public void OpenTarget ()
        {
            if ( iLogicTeam.IsHaveTeam() && !iLogicTeam.SelfIsLeader() )
            {
                iMoudlePlay.ShowNotice( 90094606 );
                return;
            }

            if ( TeamListType == ETeamListType.TeamPlatform )
            {
                iLogicTeam.TeamTargetLogic.OpenType = ETeamTargetOpenType.ETeamPlatform;
            }
            else
            {
                iLogicTeam.TeamTargetLogic.OpenType = ETeamTargetOpenType.EMyTeam;
            }
            iLogicTeam.TeamTargetLogic.Open();
        }

        /// <summary>
        /// Paras[0] is taken as an activity id. For an activity with function_id 9, the target
        /// comes from the top opened instance group, together with its instance id. For any other
        /// known activity, the target comes from the activity id with instance 0. An unknown
        /// activity id saves nothing. Paras[1], when present, sets TeamListType, and a value of 0
        /// is turned into 1, so {id, 0} and {id, 1} give the same list mode.
        /// </summary>
        private void AnalyseActivityParams ()
        {
            if ( Paras == null || Paras.Length == 0 )
            {
                return;
            }

            int ActivityId = (int)Paras[0];

            ActiveBaseData baseData;
            if ( AData<ActiveBaseData>.Dict.TryGetValue( ActivityId, out baseData ) )
            {
                if ( baseData.function_id == 9 )//通关活动副本匹配
                {
                    int instanceInfo;
                    int nInstanceId = 0;
                    m_iMoudlePlay.InstanceLogic.GetTopOpenedInstance( out instanceInfo, out nInstanceId );
                    m_iMoudlePlay.TeamLogic.SavaTargetData( TeamMatchingData.GetTargetByInstanceGroupId( instanceInfo ), nInstanceId );
                }
                else
                {
                    m_iMoudlePlay.TeamLogic.SavaTargetData( TeamMatchingData.GetTargetByActivityId( ActivityId ), 0 );
                }
            }

            if ( Paras.Length > 1 )
            {
                int teamType = (int)Paras[1];
                if ( teamType == 0 ) teamType = 1;
                TeamListType = (ETeamListType)teamType;
            }
        }

        public override bool FullScene ()
        {
            return true;
        }
        public override bool FullScreenHideCamera ()
        {
            return true;
        }
        public delegate void DelegateReceiveTeamList ( List<CTeamListItemInfo> ltTeamList );
        public delegate void DelegateSendApplyTeamResult ( bool bResult, int nTeamId );
        public delegate void DelegateRefreshType ();
        public delegate void DelegateRefreshTeamLeader ();
        public delegate void ConfirmChangeTargetHandle ();
        /// <summary>
        /// The depth defaults to 0 when the caller passes none.
        /// </summary>
        public delegate void DelegateShowTeamInfo ( int nMainDepth = 0 );
        public delegate void DelegateExitTeamSuccess ();
        public delegate void DelegateTeamTargetModify ();
        public delegate void DelegateFollowStatesChange ( bool isFollowed );
        public delegate void DelegateKickedOutUpdateDisplay ( int spriteId );
        public delegate void DelegateAvatarChange ( CPlayerSpriteBase aPlayerBase );
    }
}
