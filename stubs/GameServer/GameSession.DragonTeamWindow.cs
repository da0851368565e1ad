// Stand-in of the game's servers: the started dragon team's window and what its pages send. The window opens on the
// team's major info (SDragonGroupInfo744, or SMyDragonGroupMajorInfoMsg1406 that the ladder and the mall ask for); its
// members page asks for the members (CReqDragonGroupInfo796 -> SDragonGroupSortInfo827; its sworn page for the role's sworn
// state, GameSession.Sworn.cs), whose menu lets the leader kick
// one (CKickDragonGroupSome797 -> SKickDragonGroupSomeResult798, SExitDrgonGroupResult835 to the role kicked) or hand the
// lead on (CTransferDragonGroupLeader799 -> STransferDragonGroupLeaderResult800, SDragonGroupLeaderChangeInfo847 to the
// members); its applications list (CReqDragonGroupApplyList801 -> SSendDragonGroupApplyList802) takes a role that applied
// from the platform or from a team's details (CApplyJoinDragonGroup831 -> SApplyJoinDragonGroupResult832;
// CReqOneGroupInfo766 -> SSendGroupInfo767) into the team (CAgreeSomeOneJoinDragonGroup841 -> SAgreeSomeJoinGroupResult842,
// SJoinDragonGroupSuccess843 to the role), or is cleared (CClearAllJoinApply849); the leader's settings change the
// manifesto, name, icon or whether the platform shows the team (CModifyDragonGroupInfo793 ->
// SModifyDragonGroupInfoResult794 to the members). The team invite window lists the members in the world
// (CRequestDragonGroupMemberListMsg1501 -> SResponseDragonGroupMemberListMsg1502), and the members page's one-key invite
// makes the role's team invite the members (CCreateDragonGroupTeamMsg1536: the team's 53, 169 and 57). A member leaves the
// started team (CExitDragonGroup795 -> SExitDrgonGroupResult835), its leader only as the last one. A team in preparation
// is cancelled by its leader (CCancelCreateDragonGroup757 -> SCancelCreateResult758 to the members) or left by a responder
// (CCancelResp755 -> SCancelRespResult756, SSomeCanCelDragonGroupResponse784 to the others); the platform's invitations
// are cleared (CEmptyInviteList803); the chat asks whether the system is open (CCreqDragonGroupOpenTime768 -> SSendDragonGroupState742).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A team's level: a new team's, which nothing here raises.</summary>
        const int DragonTeamLevel = 1;
        /// <summary>A started team's platform row (DragonGroupInfo.applyState): its apply button, or the application made.</summary>
        const int DragonToApply = 1;
        const int DragonApplied = 2;
        /// <summary>A member's post (the client's DragonTeamPost): the leader or a member.</summary>
        const int DragonLeader = 1;
        const int DragonMember = 2;
        /// <summary>The settings' changes (CModifyDragonGroupInfo793.modifyType): the name, the manifesto, the icon, the platform.</summary>
        const int DragonModifyName = 1;
        const int DragonModifyContent = 2;
        const int DragonModifyIcon = 3;
        const int DragonModifyShow = 4;

        /// <summary>gameconfig's bigteam_number_ceiling: the most members a team takes.</summary>
        static int DragonCeiling()
        {
            return Tables.Int(Tables.Rows("gameconfig")[0], "bigteam_number_ceiling");
        }

        /// <summary>The team's major info, with the role's state of the team's task (GameSession.DragonTeamTask.cs).</summary>
        MyDragonGroupMajorInfo MajorInfoOf(DragonTeamState team)
        {
            var info = new MyDragonGroupMajorInfo();
            info.groupId = team.Id;
            info.groupName = team.Name;
            info.content = team.Content;
            info.iconId = team.Icon;
            info.iconBackGround = team.IconBackGround;
            info.grouplevel = DragonTeamLevel;
            info.showInPlatForm = team.ShowInPlatform;
            info.info = new DragonGroupLanderGloryInfo();
            TaskInfo task;
            info.groupTaskId = DragonTeamTask;
            info.taskState = Role.Tasks.TryGetValue(DragonTeamTask, out task) ? task.state : 0;
            info.taskLevel = Role.Info.level;
            return info;
        }

        /// <summary>The team, of a role in the world, that has this id; null for none.</summary>
        DragonTeamState DragonTeamById(string id)
        {
            RoleState member = m_server.Online().Find(r => r.DragonTeam != null && r.DragonTeam.Id == id);
            return member != null ? member.DragonTeam : null;
        }

        static void SendToMembers(List<RoleState> members, int id, object msg)
        {
            foreach (RoleState member in members)
            {
                if (member.Session != null)
                {
                    member.Session.Send(id, msg);
                }
            }
        }

        /// <summary>The role's started team, or null.</summary>
        DragonTeamState StartedDragonTeam()
        {
            return Role.DragonTeam != null && Role.DragonTeam.Started ? Role.DragonTeam : null;
        }

        void OnCreqDragonGroupOpenTime(CCreqDragonGroupOpenTime768 msg)
        {
            EnteredDragonTeam();
        }

        /// <summary>
        /// The started team's members (reqType 1; the members page): each one's post and minutes offline; or the role's sworn
        /// state (reqType 2; the sworn page: GameSession.Sworn.cs).
        /// </summary>
        void OnReqDragonGroupInfo(CReqDragonGroupInfo796 msg)
        {
            var ret = new SDragonGroupSortInfo827();
            ret.infoType = msg.reqType;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                if (team != null && msg.reqType == 2)
                {
                    ret.swornInfo = SwornInfoOf(team);
                    Send(827, ret);
                }
                if (team == null || msg.reqType != 1)
                {
                    return;
                }
                ret.memberInfo = new DragonGroupMemberInfoTab();
                foreach (RoleState member in team.Members())
                {
                    var info = new DragonGroupMemberInfo();
                    info.roleId = member.Info.roleId;
                    info.roleNmae = member.Info.roleName;
                    info.roleSex = member.Info.sex;
                    info.career = member.Info.careerId;
                    info.level = member.Info.level;
                    info.peaklevel = member.Info.peakLevel;
                    info.battlePower = member.Info.battlePower;
                    info.powerRankLevel = member.HonorRank;
                    info.position = member == team.Leader ? DragonLeader : DragonMember;
                    info.offlineTime = member.OfflineSince == null ? 0 : (long)(DateTime.UtcNow - member.OfflineSince.Value).TotalMinutes + 1;
                    ret.memberInfo.memberlist.Add(info);
                }
            }
            Send(827, ret);
        }

        /// <summary>
        /// The leader, or any member where the role is offline longer than gameconfig's bigteam_offlinetime days, asks a
        /// member to leave: the role is out of the team and hears of it (835).
        /// </summary>
        void OnKickDragonGroupSome(CKickDragonGroupSome797 msg)
        {
            var ret = new SKickDragonGroupSomeResult798();
            ret.beKickedRokeId = msg.beKickedRokeId;
            RoleState kicked;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                kicked = team != null ? team.Responders.Find(r => r.Info.roleId == msg.beKickedRokeId) : null;
                int days = Tables.Int(Tables.Rows("gameconfig")[0], "bigteam_offlinetime");
                bool ok = kicked != null && (team.Leader == Role || kicked.OfflineSince != null && kicked.OfflineSince.Value.AddDays(days) < DateTime.UtcNow);
                ret.kickResult = ok ? 1 : 0;
                if (ok)
                {
                    team.Responders.Remove(kicked);
                    kicked.DragonTeam = null;
                }
                else
                {
                    kicked = null;
                }
            }
            Send(798, ret);
            if (kicked != null && kicked.Session != null)
            {
                kicked.Session.Send(835, new SExitDrgonGroupResult835());
            }
        }

        /// <summary>The leader hands the lead to a member: every member hears of the change (847).</summary>
        void OnTransferDragonGroupLeader(CTransferDragonGroupLeader799 msg)
        {
            var ret = new STransferDragonGroupLeaderResult800();
            ret.beTransferId = msg.beTransferId;
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                RoleState leader = team != null && team.Leader == Role ? team.Responders.Find(r => r.Info.roleId == msg.beTransferId) : null;
                ret.transferResult = leader != null ? 1 : 0;
                if (leader != null)
                {
                    team.Responders.Remove(leader);
                    team.Responders.Insert(0, Role);
                    team.Leader = leader;
                    members = team.Members();
                }
            }
            Send(800, ret);
            var change = new SDragonGroupLeaderChangeInfo847();
            change.newLeader = msg.beTransferId;
            change.oldLeader = Role.Info.roleId;
            SendToMembers(members, 847, change);
        }

        /// <summary>The roles that applied to join the role's started team.</summary>
        void OnReqDragonGroupApplyList(CReqDragonGroupApplyList801 msg)
        {
            var ret = new SSendDragonGroupApplyList802();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                foreach (RoleState applicant in team != null ? team.Applicants : new List<RoleState>())
                {
                    var info = new DragonGrouApplyRoleInfo();
                    info.roleId = applicant.Info.roleId;
                    info.roleName = applicant.Info.roleName;
                    info.roleSex = applicant.Info.sex;
                    info.career = applicant.Info.careerId;
                    info.level = applicant.Info.level;
                    info.peaklevel = applicant.Info.peakLevel;
                    info.battlepower = applicant.Info.battlePower;
                    info.campId = applicant.Info.camp;
                    info.powerRankLevel = applicant.HonorRank;
                    info.unionName = applicant.Union != null ? applicant.Union.Name : "";
                    ret.applylist.Add(info);
                }
            }
            Send(802, ret);
        }

        /// <summary>
        /// A role in no team applies to a started team found on the platform or in a team's details. Refused: the team full
        /// (2), gone or the role in a team (0).
        /// </summary>
        void OnApplyJoinDragonGroup(CApplyJoinDragonGroup831 msg)
        {
            var ret = new SApplyJoinDragonGroupResult832();
            ret.reqGroupId = msg.groupId;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = DragonTeamById(msg.groupId);
                ret.resultCode = team == null || !team.Started || Role.DragonTeam != null ? 0 : team.Members().Count >= DragonCeiling() ? 2 : 1;
                if (ret.resultCode == 1 && !team.Applicants.Contains(Role))
                {
                    team.Applicants.Add(Role);
                }
            }
            Send(832, ret);
        }

        /// <summary>
        /// The leader takes a role that applied into the team, which the role hears of (843). Refused: the team full (2), the
        /// role in a team by now (3); the application is gone either way.
        /// </summary>
        void OnAgreeSomeOneJoinDragonGroup(CAgreeSomeOneJoinDragonGroup841 msg)
        {
            var ret = new SAgreeSomeJoinGroupResult842();
            ret.roleId = msg.roleId;
            RoleState joined = null;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                RoleState applicant = team != null && team.Leader == Role ? team.Applicants.Find(r => r.Info.roleId == msg.roleId) : null;
                ret.resultCode = applicant == null ? 0 : applicant.DragonTeam != null ? 3 : team.Members().Count >= DragonCeiling() ? 2 : 1;
                if (applicant != null)
                {
                    team.Applicants.Remove(applicant);
                }
                if (ret.resultCode == 1)
                {
                    team.Responders.Add(applicant);
                    applicant.DragonTeam = team;
                    foreach (DragonTeamState invite in applicant.DragonInvites)
                    {
                        invite.Invited.Remove(applicant);
                    }
                    applicant.DragonInvites.Clear();
                    joined = applicant;
                }
            }
            Send(842, ret);
            if (joined != null && joined.Session != null)
            {
                joined.Session.Send(843, new SJoinDragonGroupSuccess843());
            }
            if (joined != null)
            {
                GiveDragonTeamTask(joined);
            }
        }

        void OnClearAllJoinApply(CClearAllJoinApply849 msg)
        {
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                if (team != null && team.Leader == Role)
                {
                    team.Applicants.Clear();
                }
            }
        }

        /// <summary>A team's details: its name, icon, manifesto, size and members (resultCode 1; 0 for a team gone).</summary>
        void OnReqOneGroupInfo(CReqOneGroupInfo766 msg)
        {
            var ret = new SSendGroupInfo767();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = DragonTeamById(msg.groupId);
                ret.resultCode = team != null ? 1 : 0;
                if (team != null)
                {
                    ret.simpleInfo = new SendGroupSimpleInfo();
                    ret.simpleInfo.groupName = team.Name;
                    ret.simpleInfo.content = team.Content;
                    ret.simpleInfo.groupIcon = team.Icon;
                    ret.simpleInfo.iconBackGround = team.IconBackGround;
                    ret.simpleInfo.groupSate = team.Started ? DragonRowStarted : DragonRowPreparing;
                    ret.simpleInfo.groupSize = team.Members().Count.ToString();
                    ret.simpleInfo.grouplevel = team.Started ? DragonTeamLevel : 0;
                    foreach (RoleState member in team.Members())
                    {
                        var info = new DragonGroupMember();
                        info.roleId = member.Info.roleId;
                        info.name = member.Info.roleName;
                        info.roleSex = member.Info.sex;
                        info.careerId = member.Info.careerId;
                        info.level = member.Info.level;
                        info.peaklevel = member.Info.peakLevel;
                        info.battlePower = member.Info.battlePower;
                        info.camp = member.Info.camp;
                        info.isLeader = member == team.Leader;
                        info.unionName = member.Union != null ? member.Union.Name : "";
                        ret.groupMember.Add(info);
                    }
                }
            }
            Send(767, ret);
        }

        /// <summary>The leader changes the team's name, manifesto, icon or whether the platform shows it: every member hears of it.</summary>
        void OnModifyDragonGroupInfo(CModifyDragonGroupInfo793 msg)
        {
            var ret = new SModifyDragonGroupInfoResult794();
            ret.modifyType = msg.modifyType;
            var members = new List<RoleState> { Role };
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                bool ok = team != null && team.Leader == Role && (msg.modifyType != DragonModifyName || !string.IsNullOrEmpty(msg.newGroupName));
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    team.Name = msg.modifyType == DragonModifyName ? msg.newGroupName : team.Name;
                    team.Content = msg.modifyType == DragonModifyContent ? msg.newContent : team.Content;
                    if (msg.modifyType == DragonModifyIcon)
                    {
                        team.Icon = msg.newIcon;
                        team.IconBackGround = msg.newIconBackGround;
                    }
                    team.ShowInPlatform = msg.modifyType == DragonModifyShow ? msg.showInPlatform : team.ShowInPlatform;
                    ret.newGroupName = team.Name;
                    ret.newContent = team.Content;
                    ret.newIcon = team.Icon;
                    ret.newIconBackGround = team.IconBackGround;
                    ret.showInPlatform = team.ShowInPlatform;
                    members = team.Members();
                }
            }
            SendToMembers(members, 794, ret);
        }

        /// <summary>The role's team's other members in the world, for the team invite window.</summary>
        void OnRequestDragonGroupMemberListMsg(CRequestDragonGroupMemberListMsg1501 msg)
        {
            var ret = new SResponseDragonGroupMemberListMsg1502();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                foreach (RoleState member in team != null ? team.Members() : new List<RoleState>())
                {
                    if (member != Role && member.Session != null)
                    {
                        ret.members.Add(NearRoleOf(member));
                    }
                }
            }
            Send(1502, ret);
        }

        /// <summary>
        /// A member leaves the started team (and its sworn brothers), the leader only as its last member, which ends the team:
        /// the role is in no team (835).
        /// </summary>
        void OnExitDragonGroup(CExitDragonGroup795 msg)
        {
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                if (team == null || team.Leader == Role && team.Responders.Count > 0)
                {
                    return;
                }
                team.Responders.Remove(Role);
                if (team.Sworn != null)
                {
                    team.Sworn.Members.Remove(Role);
                    team.Sworn.Coming.Remove(Role);
                    team.Sworn.Applicants.Remove(Role);
                    team.Sworn.Invited.Remove(Role);
                }
                Role.DragonTeam = null;
            }
            Send(835, new SExitDrgonGroupResult835());
        }

        /// <summary>
        /// The one-key invite: the role's team (made where it has none) invites each member of its started dragon team that is
        /// in the world and in no team, as the team's own invite does.
        /// </summary>
        void OnCreateDragonGroupTeamMsg(CCreateDragonGroupTeamMsg1536 msg)
        {
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                members = team != null ? team.Members().FindAll(m => m != Role && m.Session != null && m.Team == null) : null;
            }
            if (members == null)
            {
                return;
            }
            if (Role.Team == null)
            {
                // The client's own team is made for every target (E_TeamTargetSmall.All).
                OnCreateTeam(new CCreateTeamMsg52 { teamType = 59000001 });
            }
            foreach (RoleState member in members)
            {
                OnInviteToTeam(new CTeamInviteRoleMsg56 { beInvitedId = member.Info.roleId });
            }
        }

        /// <summary>A responder leaves the team in preparation; its other members hear of it (784).</summary>
        void OnCancelResp(CCancelResp755 msg)
        {
            var ret = new SCancelRespResult756();
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                bool ok = team != null && !team.Started && team.Responders.Remove(Role);
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    Role.DragonTeam = null;
                    members = team.Members();
                }
            }
            Send(756, ret);
            var cancelled = new SSomeCanCelDragonGroupResponse784();
            cancelled.cancelRole = new OperateSomeResult();
            cancelled.cancelRole.roleId = Role.Info.roleId;
            cancelled.cancelRole.resultCode = 1;
            SendToMembers(members, 784, cancelled);
        }

        /// <summary>The leader of a team in preparation cancels it: each of its members is in no team and hears of it.</summary>
        void OnCancelCreateDragonGroup(CCancelCreateDragonGroup757 msg)
        {
            var ret = new SCancelCreateResult758();
            var members = new List<RoleState> { Role };
            lock (m_server.SocialLock)
            {
                DragonTeamState team = Role.DragonTeam;
                bool ok = team != null && !team.Started && team.Leader == Role;
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    members = team.Members();
                    foreach (RoleState member in members)
                    {
                        member.DragonTeam = null;
                    }
                    foreach (RoleState invited in team.Invited)
                    {
                        invited.DragonInvites.Remove(team);
                    }
                }
            }
            SendToMembers(members, 758, ret);
        }

        /// <summary>The role's platform's invitations are cleared.</summary>
        void OnEmptyInviteList(CEmptyInviteList803 msg)
        {
            lock (m_server.SocialLock)
            {
                foreach (DragonTeamState invite in Role.DragonInvites)
                {
                    invite.Invited.Remove(Role);
                }
                Role.DragonInvites.Clear();
            }
        }
    }
}
