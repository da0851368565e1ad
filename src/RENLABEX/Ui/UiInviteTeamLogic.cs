/*
 * Runs the invite-to-team popup and keeps one cached member list per source: friends, union,
 * nearby and dragon group. InitLogic subscribes to friend, union and team events and to the nearby
 * and dragon list responses. RequireRankList sends the request for a source, and the matching
 * handler refills that source's cached list in place, then raises the update delegates the view
 * listens to. GetMembers creates each list on first use and afterwards returns that same object,
 * so a view holding it sees later refills. Close resets the invite type and removes the
 * subscriptions InitLogic adds.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiInviteTeamLogic : BomberUiLogicBase
    {
        public delegate void OnRecvRoleInfoList();
        /// <summary>
        /// Raised after the nearby or dragon list is rebuilt, with no argument saying which source
        /// changed.
        /// </summary>
        public OnRecvRoleInfoList DelegateRecvRoleInfoList = null;
       
        public delegate void DelegateRecvUpdateList(E_OpenTeamType type);
        /// <summary>
        /// Raised after a source's list is refilled, with that source as the argument.
        /// </summary>
        public DelegateRecvUpdateList OnRecvUpdateList = null;

        public delegate void DelegateSendInviteJoinTeamResult(int nRoleId);
        /// <summary>
        /// Passes on the team logic's invite result with the invited role id.
        /// </summary>
        public DelegateSendInviteJoinTeamResult EventSendInviteTeamResult = null;

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay = null;

        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/ui_TeamPlatform_InviteWindow.prefab";
        public const string strUiItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TeamPlatformWindow/TeamPlatformInvite_InviteModel.prefab";

        public UiInviteTeamLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}
		public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// Starts as Friend and returns to Friend on each Close.
        /// </summary>
        E_OpenTeamType m_InviteType = E_OpenTeamType.Friend;

        public E_OpenTeamType InviteType
        {
            get { return m_InviteType; }
        }
        public void Open(E_OpenTeamType _Type)
        {
            // Inside the battle server the popup does not open, and a notice is shown instead.
            if (m_iMoudlePlay.bInBattleServer)
            {
                m_iMoudlePlay.ShowNotice(90099269);
                return;
            }
            if (IsShowing)
            {
                Close();
            }
            m_InviteType = _Type;
            Open();
        }
        public override void Open()
        {
            // Reopening while shown closes first, which also resets the type to Friend; Open(type)
            // closes first and then sets the type before calling here, so the reset does not undo it.
            if (IsShowing)
            {
                Close();
            }
            if (m_iMoudlePlay == null || m_iMoudlePlay.TeamLogic == null)
            {
                return;
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi);
            AddNeedResources(strUiItemPath, TUiResourceType.EPanel);
            
            base.Open();
        }
        public override void Close()
        {
            // The type is reset before base.Close and before the guard, so the reset happens even
            // when the unsubscribing below is skipped.
            m_InviteType = E_OpenTeamType.Friend;

            base.Close();
            // Without team logic the handlers stay attached. This guard is the same check Open
            // makes before loading.
            if (m_iMoudlePlay == null || m_iMoudlePlay.TeamLogic == null)
            {
                return;
            }
             ATPackage.Instance.UnregistResponseCallBack<SNearRoleListMsg66>((int)ProtocolId.Server.SNearRoleListMsg66, HandleRecvNearRoleInfoList);
            ATPackage.Instance.UnregistResponseCallBack<SResponseDragonGroupMemberListMsg1502>((int)ProtocolId.Server.SResponseDragonGroupMemberListMsg1502, HandleSResponseDragonGroupMemberListMsg);
            m_iMoudlePlay.SocialLogic.EventWhenFriendUpdateList -= new CLogicSocial.DelegateUpdateList(OnFriendUpdateList);
            m_iMoudlePlay.TeamLogic.EventSendInviteTeamResult -= new CLogicTeam.DelegateSendInviteJoinTeamResult(OnInviteResult);
            MoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList -= new CLogicUnion.DelegateReceiveUnionMemberInfoList(UpdateUnionMembers);
            MoudlePlay.TeamLogic.EventAddTeamMember -= AddTeamMem;
        }

        /// <summary>
        /// Holds the same nearby-role fields as ShowMemberStructure's nearby constructor, but no
        /// team or union data.
        /// </summary>
        public class	CNearRoleInfo
        {
            public	int   nSex;
            public	int   nLevel;
            public	int   nSpriteId;
            public	int   nCareerId;
            public	int   nBattlePower;
            public string strRoleName;
            public int PeakLevel;
            public E_Camp CampType;

            public	CNearRoleInfo(NearRoleInfo info)
            {
                nSex = info.sex;
                nLevel = info.level;
                nCareerId = info.careerId;
                nSpriteId = info.spriteId;
                strRoleName = info.roleName;
                nBattlePower = info.battlePower;
                PeakLevel = info.peakLevel;
                this.CampType = (E_Camp)info.camp;
            }

        };
        /// <summary>
        /// Replaces the cached nearby entries with the ones in the message, so an empty message
        /// clears the list. Both update delegates fire afterwards.
        /// </summary>
        public void HandleRecvNearRoleInfoList(SNearRoleListMsg66 msg)
        {
            List<ShowMemberStructure> vMemberStructures = GetMembers(E_OpenTeamType.Nearby);
            vMemberStructures.Clear();
            for (int i = 0; i < msg.nearRoles.Count; i++)
            {
                vMemberStructures.Add(new ShowMemberStructure(msg.nearRoles[i]));
            }

            if (DelegateRecvRoleInfoList != null)
                DelegateRecvRoleInfoList();

            if (OnRecvUpdateList != null)
                OnRecvUpdateList(E_OpenTeamType.Nearby);
        }


        private void HandleSResponseDragonGroupMemberListMsg(SResponseDragonGroupMemberListMsg1502 msg)
        {
            // Rebuilds the dragon list the same way as the nearby handler, using the invite
            // entries, which carry their own team state and online flag.
            List<ShowMemberStructure> vMemberStructures = GetMembers(E_OpenTeamType.DragonTeam);
            vMemberStructures.Clear();
            for (int i = 0; i < msg.members.Count; i++)
            {
                vMemberStructures.Add(new ShowMemberStructure(msg.members[i]));
            }
            if (DelegateRecvRoleInfoList != null)
                DelegateRecvRoleInfoList();

            if (OnRecvUpdateList != null)
                OnRecvUpdateList(E_OpenTeamType.DragonTeam);
        }
		public delegate void ShowInviteUnionMembersHandle();
		/// <summary>
		/// Union refills raise this delegate instead of DelegateRecvRoleInfoList.
		/// </summary>
		public ShowInviteUnionMembersHandle ShowInviteUnionMembers;
        /// <summary>
        /// Only online members are kept, and each one gets the player's own union name rather than
        /// a name from the member record. A null or empty list leaves the previous entries in
        /// place, yet both delegates still fire, so the view redraws with the old list.
        /// </summary>
        private void UpdateUnionMembers(int nUnionId, List<CUnionMemberInfo> unionMemberList)
        {
            List<ShowMemberStructure> vMemberStructures = GetMembers(E_OpenTeamType.Union);

            if (unionMemberList != null && unionMemberList.Count > 0)
            {
                vMemberStructures.Clear();
                for (int i = 0; i < unionMemberList.Count; i++)
                {
                    if(unionMemberList[i].RoleIsOnLine)
                        vMemberStructures.Add(new ShowMemberStructure(unionMemberList[i], m_iMoudlePlay.World.Self.UnionName));
                }
            }

            if (ShowInviteUnionMembers != null)
                ShowInviteUnionMembers();

            if (OnRecvUpdateList != null)
                OnRecvUpdateList(E_OpenTeamType.Union);
        }

        void OnFriendUpdateList(CLogicSocial.E_FriendType type , bool bIsResetScrollViewPosition = true)
        {
            // Only updates of the Friend type are handled; other friend types are ignored.
            if (type == CLogicSocial.E_FriendType.Friend)
            {
                List<ShowMemberStructure> vMemberStructures = GetMembers(E_OpenTeamType.Friend);

                List<FriendInfo> friendList = MoudlePlay.SocialLogic.FriendList;

                // As with union members, an empty friend list keeps the old entries rather than
                // clearing them.
                if (friendList != null && friendList.Count > 0)
                {
                    vMemberStructures.Clear();
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        vMemberStructures.Add(new ShowMemberStructure(friendList[i]));
                    } 
                }

                if (OnRecvUpdateList != null)
                    OnRecvUpdateList(E_OpenTeamType.Friend);
            }
        }

        void OnInviteResult(int nSpriteId)
        {
            if (EventSendInviteTeamResult != null)
                EventSendInviteTeamResult(nSpriteId);
        }

        public void InvitePlayer(int nSpriteId)
        {
            // Only the module is checked for null, not the team logic it calls.
            if (m_iMoudlePlay != null)
                m_iMoudlePlay.TeamLogic.InvitePlayer(nSpriteId);
        }

        public void InviteAllTeam(int nInviteType)
        {
            if (m_iMoudlePlay != null)
                m_iMoudlePlay.TeamLogic.InviteAllTeam(nInviteType);
        }
        
        /// <summary>
        /// The first call for a source stores the list from GetDefaultMembers, and later calls
        /// return that stored list. Handlers that clear and refill it therefore change what every
        /// holder sees.
        /// </summary>
        public List<ShowMemberStructure> GetMembers(E_OpenTeamType type)
        {
            List<ShowMemberStructure> vMemberStructures;
            if (!allShowMemberStructures.TryGetValue(type, out vMemberStructures))
            {
                vMemberStructures = GetDefaultMembers(type);
                allShowMemberStructures.Add(type, vMemberStructures);
            }
            return vMemberStructures;
        }
      

        /// <summary>
        /// Builds a fresh list on each call. Friends are filled from the social logic's current
        /// friend list, and every other source starts empty until its response arrives.
        /// </summary>
        public List<ShowMemberStructure> GetDefaultMembers(E_OpenTeamType type)
        {
            if (type == E_OpenTeamType.Friend)
            {
                List<ShowMemberStructure> vMemberStructures = new List<ShowMemberStructure>(); ;

                List<FriendInfo> friendList = MoudlePlay.SocialLogic.FriendList;

                if (friendList != null && friendList.Count > 0)
                {
                    vMemberStructures.Clear();
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        vMemberStructures.Add(new ShowMemberStructure(friendList[i]));
                    }
                }
                return vMemberStructures;
            }
            else
            {
                return new List<ShowMemberStructure>();
            }
        }

        /// <summary>
        /// Only sends requests; the results come back through the handlers subscribed in InitLogic.
        /// The Union case sends nothing when the player has no union info, and any source other
        /// than the four listed is ignored.
        /// </summary>
        public void RequireRankList(E_OpenTeamType type)
        {
            switch (type)
            {
                case  E_OpenTeamType.Union:
                    if (MoudlePlay.LogicUnion != null && MoudlePlay.LogicUnion.playerUnionInfo != null)
                    {
                        CRequestUnionMemberListMsg352 msg = new CRequestUnionMemberListMsg352();
                        msg.unionId = MoudlePlay.LogicUnion.playerUnionInfo.UnionId;
                        ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                    }
                    break;
                case E_OpenTeamType.Friend:
                    // The friend reply reaches OnFriendUpdateList through the social logic's
                    // list-update event.
                    m_iMoudlePlay.SocialLogic.SendRequestFriendListMsg();
                    break;
                case E_OpenTeamType.Nearby:
                    {
                        CReferenceNearRoleMsg65 msg = new CReferenceNearRoleMsg65();
                        ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                    }
                    break;
                case E_OpenTeamType.DragonTeam:
                    {
                        CRequestDragonGroupMemberListMsg1501 msg = new CRequestDragonGroupMemberListMsg1501();
                        ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keyed by source and filled lazily by GetMembers; this class never removes an entry.
        /// </summary>
        private Dictionary<E_OpenTeamType, List<ShowMemberStructure>> allShowMemberStructures = new Dictionary<E_OpenTeamType, List<ShowMemberStructure>>();

        public override void InitLogic()
        {
            // Close removes each of these subscriptions again.
            m_iMoudlePlay.SocialLogic.EventWhenFriendUpdateList += new CLogicSocial.DelegateUpdateList(OnFriendUpdateList);
            ATPackage.Instance.RegistResponseCallback<SNearRoleListMsg66>((int)ProtocolId.Server.SNearRoleListMsg66, HandleRecvNearRoleInfoList);
            ATPackage.Instance.RegistResponseCallback<SResponseDragonGroupMemberListMsg1502>((int)ProtocolId.Server.SResponseDragonGroupMemberListMsg1502, HandleSResponseDragonGroupMemberListMsg);
            m_iMoudlePlay.TeamLogic.EventSendInviteTeamResult += new CLogicTeam.DelegateSendInviteJoinTeamResult(OnInviteResult);
            MoudlePlay.LogicUnion.EventReceiveUnionMemberInfoList += new CLogicUnion.DelegateReceiveUnionMemberInfoList(UpdateUnionMembers);
            MoudlePlay.TeamLogic.EventAddTeamMember += AddTeamMem;
            base.InitLogic();
        }
        public delegate void DelegateRemoveOnePlayer(int _spriteId);
       
        public DelegateRemoveOnePlayer OnRemoveOneNearPlayer = null;
       
       
        /// <summary>
        /// When a player joins the team, removes that player's entry from the nearby list and
        /// notifies the view. Only the first entry with that id is removed, and no match does
        /// nothing. For example, with entries for ids 7, 9 and 9 and id 9 joining, only the second
        /// entry is removed.
        /// </summary>
        void AddTeamMem(int _spriteId)
        {
            List<ShowMemberStructure> vMemberStructures = GetMembers(E_OpenTeamType.Nearby);
            for (int i = 0; i < vMemberStructures.Count; i++)
            {
                if (vMemberStructures[i].MemberSpriteId == _spriteId)
                {
                    vMemberStructures.RemoveAt(i);

                    if (OnRemoveOneNearPlayer != null)
                    {
                        OnRemoveOneNearPlayer(_spriteId);
                    }
                    break;
                }
            }
        }
    }
}
