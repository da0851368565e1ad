// Stand-in of the game's servers: a started dragon team's sworn brothers. The sworn page asks for the role's state
// (CReqDragonGroupInfo796 of reqType 2 -> SDragonGroupSortInfo827 with its SwornTasbInfo); its buttons (CClickSwornUiButton895
// -> SClickSwornUiButtonResult898) start the ceremony (the leader, for brotherconfig's sworn_prop), join one under way or
// apply to the sworn brothers. At the Oath Master (brotherconfig's npc_id) the role comes to the ceremony
// (CReqSwornInviteUiInfo917 -> SDoSwornInviteUiInfo899 and its step, SBroadCastSwornStep927; SAddSomeOneToInviteUi900 to the
// others). The invite list (CReqCanInviteSwornMember894 -> SCanInviteSwornMemberList901) invites members of the team
// (CInvitedSomeJoinSworn928 -> SInvitedSomeJoinSwornResult929, SBeInviteJoinSworn896 to each: to the ceremony, or to the
// sworn brothers, which CAgreeJoinSworn897 -> SAgreeJoinSwornResult930 joins). The leader kicks a member before the start
// (CKickSomeInSworn931 -> SKickSomeInSwornResult932, SSomeLeaveSworn912 to the role), starts (CStartSworn902 ->
// SStartSwornResult903, 927), ranks the members one by one (CSwornOrder904 -> SSwornOrderResult905,
// SBroadCastSwornOrder906), takes the last rank back (CSwornOrderBackToStep926 -> 899 with the ranks) and confirms them
// (CConfirmSwornOrder907 -> SConfirmSwornOrderResult908, 927); each member takes a title (CConfirmSwornTitle909 ->
// SConfirmSwornTitleResult910, SBroadCastSwornTitle911), and with all titled the brothers are sworn (927, the last step).
// A member leaving the ceremony (CExitSworn939) leaves it (912 to the others), or ends it for all where it is the leader or
// the ranks have begun (SSwornFail913). The sworn brothers change their bond's title (CModifySwornTitle915 ->
// SModifySwornTitleResult916) and take those that applied (CApplyJoinSwornList935 -> SSendApplyJoinSwornList936,
// CAgreeSomeJoinSworn937 -> SAgreeSomeJoinSwornResult938, SApplyJoinSwornResult918 to each applicant).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The team's sworn state (the client's ETeamSwornStateType) and the role's own (ESwornStateType).</summary>
        const int TeamCanNotSworn = 1;
        const int TeamCanSworn = 2;
        const int TeamInSworn = 3;
        const int TeamSworn = 4;
        const int SelfUnSworn = 1;
        const int SelfSworn = 2;
        const int SelfInSworn = 3;
        /// <summary>The ceremony's steps (ESwornCreateType): the members come, they are ranked, they take titles, done.</summary>
        const int SwornComing = 1;
        const int SwornRanking = 2;
        const int SwornTitling = 3;
        const int SwornDone = 4;
        /// <summary>A sworn button (895): start a ceremony, join the one under way, apply to the sworn brothers.</summary>
        const int SwornCreate = 1;
        const int SwornJoin = 2;
        const int SwornApply = 3;
        /// <summary>898's refusal for want of brotherconfig's sworn_prop (the client opens the quick buy).</summary>
        const int SwornNoItem = 13;
        public const int OathMaster = 30000003;
        public const int OathMasterSprite = 500004;
        public const float OathMasterX = 50;
        public const float OathMasterY = 44;

        static string SwornConfig(string key)
        {
            Dictionary<string, string> row = Tables.Rows("brotherconfig").Find(r => r["key_word"] == key);
            return row != null ? row["value"] : "";
        }

        /// <summary>The team's sworn state: sworn, in its ceremony, or whether its ceremony may start (two members or more).</summary>
        static int TeamSwornState(DragonTeamState team)
        {
            if (team.Sworn != null)
            {
                return team.Sworn.Step == 0 ? TeamSworn : TeamInSworn;
            }
            return team.Members().Count >= 2 && DragonTeamLevel >= int.Parse(SwornConfig("bigteam_level")) ? TeamCanSworn : TeamCanNotSworn;
        }

        static SwornMemberSimpleInfo SwornMemberOf(SwornState sworn, RoleState member)
        {
            var info = new SwornMemberSimpleInfo();
            info.roleId = member.Info.roleId;
            info.roleName = member.Info.roleName;
            info.roleSex = member.Info.sex;
            info.careerId = member.Info.careerId;
            info.level = member.Info.level;
            info.peaklevel = member.Info.peakLevel;
            info.powerRankLevel = member.HonorRank;
            info.joinSwornSerialNum = sworn.Members.IndexOf(member) + 1;
            int order;
            info.swornOrder = sworn.Orders.TryGetValue(member, out order) ? order : 0;
            string title;
            info.swornTitle = sworn.Titles.TryGetValue(member, out title) ? title : "";
            return info;
        }

        static RoleSimpleInfo SimpleInfoOf(RoleState role)
        {
            var info = new RoleSimpleInfo();
            info.roleId = role.Info.roleId;
            info.roleNmae = role.Info.roleName;
            info.roleSex = role.Info.sex;
            info.roleCarrer = role.Info.careerId;
            info.campId = role.Info.camp;
            info.battlePower = role.Info.battlePower;
            info.level = role.Info.level;
            info.peaklevel = role.Info.peakLevel;
            info.powerRankLevel = role.HonorRank;
            return info;
        }

        static List<SwornMemberSimpleInfo> SwornMembersOf(SwornState sworn)
        {
            return sworn.Members.ConvertAll(member => SwornMemberOf(sworn, member));
        }

        /// <summary>The role's sworn page (827 of infoType 2): the team's and the role's state, and the sworn brothers once sworn.</summary>
        SwornTasbInfo SwornInfoOf(DragonTeamState team)
        {
            var info = new SwornTasbInfo();
            info.swornState = TeamSwornState(team);
            SwornState sworn = team.Sworn;
            bool member = sworn != null && sworn.Members.Contains(Role);
            info.selfswornState = !member ? SelfUnSworn : sworn.Step == 0 ? SelfSworn : SelfInSworn;
            info.canJoinSworn = Role.Info.level >= int.Parse(SwornConfig("player_level"));
            info.canFreeModifyTitle = sworn != null && sworn.FreeTitle;
            if (sworn != null && sworn.Step == 0)
            {
                info.swornUiInfo = new SwornUiInfo();
                info.swornUiInfo.swornTitle = sworn.Title;
                info.swornUiInfo.swornMemInfo.AddRange(SwornMembersOf(sworn));
            }
            return info;
        }

        /// <summary>The role's team's ceremony at this step (0: its sworn brothers), where the role is one of them; else null.</summary>
        SwornState SwornOfRole(int step)
        {
            DragonTeamState team = StartedDragonTeam();
            SwornState sworn = team != null ? team.Sworn : null;
            return sworn != null && sworn.Step == step && sworn.Members.Contains(Role) ? sworn : null;
        }

        void SendSwornStep(SwornState sworn, List<RoleState> members)
        {
            var step = new SBroadCastSwornStep927();
            step.swornStep = sworn.Step == 0 ? SwornDone : sworn.Step;
            step.countDown = sworn.Step == SwornRanking ? int.Parse(SwornConfig("age_sort_time")) : sworn.Step == SwornTitling ? int.Parse(SwornConfig("title_time")) : 0;
            SendToMembers(members, 927, step);
        }

        void OnClickSwornUiButton(CClickSwornUiButton895 msg)
        {
            var ret = new SClickSwornUiButtonResult898();
            ret.reqType = msg.reqType;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                int state = team != null ? TeamSwornState(team) : 0;
                bool member = team != null && team.Sworn != null && (team.Sworn.Members.Contains(Role) || team.Sworn.Coming.Contains(Role));
                bool level = Role.Info.level >= int.Parse(SwornConfig("player_level"));
                List<int[]> cost = Tables.Costs(SwornConfig("sworn_prop"));
                if (msg.reqType == SwornCreate && state == TeamCanSworn && team.Leader == Role && level)
                {
                    ret.resultCode = TakeItems(cost) ? 1 : SwornNoItem;
                    if (ret.resultCode == 1)
                    {
                        team.Sworn = new SwornState { Step = SwornComing };
                        team.Sworn.Coming.Add(Role);
                    }
                }
                else if (msg.reqType == SwornJoin && state == TeamInSworn && team.Sworn.Step == SwornComing && !member && level)
                {
                    team.Sworn.Coming.Add(Role);
                    ret.resultCode = 1;
                }
                else if (msg.reqType == SwornApply && state == TeamSworn && !member && level)
                {
                    if (!team.Sworn.Applicants.Contains(Role))
                    {
                        team.Sworn.Applicants.Add(Role);
                    }
                    ret.resultCode = 1;
                }
            }
            Send(898, ret);
        }

        /// <summary>A role on its way comes to the ceremony at the Oath Master: the members and the step to it, the role to the others.</summary>
        void OnReqSwornInviteUiInfo(CReqSwornInviteUiInfo917 msg)
        {
            SwornState sworn;
            var others = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                sworn = team != null ? team.Sworn : null;
                if (sworn == null || sworn.Step == 0 || !sworn.Members.Contains(Role) && !sworn.Coming.Remove(Role))
                {
                    return;
                }
                if (!sworn.Members.Contains(Role))
                {
                    others.AddRange(sworn.Members);
                    sworn.Members.Add(Role);
                }
                var ret = new SDoSwornInviteUiInfo899();
                ret.agreeMemList.AddRange(SwornMembersOf(sworn));
                Send(899, ret);
                var added = new SAddSomeOneToInviteUi900();
                added.addMemberInfo = SwornMemberOf(sworn, Role);
                SendToMembers(others, 900, added);
            }
            SendSwornStep(sworn, new List<RoleState> { Role });
        }

        /// <summary>
        /// The members of the team whom the ceremony's leader, or a sworn brother, may invite: those not in it (state 1), or
        /// offline (2).
        /// </summary>
        void OnReqCanInviteSwornMember(CReqCanInviteSwornMember894 msg)
        {
            var ret = new SCanInviteSwornMemberList901();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(SwornComing) ?? SwornOfRole(0);
                foreach (RoleState member in sworn != null ? Role.DragonTeam.Members() : new List<RoleState>())
                {
                    if (!sworn.Members.Contains(member))
                    {
                        var info = new CanInviteSwornMemberInfo();
                        info.roleSimpleInfo = SimpleInfoOf(member);
                        info.state = member.Session != null ? 1 : 2;
                        ret.canInviteMemberList.Add(info);
                    }
                }
            }
            Send(901, ret);
        }

        /// <summary>
        /// The ceremony's leader invites a member of the team to come (896 of state 1: it walks to the Oath Master), or a sworn
        /// brother invites one to join them (896 of state 2: it agrees by 897); one role, or all that may be (operateType 2).
        /// </summary>
        void OnInvitedSomeJoinSworn(CInvitedSomeJoinSworn928 msg)
        {
            var ret = new SInvitedSomeJoinSwornResult929();
            var invitation = new SBeInviteJoinSworn896();
            var invited = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(SwornComing) ?? SwornOfRole(0);
                bool leader = sworn != null && (sworn.Step == 0 || Role.DragonTeam.Leader == Role);
                foreach (RoleState member in leader ? Role.DragonTeam.Members() : new List<RoleState>())
                {
                    if (!sworn.Members.Contains(member) && member.Session != null && (msg.operateType == 2 || member.Info.roleId == msg.roleId))
                    {
                        List<RoleState> list = sworn.Step == 0 ? sworn.Invited : sworn.Coming;
                        if (!list.Contains(member))
                        {
                            list.Add(member);
                        }
                        invited.Add(member);
                        var result = new OperateSomeResult();
                        result.roleId = member.Info.roleId;
                        result.resultCode = 1;
                        ret.operResult.Add(result);
                    }
                }
                ret.resultCode = invited.Count > 0 ? 1 : 0;
                invitation.groupName = Role.DragonTeam != null ? Role.DragonTeam.Name : "";
                invitation.invitedRoleName = Role.Info.roleName;
                invitation.swornState = sworn != null && sworn.Step == 0 ? SelfSworn : SelfUnSworn;
            }
            Send(929, ret);
            SendToMembers(invited, 896, invitation);
        }

        /// <summary>A role invited to the sworn brothers joins them.</summary>
        void OnAgreeJoinSworn(CAgreeJoinSworn897 msg)
        {
            var ret = new SAgreeJoinSwornResult930();
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                SwornState sworn = team != null ? team.Sworn : null;
                if (sworn != null && sworn.Step == 0 && sworn.Invited.Remove(Role) && !sworn.Members.Contains(Role))
                {
                    sworn.Members.Add(Role);
                    sworn.Applicants.Remove(Role);
                    ret.resultCode = 1;
                }
            }
            Send(930, ret);
        }

        /// <summary>The leader takes a member out of the ceremony before its start: the members and the role hear of it.</summary>
        void OnKickSomeInSworn(CKickSomeInSworn931 msg)
        {
            var ret = new SKickSomeInSwornResult932();
            ret.roleId = msg.roleId;
            var members = new List<RoleState> { Role };
            RoleState kicked = null;
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(SwornComing);
                kicked = sworn != null && Role.DragonTeam.Leader == Role ? sworn.Members.Find(r => r != Role && r.Info.roleId == msg.roleId) : null;
                ret.resultCode = kicked != null ? 1 : 0;
                if (kicked != null)
                {
                    sworn.Members.Remove(kicked);
                    members = new List<RoleState>(sworn.Members);
                }
            }
            SendToMembers(members, 932, ret);
            if (kicked != null && kicked.Session != null)
            {
                var left = new SSomeLeaveSworn912();
                left.roleId = msg.roleId;
                left.exitCode = 2;
                kicked.Session.Send(912, left);
            }
        }

        /// <summary>The leader starts the ranking with two members at the Oath Master or more; those on their way are left out.</summary>
        void OnStartSworn(CStartSworn902 msg)
        {
            var ret = new SStartSwornResult903();
            SwornState sworn;
            lock (m_server.SocialLock)
            {
                sworn = SwornOfRole(SwornComing);
                bool ok = sworn != null && Role.DragonTeam.Leader == Role && sworn.Members.Count >= 2;
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    sworn.Step = SwornRanking;
                    sworn.Coming.Clear();
                }
            }
            Send(903, ret);
            if (ret.resultCode == 1)
            {
                SendSwornStep(sworn, sworn.Members);
            }
        }

        /// <summary>The leader gives a member the next rank (orderId: the ranks given so far, plus one); the members see it.</summary>
        void OnSwornOrder(CSwornOrder904 msg)
        {
            var ret = new SSwornOrderResult905();
            var order = new SBroadCastSwornOrder906();
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(SwornRanking);
                RoleState ranked = sworn != null && Role.DragonTeam.Leader == Role ? sworn.Members.Find(r => r.Info.roleId == msg.roleId) : null;
                bool ok = ranked != null && !sworn.Orders.ContainsKey(ranked) && msg.orderId == sworn.Orders.Count + 1;
                ret.resultCode = ok ? 1 : 0;
                ret.OrderPosition = msg.orderId;
                if (ok)
                {
                    sworn.Orders[ranked] = msg.orderId;
                    order.roleId = msg.roleId;
                    order.orderId = msg.orderId;
                    members = sworn.Members;
                }
            }
            Send(905, ret);
            SendToMembers(members, 906, order);
        }

        /// <summary>The leader takes the last rank given back: the members get the ranks that stand.</summary>
        void OnSwornOrderBackToStep(CSwornOrderBackToStep926 msg)
        {
            var ret = new SDoSwornInviteUiInfo899();
            var members = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(SwornRanking);
                if (sworn != null && Role.DragonTeam.Leader == Role && sworn.Orders.Count > 0)
                {
                    sworn.Orders.Remove(sworn.Members.Find(r => sworn.Orders.ContainsKey(r) && sworn.Orders[r] == sworn.Orders.Count));
                    ret.agreeMemList.AddRange(SwornMembersOf(sworn));
                    members = sworn.Members;
                }
            }
            SendToMembers(members, 899, ret);
        }

        /// <summary>The leader confirms the ranks, all given: the members take their titles.</summary>
        void OnConfirmSwornOrder(CConfirmSwornOrder907 msg)
        {
            var ret = new SConfirmSwornOrderResult908();
            SwornState sworn;
            lock (m_server.SocialLock)
            {
                sworn = SwornOfRole(SwornRanking);
                bool ok = sworn != null && Role.DragonTeam.Leader == Role && sworn.Orders.Count == sworn.Members.Count;
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    sworn.Step = SwornTitling;
                }
            }
            Send(908, ret);
            if (ret.resultCode == 1)
            {
                SendSwornStep(sworn, sworn.Members);
            }
        }

        /// <summary>A member takes its title, which the members see; with every member titled the brothers are sworn.</summary>
        void OnConfirmSwornTitle(CConfirmSwornTitle909 msg)
        {
            var ret = new SConfirmSwornTitleResult910();
            var title = new SBroadCastSwornTitle911();
            SwornState sworn;
            bool done = false;
            lock (m_server.SocialLock)
            {
                sworn = SwornOfRole(SwornTitling);
                bool ok = sworn != null && !string.IsNullOrEmpty(msg.swornTitle) && !sworn.Titles.ContainsKey(Role);
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    sworn.Titles[Role] = msg.swornTitle;
                    title.roleId = Role.Info.roleId;
                    title.titleName = msg.swornTitle;
                    if (sworn.Titles.Count == sworn.Members.Count)
                    {
                        sworn.Step = 0;
                        sworn.Title = sworn.Titles[Role.DragonTeam.Leader];
                        done = true;
                    }
                }
            }
            Send(910, ret);
            if (ret.resultCode == 1)
            {
                SendToMembers(sworn.Members, 911, title);
            }
            if (done)
            {
                SendSwornStep(sworn, sworn.Members);
            }
        }

        /// <summary>
        /// A member leaves the ceremony (its window closed): the others hear of it; where it is the leader's, or the ranking has
        /// begun, the ceremony ends for all (913: 1 the leader left, 2 a member).
        /// </summary>
        void OnExitSworn(CExitSworn939 msg)
        {
            var others = new List<RoleState>();
            int fail = 0;
            lock (m_server.SocialLock)
            {
                DragonTeamState team = StartedDragonTeam();
                SwornState sworn = team != null ? team.Sworn : null;
                if (sworn == null || sworn.Step == 0 || !sworn.Members.Remove(Role) && !sworn.Coming.Remove(Role))
                {
                    return;
                }
                others.AddRange(sworn.Members);
                if (team.Leader == Role || sworn.Step != SwornComing)
                {
                    fail = team.Leader == Role ? 1 : 2;
                    team.Sworn = null;
                }
            }
            if (fail != 0)
            {
                var failed = new SSwornFail913();
                failed.failCode = fail;
                SendToMembers(others, 913, failed);
                return;
            }
            var left = new SSomeLeaveSworn912();
            left.roleId = Role.Info.roleId;
            left.exitCode = 1;
            SendToMembers(others, 912, left);
        }

        /// <summary>A sworn brother changes the bond's title: free once, then for brotherconfig's title_change_prop (else 0).</summary>
        void OnModifySwornTitle(CModifySwornTitle915 msg)
        {
            var ret = new SModifySwornTitleResult916();
            ret.newTitle = msg.newTitle;
            var members = new List<RoleState> { Role };
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(0);
                bool ok = sworn != null && !string.IsNullOrEmpty(msg.newTitle) && (sworn.FreeTitle || TakeItems(Tables.Costs(SwornConfig("title_change_prop"))));
                ret.resultCode = ok ? 1 : 0;
                if (ok)
                {
                    sworn.FreeTitle = false;
                    sworn.Title = msg.newTitle;
                    members = sworn.Members;
                }
            }
            SendToMembers(members, 916, ret);
        }

        /// <summary>The roles of the team that applied to join the sworn brothers (state 1: they may be taken).</summary>
        void OnApplyJoinSwornList(CApplyJoinSwornList935 msg)
        {
            var ret = new SSendApplyJoinSwornList936();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(0);
                ret.resultCode = sworn != null ? 1 : 0;
                foreach (RoleState applicant in sworn != null ? sworn.Applicants : new List<RoleState>())
                {
                    var info = new ApplyJoinSwornMemberInfo();
                    info.roleSimpleInfo = SimpleInfoOf(applicant);
                    info.state = 1;
                    ret.applyJoinSwornlist.Add(info);
                }
            }
            Send(936, ret);
        }

        /// <summary>A sworn brother takes one role that applied, or all (operateType 2), into the bond; the application is gone.</summary>
        void OnAgreeSomeJoinSworn(CAgreeSomeJoinSworn937 msg)
        {
            var ret = new SAgreeSomeJoinSwornResult938();
            var decided = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                SwornState sworn = SwornOfRole(0);
                foreach (RoleState applicant in sworn != null ? new List<RoleState>(sworn.Applicants) : new List<RoleState>())
                {
                    if (msg.operateType == 2 || applicant.Info.roleId == msg.roleId)
                    {
                        sworn.Applicants.Remove(applicant);
                        var result = new OperateSomeResult();
                        result.roleId = applicant.Info.roleId;
                        result.resultCode = applicant.DragonTeam == Role.DragonTeam && !sworn.Members.Contains(applicant) ? 1 : 0;
                        if (result.resultCode == 1)
                        {
                            sworn.Members.Add(applicant);
                        }
                        ret.operResult.Add(result);
                        decided.Add(applicant);
                    }
                }
                ret.resultCode = ret.operResult.Exists(r => r.resultCode == 1) ? 1 : 0;
                if (sworn != null)
                {
                    ret.swornMemInfo.AddRange(SwornMembersOf(sworn));
                }
            }
            Send(938, ret);
            // Each applicant hears its application's result (918), as an invited role hears its answer's (930).
            for (int i = 0; i < decided.Count; i++)
            {
                if (decided[i].Session != null)
                {
                    decided[i].Session.Send(918, new SApplyJoinSwornResult918 { resultCode = ret.operResult[i].resultCode });
                }
            }
        }
    }
}
