// Stand-in of the game's servers: the dragon team (gold team). The system is open to every role on entering
// (SSendDragonGroupState742); the window asks for the role's state (COpenDragonGroupUi743 -> SDragonGroupInfo744: no
// team and the teams that invited it, the team it formed or responded to in preparation, or its team started with the
// team's major info); the platform lists the teams in preparation of the roles in the world, and the started teams that
// show there, that its list takes (the union's list: the role's union's) or whose name holds the text searched
// (CReqDragonPlatFormGroupList850 -> SSendDragonGroupPlatFormShowList851);
// a team is formed with a name (CCreateDragonGroup746 -> SCreateDragonGroupResult747). Its members invite the role's
// friends and union members in the world (CReqCanResponseList749 -> SSendRespList750, CInviteRespDragonGroup751 ->
// SInviteSomeOneRespResult752); a role responds to a team on the platform or agrees to an invitation
// (CAgreeSomeOneResp753 -> SAgreeSomeOneRespResult754, SSomeOneResponseGragonGroup748 to the members); with two
// responders its leader starts it (CConfirmCreateDragonGroup762 -> SConfirmCreateDragonGroupResult763 to the members), which
// a responder may urge it to (CUrgeleader759 -> SUrgeleaderResult760; SleaderAcceptUrge761 to the leader).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DragonNoTeam = 1;
        const int DragonPreparing = 2;
        const int DragonStarted = 3;
        /// <summary>The platform's list of the union's teams (listType of the client's EShowType.PlatformUnion).</summary>
        const int DragonUnionList = 3;
        /// <summary>A platform row's state that the row shows as in preparation (DragonGroupInfo.groupState).</summary>
        const int DragonRowPreparing = 1;
        /// <summary>A started team's platform row (DragonGroupInfo.groupState).</summary>
        const int DragonRowStarted = 2;
        /// <summary>A row's button (DragonGroupInfo.inviteType): apply to a started team, respond to a team's recruiting, or
        /// agree to an invitation.</summary>
        const int DragonApply = 0;
        const int DragonRespond = 1;
        const int DragonAgree = 2;
        /// <summary>The roles a team takes besides its leader (the window's "n/2").</summary>
        const int DragonResponders = 2;

        void EnteredDragonTeam()
        {
            var ret = new SSendDragonGroupState742();
            ret.levelEnough = 1;
            ret.isTodayOpen = true;
            ret.isInDragonGroup = Role.DragonTeam != null;
            Send(742, ret);
        }

        void OnOpenDragonGroupUi(COpenDragonGroupUi743 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SDragonGroupInfo744();
            ret.platformInfo = new DragonGroupPlatformInfo();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                ret.dragonGroupState = team == null ? DragonNoTeam : team.Started ? DragonStarted : DragonPreparing;
                ret.position = team == null ? 0 : team.Leader == Role ? 1 : 2;
                foreach (DragonTeamState invite in Role.DragonInvites)
                {
                    // An invitation of the role's union is on the union's list, any other on the friends'.
                    bool union = Role.Union != null && invite.Leader.Union == Role.Union;
                    (union ? ret.platformInfo.inviteUnionList : ret.platformInfo.inviteFriendList).Add(DragonGroupOf(invite, DragonAgree));
                }
                if (team != null && !team.Started)
                {
                    var preparation = new DragonGroupPreparationInfo();
                    preparation.groupId = team.Id;
                    preparation.groupName = team.Name;
                    preparation.leaderId = team.Leader.Info.roleId;
                    preparation.leaderName = team.Leader.Info.roleName;
                    preparation.recruitmentContent = team.Content;
                    foreach (RoleState responder in team.Responders)
                    {
                        preparation.responselist.Add(ResponseOf(responder));
                    }
                    ret.preparationInfo = preparation;
                }
                else if (team != null)
                {
                    ret.myGroupMajorInfo = MajorInfoOf(team);
                }
            }
            Send(744, ret);
        }

        void OnReqDragonPlatFormGroupList(CReqDragonPlatFormGroupList850 msg)
        {
            var result = new SendDragonGroupPlatFormShowListResult();
            result.reqType = msg.reqType;
            result.listType = msg.listType;
            result.isMaxNum = true;
            lock (m_server.SocialLock)
            {
                var teams = new List<DragonTeamState>();
                foreach (RoleState role in m_server.Online())
                {
                    // A team in preparation while its leader is in the world; a started one that shows on the platform and
                    // takes more members while one of them is.
                    DragonTeamState team = role.DragonTeam;
                    if (team != null && !teams.Contains(team) && (team.Started ? team.ShowInPlatform && team.Members().Count < DragonCeiling() : team.Leader == role)
                        && (msg.reqType != 2 || team.Name.Contains(msg.searchName ?? ""))
                        && (msg.reqType == 2 || msg.listType != DragonUnionList || team.Leader.Union != null && team.Leader.Union == Role.Union))
                    {
                        teams.Add(team);
                        DragonGroupInfo group = DragonGroupOf(team, team.Started ? DragonApply : DragonRespond);
                        group.applyState = team.Started ? team.Applicants.Contains(Role) ? DragonApplied : DragonToApply : 0;
                        result.showList.Add(group);
                    }
                }
            }
            var ret = new SSendDragonGroupPlatFormShowList851();
            ret.result = result;
            Send(851, ret);
        }

        static DragonGroupInfo DragonGroupOf(DragonTeamState team, int inviteType)
        {
            RoleState leader = team.Leader;
            var group = new DragonGroupInfo();
            group.groupId = team.Id;
            group.groupName = team.Name;
            group.groupState = team.Started ? DragonRowStarted : DragonRowPreparing;
            group.groupSize = 1 + team.Responders.Count;
            group.grouplevel = team.Started ? DragonTeamLevel : 0;
            group.icon = team.Icon;
            group.iconBackGround = team.IconBackGround;
            group.leaderId = leader.Info.roleId;
            group.leaderName = leader.Info.roleName;
            group.leaderCareerId = leader.Info.careerId;
            group.leaderSex = leader.Info.sex;
            group.level = leader.Info.level;
            group.inviteType = inviteType;
            return group;
        }

        static ResponseRoleInfo ResponseOf(RoleState role)
        {
            var info = new ResponseRoleInfo();
            info.roleId = role.Info.roleId;
            info.roleName = role.Info.roleName;
            info.roleSex = role.Info.sex;
            return info;
        }

        /// <summary>A role with no team forms one under a name; the name is its id on this server.</summary>
        void OnCreateDragonGroup(CCreateDragonGroup746 msg)
        {
            var ret = new SCreateDragonGroupResult747();
            lock (m_server.SocialLock)
            {
                bool ok = Role != null && Role.DragonTeam == null && !string.IsNullOrEmpty(msg.groupName);
                ret.result = ok ? 1 : 0;
                if (ok)
                {
                    Role.DragonTeam = new DragonTeamState { Id = "dragon" + Role.Info.roleId, Name = msg.groupName, Content = msg.content, Leader = Role };
                    ret.goupId = Role.DragonTeam.Id;
                }
            }
            Send(747, ret);
        }

        /// <summary>
        /// The roles a member of a team in preparation can invite: its friends and its union's members in the world, each
        /// as it stands to the team (3 responded, 2 invited, 0 in a team of its own or another, 1 free to invite).
        /// </summary>
        void OnReqCanResponseList(CReqCanResponseList749 msg)
        {
            var ret = new SSendRespList750();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                foreach (RoleState other in m_server.Online())
                {
                    if (other == Role || team == null)
                    {
                        continue;
                    }
                    var info = new CanRespRoleInfo();
                    info.roleId = other.Info.roleId;
                    info.level = other.Info.level;
                    info.peaklevel = other.Info.peakLevel;
                    info.careerId = other.Info.careerId;
                    info.camp = other.Info.camp;
                    info.name = other.Info.roleName;
                    info.sex = other.Info.sex;
                    info.inviteState = team.Responders.Contains(other) ? 3 : team.Invited.Contains(other) ? 2 : other.DragonTeam != null ? 0 : 1;
                    info.unionName = other.Union != null ? other.Union.Name : "";
                    if (Role.Friends.Contains(other.Info.roleId))
                    {
                        ret.friendlist.Add(info);
                    }
                    if (Role.Union != null && other.Union == Role.Union)
                    {
                        ret.unionlist.Add(info);
                    }
                }
            }
            Send(750, ret);
        }

        /// <summary>A member of a team in preparation invites a role in no team: the team is among the role's invitations.</summary>
        void OnInviteRespDragonGroup(CInviteRespDragonGroup751 msg)
        {
            var ret = new SInviteSomeOneRespResult752();
            ret.invitedRoleId = msg.roleId;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                RoleState invited = m_server.FindRole(msg.roleId);
                bool ok = team != null && !team.Started && invited != null && invited != Role && invited.DragonTeam == null;
                ret.resultCode = ok ? 1 : 0;
                if (ok && !team.Invited.Contains(invited))
                {
                    team.Invited.Add(invited);
                    invited.DragonInvites.Add(team);
                }
            }
            Send(752, ret);
        }

        /// <summary>
        /// A role in no team responds to a team in preparation (from the platform or an invitation) and is one of its
        /// responders, which its members hear of (748). Refused: the team gone or started (2), the role in a team (6), the
        /// team full (7).
        /// </summary>
        void OnAgreeSomeOneResp(CAgreeSomeOneResp753 msg)
        {
            var ret = new SAgreeSomeOneRespResult754();
            ret.inviteType = msg.inviteType;
            ret.groupId = msg.groupId;
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonInvites.Find(t => t.Id == msg.groupId);
                RoleState leader = m_server.Online().Find(r => r.DragonTeam != null && r.DragonTeam.Leader == r && r.DragonTeam.Id == msg.groupId);
                team = team ?? (leader != null ? leader.DragonTeam : null);
                ret.resultCode = team == null || team.Started ? 2 : Role.DragonTeam != null ? 6 : team.Responders.Count >= DragonResponders ? 7 : 1;
                if (ret.resultCode == 1)
                {
                    members = team.Members();
                    team.Responders.Add(Role);
                    team.Invited.Remove(Role);
                    Role.DragonTeam = team;
                    foreach (DragonTeamState invite in Role.DragonInvites)
                    {
                        invite.Invited.Remove(Role);
                    }
                    Role.DragonInvites.Clear();
                }
                else if (team != null)
                {
                    team.Invited.Remove(Role);
                    Role.DragonInvites.Remove(team);
                }
            }
            Send(754, ret);
            var responded = new SSomeOneResponseGragonGroup748();
            responded.info = ResponseOf(Role);
            foreach (RoleState member in members)
            {
                if (member.Session != null)
                {
                    member.Session.Send(748, responded);
                }
            }
        }

        /// <summary>The leader of a team in preparation with its two responders starts it: every member hears of it (763).</summary>
        /// <summary>A responder of a team in preparation that has its two urges its leader to start it: the leader hears who.</summary>
        void OnUrgeleader(CUrgeleader759 msg)
        {
            var ret = new SUrgeleaderResult760();
            var urge = new SleaderAcceptUrge761();
            RoleState leader = null;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                bool ok = team != null && !team.Started && team.Responders.Contains(Role) && team.Responders.Count == DragonResponders;
                ret.resultCode = ok ? 1 : 0;
                leader = ok ? team.Leader : null;
            }
            Send(760, ret);
            urge.roleId = Role.Info.roleId;
            urge.roleName = Role.Info.roleName;
            urge.roleSex = Role.Info.sex;
            if (leader != null && leader.Session != null)
            {
                leader.Session.Send(761, urge);
            }
        }

        void OnConfirmCreateDragonGroup(CConfirmCreateDragonGroup762 msg)
        {
            var ret = new SConfirmCreateDragonGroupResult763();
            var members = new List<RoleState> { Role };
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                bool ok = team != null && team.Leader == Role && !team.Started && team.Responders.Count == DragonResponders;
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    team.Started = true;
                    ret.groupName = team.Name;
                    members = team.Members();
                    foreach (RoleState member in members)
                    {
                        var info = new RoleSimpleInfo();
                        info.roleId = member.Info.roleId;
                        info.roleNmae = member.Info.roleName;
                        info.roleSex = member.Info.sex;
                        info.roleCarrer = member.Info.careerId;
                        info.campId = member.Info.camp;
                        info.battlePower = member.Info.battlePower;
                        info.level = member.Info.level;
                        info.peaklevel = member.Info.peakLevel;
                        ret.memberSimpleInfo.Add(info);
                    }
                    foreach (RoleState invited in team.Invited)
                    {
                        invited.DragonInvites.Remove(team);
                    }
                    team.Invited.Clear();
                }
            }
            foreach (RoleState member in members)
            {
                if (member.Session != null)
                {
                    member.Session.Send(763, ret);
                }
                if (ret.resultCode == 1)
                {
                    GiveDragonTeamTask(member);
                }
            }
        }
    }
}
