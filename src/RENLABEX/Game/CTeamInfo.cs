/*
 * Client copy of the player's team, built from a server TeamInfo message. It keeps the member
 * list, the local player's index, a leader path, the team target and the escort flag. It listens
 * to world sprite add, remove and avatar-change events to bind member entries to live sprites and
 * hook their health changes, so team HP refreshes whenever a bound member's health changes.
 * Whether to follow the captain is decided in RefreshTeamFollow, which is reached after
 * construction and after each member update, and is deferred until the local player enters the
 * scene when needed. Release unhooks the events, and after it SetUpFollow does nothing.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using UnityEngine;
using LiteExtra;
using LiteCommon;
using message;

namespace RENLABEX.Game
{
    public class CTeamInfo
    {
        public CMoudlePlay iMoudlePlay;
        public string strTeamName = "";
        public string strTeamVoiceId = "";
        public int nTeamID;
        public List<CTeamMemberInfo> ltMemberList = new List<CTeamMemberInfo>();
        /// <summary>
        /// Index of the local player in ltMemberList. It stays -1 until RefreshSelfTeamIndex finds
        /// that player.
        /// </summary>
        public int nSelfIndex = -1;
        /// <summary>
        /// Leader positions: RefreshFollowPath appends one per call, and ClearLeaderPath and
        /// Release empty the list.
        /// </summary>
        public List<Vector3> ltLeaderPath = new List<Vector3>();
        private bool m_bTeamActiveState = true;
        public CTeamTargetInfo aTeamTarget = new CTeamTargetInfo();

        private bool isEscortTeam=false;
        /// <summary>
        /// Set by Release, so a SetUpFollow callback still pending through TimeCallBack does
        /// nothing on a released team.
        /// </summary>
        private bool m_bReleased = false;

        public bool TeamActiveState
        {
            set
            {
                // Every set sends CChangeTeamStateMsg1348, even when the value is unchanged;
                // active is sent as 0 and inactive as 1.
                m_bTeamActiveState = value;
                var msg = new message.CChangeTeamStateMsg1348();
                msg.state = m_bTeamActiveState ? 0 : 1;
                RENLABEX.Net.ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame);
            }
            get
            {
                return m_bTeamActiveState;
            }
        }
        /// <summary>
        /// Set to the last member flagged bIsLeader while members are built from a message. Release
        /// clears it.
        /// </summary>
        public CTeamMemberInfo leaderMember;
        /// <summary>
        /// Rebuilds the member list from a message. Old entries first unhook their health callbacks
        /// through RemoveSprite, then new entries are bound through AddMember, and follow is
        /// decided again. Unlike the constructor, it does not move the leader to the front,
        /// recompute nSelfIndex, or read base or target info.
        /// </summary>
        public void UpDataTeamInfo(message.TeamInfo info)
        {
            for (int i = 0; i < ltMemberList.Count; i++)
            {
                if (ltMemberList[i] != null)
                    RemoveSprite(ltMemberList[i].nSpriteID);
            }
            ltMemberList.Clear();
            if (info.teamMembers != null)
            {
                for (int i = 0; i < info.teamMembers.Count; i++)
                {
                    CTeamMemberInfo teamMemberInfo = new CTeamMemberInfo(info.teamMembers[i]);
                    if (teamMemberInfo.bIsLeader)
                        leaderMember = teamMemberInfo;
                    AddMember(teamMemberInfo);
                }
            }
            SetUpFollow();
        }

        public bool IsEscortTeam
        {
            get { return isEscortTeam; }
        }

        bool bIsFirestEnterTeam = false;
        /// <summary>
        /// When bFirestEnterTeam is true, the first follow decision outside an instance world opens
        /// a box asking whether to follow the captain; the flag is then cleared.
        /// </summary>
        public CTeamInfo(message.TeamInfo info, CMoudlePlay iPlay,bool bFirestEnterTeam=false)
        {
            bIsFirestEnterTeam = bFirestEnterTeam;
            iMoudlePlay = iPlay;

            strTeamVoiceId = info.vid;
            // UpdateBaseInfo runs after iMoudlePlay is set, because an escort team requests dart
            // info through it.
            UpdateBaseInfo(info.baseInfo);
            if (ltMemberList!=null)
            {
                ltMemberList.Clear();
            }
            if (info.teamMembers != null)
            {
                for (int i = 0; i < info.teamMembers.Count; i++)
                {
                    CTeamMemberInfo teamMemberInfo = new CTeamMemberInfo(info.teamMembers[i]);
                    if (teamMemberInfo.bIsLeader)
                        leaderMember = teamMemberInfo;
                    AddMember(teamMemberInfo);
                }
            }
            if (aTeamTarget != null &&info.targetInfo!=null)
            {
                aTeamTarget.UpdateByMsg(info.targetInfo);
            }
                

            // Leader reordering and the self index run after all members are added, because both
            // scan the complete list.
            RefreshFollowPath();
            RefreshSelfTeamIndex();

            // These subscriptions keep member entries bound as their sprites enter and leave the
            // world. Release removes them.
            iPlay.World.EventOnAddSprite += OnAddSprite;
            iPlay.World.EventOnRemoveSprite += OnRemoveSprite;
            iPlay.World.OnChangeSpriteAvatar += ChangeAvator;


            // SetUpFollow is scheduled through TimeCallBack instead of being called directly. If
            // Release runs first, m_bReleased makes the scheduled call return at once.
            TimeCallBack.BeginForNormalCallBack(this, 0, new TimeCallBack.DelegateNormalCallBack(SetUpFollow));
        }

        /// <summary>
        /// Logs member names with a comma after each, for example "A,B,".
        /// </summary>
        public void DumpTeam()
        {
            string strLst = "";
            if (ltMemberList != null)
            {
                for (int i = 0; i < ltMemberList.Count; i++)
                {
                    strLst += ltMemberList[i].strRoleName + ",";
                }
            }

            BLog.E(this, "收到队伍列表：" + strLst);
        }

        /// <summary>
        /// Appends the member and, if its sprite is already in the world, binds it and hooks its
        /// max and current health changes. The existing OnHealthChange registration is deleted
        /// before adding, so a sprite reached twice is not hooked twice.
        /// </summary>
        public void AddMember(CTeamMemberInfo aMember)
        {
            if (aMember != null)
            {
                ltMemberList.Add(aMember);

                CSprite sprite = iMoudlePlay.World.GetSprite(aMember.nSpriteID);
                if (sprite != null)
                {
                    aMember.aSprite = sprite;
                    aMember.aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Health, OnHealthChange);
                    aMember.aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);

                    aMember.aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Health, OnHealthChange);
                    aMember.aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);
                }
            }
        }

        /// <summary>
        /// With no leader or no local player yet, the decision waits for EventSelfEnterScene. The
        /// -= before += keeps this path to a single subscription.
        /// </summary>
        void SetUpFollow(object iTarget = null)
        {
            if (m_bReleased)
                return;
            if (leaderMember == null || iMoudlePlay.World.Self == null)
            {
                iMoudlePlay.World.EventSelfEnterScene -= RefreshTeamFollow;
                iMoudlePlay.World.EventSelfEnterScene += RefreshTeamFollow;
                return;
            }

            RefreshTeamFollow();
        }

        /// <summary>
        /// Decides whether the local player follows the captain, checking in this order. Escorting
        /// or being in a ladder cancels follow. No leader does nothing. Being the leader cancels
        /// follow. Otherwise, a missing or ladder team target cancels follow. An instance world
        /// follows at once and shows a box to cancel or keep following. A first entry asks before
        /// following. Any other case leaves follow unchanged.
        /// </summary>
        public void RefreshTeamFollow()
        {
            // Unhooks itself, so a wait set up by SetUpFollow fires only once.
            iMoudlePlay.World.EventSelfEnterScene -= RefreshTeamFollow;

            if (iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort() || iMoudlePlay.LogicLadder.IsInLadder)
            {
                if (iMoudlePlay.TeamLogic!=null)
                {
                    iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
                }
                return;
            }

            if (leaderMember == null)
                return;

            if (leaderMember.nSpriteID== iMoudlePlay.World.Self.SpriteId)
            {
                if (iMoudlePlay.TeamLogic != null)
                {
                    iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
                }
                return;
            }

            if (leaderMember.nSpriteID != iMoudlePlay.World.Self.SpriteId)
            {
                if (aTeamTarget!=null && aTeamTarget.Type!= E_TeamTarget.E_Ladder)
                {
                    if (iMoudlePlay.World.DatWorldTemplate.world_type == 3)//是在副本中自动跟随
                    {
                        if (iMoudlePlay.TeamLogic != null)
                        {
                            iMoudlePlay.TeamLogic.FollowCaptain();
                        }

                        iMoudlePlay.UiMessageBoxLogic.SetUpRemaining(10,true);
                        // The first callback cancels following and the second follows the captain.
                        iMoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(90160582, 90160564, 90160566, 90160565,
                            () => { if (iMoudlePlay.TeamLogic != null)
                                { iMoudlePlay.TeamLogic.CancelFollowCaptain(false); } },
                            () => { if (iMoudlePlay.TeamLogic != null)
                                { iMoudlePlay.TeamLogic.FollowCaptain(); } },true);
                        return;
                    }
                    if (bIsFirestEnterTeam)
                    {
                        iMoudlePlay.UiMessageBoxLogic.OpenAskBox(90097660, () => { if (iMoudlePlay.TeamLogic != null) 
                            { iMoudlePlay.TeamLogic.FollowCaptain(); } }, "");
                        // Cleared so the question is asked only once per CTeamInfo.
                        bIsFirestEnterTeam = false;
                        return;
                    }
                }
                else
                {
                    if (iMoudlePlay.TeamLogic != null)
                    {
                        iMoudlePlay.TeamLogic.CancelFollowCaptain(false);
                    }
                    
                }

            }
        }

        /// <summary>
        /// Unbinds every entry with this sprite id and unhooks its health callbacks. The entry
        /// itself stays in the list.
        /// </summary>
        public void RemoveSprite(int nSpriteId)
        {
            for (int i = 0; i < ltMemberList.Count; i++)
            {
                if (ltMemberList[i] != null)
                {
                    if(ltMemberList[i].nSpriteID == nSpriteId)
                    {
                        if(ltMemberList[i].aSprite != null)
                        {
                            ltMemberList[i].aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Health, OnHealthChange);
                            ltMemberList[i].aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);

                            ltMemberList[i].aSprite = null;
                        }
                    }
                }
            }
        }

        void OnRemoveSprite(CSprite aSprite)
        {
            // Only PlayerOther and PlayerRobot sprites are matched against members.
            if (aSprite.SpriteType == CSprite.ESpriteType.PlayerOther || aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                RemoveSprite(aSprite.SpriteId);
            }
        }

        /// <summary>
        /// Binds each entry whose id matches to the sprite and hooks that sprite's max and current
        /// health changes.
        /// </summary>
        public void AddSprite(CSprite aSprite)
        {
            for (int i = 0; i < ltMemberList.Count; i++)
            {
                if (ltMemberList[i] != null)
                {
                    if (ltMemberList[i].nSpriteID == aSprite.SpriteId)
                    {
                        aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Health, OnHealthChange);
                        aSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange); 
                        ltMemberList[i].aSprite = aSprite;
                    }
                }
            }
        }

        public void ClearLeaderPath()
        {
            ltLeaderPath.Clear();
        }

        void OnAddSprite(CSprite aSprite)
        {
            if (aSprite.SpriteType == CSprite.ESpriteType.PlayerOther || aSprite.SpriteType == CSprite.ESpriteType.PlayerRobot)
            {
                AddSprite(aSprite);
            }
        }
        /// <summary>
        /// A change to any bound member's max or current health refreshes the HP of all members,
        /// then fires EventTeamMemberHpUpdate once.
        /// </summary>
        void OnHealthChange(float fOld, float fNew)
        {
            _RefreshHp();
        }

        void _RefreshHp()
        {
            for (int i = 0; i < ltMemberList.Count; i++)
            {
                if (ltMemberList[i] != null)
                {
                    ltMemberList[i].RefreshHp();
                }
            }
            if (iMoudlePlay != null && iMoudlePlay.TeamLogic.EventTeamMemberHpUpdate != null)
            {
                iMoudlePlay.TeamLogic.EventTeamMemberHpUpdate();
            }
        }

        /// <summary>
        /// Unbinds all sprites, clears the members, leader and path, and removes all four world
        /// subscriptions. After this, SetUpFollow returns at once.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < ltMemberList.Count; i++ )
            {
                if (ltMemberList[i] != null && ltMemberList[i].aSprite != null)
                {
                    ltMemberList[i].aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_Health, OnHealthChange);
                    ltMemberList[i].aSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHealthChange);

                    ltMemberList[i].aSprite = null;    
                }    
            }
            leaderMember = null;
            if (ltLeaderPath != null)
            {
                ltLeaderPath.Clear();
            }

            if (ltMemberList != null)
            {
                ltMemberList.Clear();
            }
           
            iMoudlePlay.World.EventOnAddSprite -= OnAddSprite;
            iMoudlePlay.World.EventOnRemoveSprite -= OnRemoveSprite;
            iMoudlePlay.World.OnChangeSpriteAvatar -= ChangeAvator;
            iMoudlePlay.World.EventSelfEnterScene -= RefreshTeamFollow;
            m_bReleased = true;

        }
            
        /// <summary>
        /// Whenever base info marks the team as an escort team, dart info is requested from the
        /// union escort logic.
        /// </summary>
        public void UpdateBaseInfo(TeamBaseInfo info)
        {
            nTeamID = info.nTeamId;
            strTeamName = info.name;
            isEscortTeam = info.isDart;
            if (isEscortTeam)
                iMoudlePlay.LogicUnion.UnionEscort.RequireDartInfo();
        }

        public int GetTeamRoleNum()
        {
            return ltMemberList.Count;
        }

        /// <summary>
        /// Moves the leader to index 0 when it is not already there, inserting it even if it was
        /// missing from the list, then records the local player's index. Example: members [A, B, L]
        /// with leader L become [L, A, B], and if the local player is B, nSelfIndex becomes 2.
        /// </summary>
        public void RefreshSelfTeamIndex()
        {
            if (iMoudlePlay.World.Self != null)
            {
                int nLeaderIndex = ltMemberList.IndexOf(leaderMember);
                if (leaderMember != null && nLeaderIndex != 0)
                {
                    ltMemberList.Remove(leaderMember);
                    ltMemberList.Insert(0, leaderMember);
                }

                for (int i = 0; i < ltMemberList.Count; i++)
                {
                    if (ltMemberList[i] != null)
                    {
                        if (ltMemberList[i].nSpriteID == iMoudlePlay.World.Self.SpriteId)
                        {
                            nSelfIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the leader's current position once per call, only when the leader's sprite is in
        /// the world.
        /// </summary>
        public void RefreshFollowPath()
        {
            if (leaderMember != null)
            {
                CSprite leader = iMoudlePlay.World.GetSprite(leaderMember.nSpriteID);
                if (leader != null)
                {
                    ltLeaderPath.Add(leader.Position);
                }
            }
        }

        public bool IsInTeam(int nSpriteId)
        {
            if (ltMemberList == null)
            {
                return false;
            }

            for (int i = 0; i < ltMemberList.Count; i++)
            {
                if (ltMemberList[i] != null)
                {
                    if (ltMemberList[i].nSpriteID == nSpriteId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates only the first entry with this id; an unmatched id is ignored.
        /// </summary>
        public void ChangeAvator(int nSpriteId,CAvatar vAvatar)
        {
            for(var i = 0;i < ltMemberList.Count;++i)
            {
                if(ltMemberList[i].nSpriteID == nSpriteId)
                {
                    ltMemberList[i].aAvatar = vAvatar;
                    return;
                }
            }
        }

        //通知队友精灵切换精灵显示
        public void RefreshChangePet(int nRoleSpriteID, int nPetModelID)
        {
            for (var i = 0; i < ltMemberList.Count; ++i)
            {
                if (ltMemberList[i].nSpriteID == nRoleSpriteID)
                {
                    ltMemberList[i].nPetModelId = nPetModelID;
                    return;
                }
            }
        }

        /// <summary>
        /// Sets the escort flag directly, without the dart info request that UpdateBaseInfo makes.
        /// </summary>
        public void UpdateEscortState(bool p){
           
            isEscortTeam = p;
        }
    }
}
