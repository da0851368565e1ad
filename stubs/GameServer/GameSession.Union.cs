// Stand-in of the game's servers: unions. The list of unions and a search in it, a union created (a name no union has), its info and
// members, an application passed on to the chairman, its answer (the role joins), and a member leaving.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The union jobs the client knows (E_UnionPositionType): chairman and member.</summary>
        const int UnionChairman = 1;
        const int UnionMember = 13;
        /// <summary>The text of a name that is taken or empty (as for a role's name).</summary>
        const int NameTakenTxt = 90190001;
        /// <summary>The row of unionconfig the client reads (UnionConfigData.GetData).</summary>
        const int UnionConfigId = 75000123;
        /// <summary>The union list row's text of the level a union takes roles from.</summary>
        const int JoinLevelTxt = 90095432;

        /// <summary>The union as the role sees it in the list.</summary>
        static UnionInfo UnionInfoOf(UnionState union, RoleState role)
        {
            var info = new UnionInfo();
            info.unionId = union.Id;
            info.name = union.Name;
            info.level = union.Level;
            info.currentNum = union.Members.Count;
            info.maxNum = Tables.Int(Tables.Row("unionlevel", info.level), "unionmember_limit");
            // The role's application waiting there, else the state the union list offers its apply button for.
            info.applyType = (int)(union.Applies.Contains(role) ? RENLABEX.Ui.E_UnionApplyState.E_Applying : RENLABEX.Ui.E_UnionApplyState.E_Full);
            info.uninoNotice = union.Notice;
            info.chairmanName = union.Members[0].Info.roleName;
            info.chairmanId = union.Members[0].Info.roleId;
            info.headInfo = union.Head;
            info.limitLevelJoin = union.JoinLevel;
            info.isAutoJoin = union.AutoJoin;
            return info;
        }

        static UnionMemberInfo UnionMemberOf(RoleState role, UnionState union)
        {
            var member = new UnionMemberInfo();
            member.roleId = role.Info.roleId;
            member.sex = role.Info.sex;
            member.career = role.Info.careerId;
            member.level = role.Info.level;
            member.peakLevel = role.Info.peakLevel;
            member.name = role.Info.roleName;
            member.job = UnionJob(union, role);
            member.battlePower = role.Info.battlePower;
            member.isOnLine = role.Session != null;
            member.dragonGroupName = "";
            member.tranNum = TeachingsLeft(role);
            return member;
        }

        /// <summary>The union's info as its member sees it.</summary>
        static SResponseUnionInfoMsg347 UnionDetailOf(RoleState role)
        {
            UnionState union = role.Union;
            var detail = new UnionDetailInfo();
            detail.unionId = union.Id;
            detail.unionName = union.Name;
            detail.unionLevel = union.Level;
            BChangeUnionJobMsg366 jobs = UnionJobChange(union, role);
            detail.myJob = jobs.job;
            detail.chairmanRoleId = jobs.chairmanId;
            detail.chairmanName = jobs.chairmanName;
            detail.viceChairmanRoleIds.AddRange(jobs.viceChairmanRoleIds);
            detail.officerRoleIds.AddRange(jobs.officerRoleIds);
            detail.womanRoleIds.AddRange(jobs.womanRoleIds);
            detail.manRoleIds.AddRange(jobs.manRoleIds);
            detail.headInfo = union.Head;
            detail.limitLevelJoin = union.JoinLevel;
            detail.isAutoJoin = union.AutoJoin;
            detail.unionCreateTime = union.CreateTime;
            detail.vid = "";
            detail.dynamicInfo = new UnionDynamicInfo();
            detail.dynamicInfo.uninoNotice = union.Notice;
            detail.dynamicInfo.memberNum = union.Members.Count;
            detail.dynamicInfo.curMemberNum = union.Members.FindAll(r => r.Session != null).Count;
            detail.dynamicInfo.level = union.Level;
            detail.dynamicInfo.impeachmentName = "";
            detail.dynamicInfo.money = union.Money;
            detail.dynamicInfo.unionGold = union.WarFunds;
            detail.dynamicInfo.dayLoginRoleNum = UnionDayLogins(union);
            detail.buildInfo.AddRange(BuildInfos(union));
            var ret = new SResponseUnionInfoMsg347();
            ret.unionDetailInfo = detail;
            ret.technologyCount = role.UnionDonations;
            ret.publicityNum = union.PublicityDay == Today() ? union.Publicities : 0;
            ret.publicityTime = union.PublicityTime;
            ret.rewardBoxIds.AddRange(UnionBoxesTaken(role));
            return ret;
        }

        void OnRequestUnionList(CRequestUnionListMsg364 msg)
        {
            // The unions from startIndex on, up to endIndex.
            var ret = new SResponseUnionListMsg365();
            lock (m_server.SocialLock)
            {
                for (int i = Math.Max(msg.startIndex, 0); i < m_server.Unions.Count && i <= msg.endIndex; i++)
                {
                    ret.unionInfo.Add(UnionInfoOf(m_server.Unions[i], Role));
                }
            }
            Send(365, ret);
        }

        void OnSearchUnion(CSearchUnionMsg363 msg)
        {
            // The unions whose name holds the key (368); a name no union has gives none.
            var ret = new SSearchUnionMsg368();
            lock (m_server.SocialLock)
            {
                foreach (UnionState union in m_server.Unions.FindAll(u => !string.IsNullOrEmpty(msg.unionKey) && u.Name.Contains(msg.unionKey)))
                {
                    ret.unionInfo.Add(UnionInfoOf(union, Role));
                }
            }
            Send(368, ret);
        }

        void OnCreateUnion(CCreateUnionMsg346 msg)
        {
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(msg.uninoName) || m_server.Unions.Exists(u => u.Name == msg.uninoName))
                {
                    var alert = new SAlertMsg41();
                    alert.txtData = new TxtDataMsg();
                    alert.txtData.txtId = NameTakenTxt;
                    Send(41, alert);
                    return;
                }
                // The creation's price (unionconfig's createunion_gold "item:count", the item a coin of itembase's subtype).
                string[] price = Tables.Row("unionconfig", UnionConfigId)["createunion_gold"].Split(':');
                int coinType = Tables.Int(Tables.Row("itembase", int.Parse(price[0])), "subtype");
                int cost = int.Parse(price[1]);
                if (Role.Coin(coinType) < cost)
                {
                    return;
                }
                AddCoin(coinType, -cost);
                var union = new UnionState();
                union.Id = m_server.NextUnionId++;
                union.Name = msg.uninoName;
                union.Notice = msg.note;
                union.Head = NewUnionHead(msg.uninoName);
                union.CreateTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                union.RedPacketBox.Add(FoundingRedPacket(union));
                union.Members.Add(Role);
                m_server.Unions.Add(union);
                Role.Union = union;
                foreach (UnionState other in m_server.Unions)
                {
                    other.Applies.Remove(Role);
                }
            }
            Send(347, UnionDetailOf(Role));
            SendUnionState(this);
            Send(434, new SCreateUnionSuccessMsg434());
        }

        void OnRequestUnionDynamicInfo(CRequestUnionDynamicInfoMsg348 msg)
        {
            if (Role.Union != null)
            {
                var ret = new SResponseUnionDynamicInfoMsg349();
                ret.dynamicInfo = UnionDetailOf(Role).unionDetailInfo.dynamicInfo;
                Send(349, ret);
            }
        }

        void OnRequestUnionMembers(CRequestUnionMemberListMsg352 msg)
        {
            TeachingState();
            var ret = new SResponseUnionMemberListMsg353();
            ret.unionId = msg.unionId;
            lock (m_server.SocialLock)
            {
                UnionState union = m_server.Unions.Find(u => u.Id == msg.unionId);
                if (union != null)
                {
                    foreach (RoleState member in union.Members)
                    {
                        ret.memberInfo.Add(UnionMemberOf(member, union));
                    }
                    ret.chairmanLeavePosition = ChairmanAway(union);
                }
            }
            Send(353, ret);
        }

        static ApplyMemberInfo ApplyInfoOf(RoleState role)
        {
            var apply = new ApplyMemberInfo();
            apply.roleId = role.Info.roleId;
            apply.career = role.Info.careerId;
            apply.level = role.Info.level;
            apply.peakLevel = role.Info.peakLevel;
            apply.name = role.Info.roleName;
            apply.battlePower = role.Info.battlePower;
            apply.sex = role.Info.sex;
            apply.createTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return apply;
        }

        void OnApplyUnion(CApplyAddUnionMsg359 msg)
        {
            // A role below the union's join level is refused (the list row's text names the level); a union that takes
            // roles in at once (its audit setting) does so, else the chairman hears of the application.
            var ret = new SAddUnionResultMsg593();
            ret.unionId = msg.unionId;
            RoleState chairman = null;
            List<RoleState> members = null;
            int level = 0;
            lock (m_server.SocialLock)
            {
                UnionState union = m_server.Unions.Find(u => u.Id == msg.unionId);
                if (union != null && Role.Union == null && Role.Info.level < union.JoinLevel)
                {
                    level = union.JoinLevel;
                }
                else if (union != null && Role.Union == null && union.AutoJoin)
                {
                    members = new List<RoleState>(union.Members);
                    Join(union, Role);
                    ret.flag = true;
                }
                else if (union != null && Role.Union == null && !union.Applies.Contains(Role))
                {
                    union.Applies.Add(Role);
                    chairman = union.Members[0];
                    ret.flag = true;
                }
            }
            if (level > 0)
            {
                var alert = new SAlertMsg41();
                alert.txtData = new TxtDataMsg { txtId = JoinLevelTxt };
                alert.txtData.paraIds.Add(new TxtParaDataMsg { context = level.ToString() });
                Send(41, alert);
            }
            Send(593, ret);
            if (members != null)
            {
                Joined(Role, members);
            }
            if (chairman != null && chairman.Session != null)
            {
                var apply = new BApplyUnionMsg358();
                apply.applyInfo.Add(ApplyInfoOf(Role));
                chairman.Session.Send(358, apply);
            }
        }

        void OnRequestUnionApplies(CApplyUnionMsg870 msg)
        {
            var ret = new SApplyUnionMsg871();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    foreach (RoleState role in Role.Union.Applies)
                    {
                        ret.applyInfo.Add(ApplyInfoOf(role));
                    }
                }
            }
            Send(871, ret);
        }
    
        void OnHandleUnionApply(CHandleUnionApplyMsg360 msg)
        {
            // handleType 1 takes the role in, 2 refuses it, 3 refuses every role of ids.
            var refused = new List<int>(msg.handleType == 3 ? msg.ids : new List<int> { msg.roleId });
            RoleState joined = null;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union == null || union.Members[0] != Role)
                {
                    return;
                }
                RoleState applicant = union.Applies.Find(r => r.Info.roleId == msg.roleId);
                members = new List<RoleState>(union.Members);
                if (msg.handleType == 1 && applicant != null && applicant.Union == null)
                {
                    Join(union, applicant);
                    joined = applicant;
                    refused.Clear();
                }
                union.Applies.RemoveAll(r => refused.Contains(r.Info.roleId));
            }
            foreach (int id in refused)
            {
                var fail = new SHandleApplyFailMsg361();
                fail.failType = msg.handleType;
                fail.roleId = id;
                Send(361, fail);
            }
            if (joined != null)
            {
                Joined(joined, members);
            }
        }

        /// <summary>The role is the union's member (under SocialLock): its applications end, the union's log lists it.</summary>
        void Join(UnionState union, RoleState role)
        {
            union.Members.Add(role);
            role.Union = union;
            foreach (UnionState other in m_server.Unions)
            {
                other.Applies.Remove(role);
            }
            AddUnionLog(union, UnionLogAgree, role.Info.roleName);
        }

        /// <summary>The members before it hear of the role that joined; the role gets its union.</summary>
        static void Joined(RoleState joined, List<RoleState> members)
        {
            var added = new SAddUnionMemberMsg362();
            added.memberInfo = UnionMemberOf(joined, joined.Union);
            SendToEach(members, 362, added);
            if (joined.Session != null)
            {
                joined.Session.Send(347, UnionDetailOf(joined));
                SendUnionState(joined.Session);
                joined.Session.Send(592, new SJoinUnionMsg592());
            }
            ShowSide(joined);
        }

        void OnExitUnion(CExitUnionMsg354 msg)
        {
            // Every member hears of the leave (quitType 1), the leaver too; the union ends with its last member.
            var quit = new BQuitUnionMsg357();
            quit.quitType = 1;
            quit.roleId = Role.Info.roleId;
            quit.roleName = Role.Info.roleName;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union == null)
                {
                    return;
                }
                members = new List<RoleState>(union.Members);
                union.Members.Remove(Role);
                union.Jobs.Remove(Role);
                Role.Union = null;
                if (union.Members.Count == 0)
                {
                    m_server.Unions.Remove(union);
                }
            }
            SendToEach(members, 357, quit);
            Send(355, new SResponseExitUnionMsg355());
            ShowSide(Role);
            if (members[0] == Role && members.Count > 1)
            {
                // The chairman's job went to the next member.
                SendUnionJobChange(members.GetRange(1, members.Count - 1), members[1]);
            }
        }
    }
}
