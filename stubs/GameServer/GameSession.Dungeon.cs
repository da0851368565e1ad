// Stand-in of the game's servers: dungeons (the client's instances). The groups of worldcopygroup and their difficulties
// (worldcopy rows) are open by the role's level; entering one (CStartMatchInstanceMsg412) sends the role to the
// dungeon's world (BChangeSceneMsg93), where it finds the dungeon running (BEnterInstanceMsg421); a team's leader's entry
// asks each member to agree (SMatchInstanceResultMsg414, CAgreeOrNotEnterInstanceMsg415) and takes all in; quitting
// (CQuitInstanceMsg424) brings it back to the world's entry. A difficulty with a core_monster has it standing in its world
// (a fight, GameSession.Adventure.cs): its fall passes the difficulty (BInstanceResultMsg422). A passed difficulty's
// box_reward is taken once a day (CGetInstanceBoxRewardMsg1633 -> SInstanceBoxResultMsg1634, the box cooling until
// midnight), and its first_award is the server's first clear's: the first role that passed it takes it once
// (CFirstPassReward2465 -> SFirstPassReward2466); to the others it is shown, and before anyone passed it nothing is. The
// server's first pass of each difficulty and its fastest are its records (CRequestInstanceRecordMsg941 ->
// SResponseInstanceRecordMsg942), each with the roles that passed it (CRequestRecordDetailMsg943 -> SResponseRecordDetailMsg944).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>What the role finds in the map it appears in.</summary>
        void InMap()
        {
            ShowNpcs();
            ShowCarts();
            ShowCars();
            ShowMonsters();
            ShowFight();
            OnDemonTowerFloor();
            InUnionInstance();
            InUnionInvade();
            InInvadeBoss();
            InUnionWar();
            InDragonVeinBattle();
            InMarryCopy();
            if (Role.InstanceId != 0)
            {
                Dictionary<string, string> row = Tables.Row("worldcopy", Role.InstanceId);
                var enter = new BEnterInstanceMsg421();
                enter.instanceId = Role.InstanceId;
                // Doing (E_InstanceStateType), a dungeon of one (E_InstanceType.ESingle, the declared Instance_Normal); max_time is in seconds.
                enter.state = 1;
                enter.type = 0;
                enter.remainTime = Tables.Int(row, "max_time") * 1000;
                Send(421, enter);
            }
        }

        /// <summary>The dungeon's difficulties the role's level opens.</summary>
        List<int> OpenDifficulties(int groupId)
        {
            var open = new List<int>();
            foreach (Dictionary<string, string> row in Tables.Rows("worldcopy"))
            {
                if (Tables.Int(row, "belong_group_id") == groupId && Tables.Int(row, "level_enter_need") <= Role.Info.level)
                {
                    open.Add(Tables.Int(row, "id"));
                }
            }
            return open;
        }

        void OnOpenedInstanceGroups(CGetOpenedInstanceGroupListMsg426 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SOpenedInstanceGroupListMsg427();
            foreach (Dictionary<string, string> row in Tables.Rows("worldcopygroup"))
            {
                var group = new OpenedInstanceGroupListInstanceGroupState();
                group.instanceGroupId = Tables.Int(row, "id");
                group.isOpen = Tables.Int(row, "open_level") <= Role.Info.level;
                if (group.isOpen)
                {
                    group.canIntoInstanceId.AddRange(OpenDifficulties(group.instanceGroupId));
                }
                ret.instanceGroupStates.Add(group);
            }
            Send(427, ret);
        }

        void OnCheckInstanceGroup(CCheckInstanceGroupStateMsg681 msg)
        {
            var ret = new SInstanceCheckStateMsg682();
            ret.instanceGroupId = msg.instanceGroupId;
            ret.checkResult = Role != null && Tables.Row("worldcopygroup", msg.instanceGroupId) != null;
            if (ret.checkResult)
            {
                foreach (int id in OpenDifficulties(msg.instanceGroupId))
                {
                    ret.instanceId.Add(DungeonBox(id));
                }
            }
            Send(682, ret);
        }

        /// <summary>A difficulty the level of the role (and of each member of its team) opens is entered at once by a role
        /// alone, and asked of the members of a team; any other is refused.</summary>
        void OnStartMatchInstance(CStartMatchInstanceMsg412 msg)
        {
            var ret = new SStartMatchConditionResultMsg413();
            ret.matchType = msg.matchType;
            ret.instanceId = msg.instanceId;
            Dictionary<string, string> row = Tables.Row("worldcopy", msg.instanceId);
            TeamState team = Role == null ? null : Role.Team;
            List<RoleState> members = team == null ? new List<RoleState> { Role } : TeamMembers(team);
            ret.succ = Role != null && row != null && members.TrueForAll(m => m.InstanceId == 0 && m.Session != null && Tables.Int(row, "level_enter_need") <= m.Info.level);
            Send(413, ret);
            if (!ret.succ)
            {
                return;
            }
            if (members.Count == 1)
            {
                EnterDungeon(msg.instanceId);
                return;
            }
            // A team's entry asks every member to agree (SMatchInstanceResultMsg414, the members listed).
            var found = new SMatchInstanceResultMsg414();
            found.matchType = msg.matchType;
            found.instanceId = msg.instanceId;
            found.num = members.Count;
            foreach (RoleState member in members)
            {
                var info = new MatchResultMemberInfo();
                info.roleId = member.Info.roleId;
                info.careerId = member.Info.careerId;
                info.sex = member.Info.sex;
                info.name = member.Info.roleName;
                found.members.Add(info);
            }
            lock (m_server.SocialLock)
            {
                team.DungeonEntry = msg.instanceId;
                team.DungeonAgreed.Clear();
            }
            foreach (RoleState member in members)
            {
                member.Session.Send(414, found);
            }
        }

        List<RoleState> TeamMembers(TeamState team)
        {
            lock (m_server.SocialLock)
            {
                return new List<RoleState>(team.Members);
            }
        }

        void EnterDungeon(int instanceId)
        {
            Role.InstanceId = instanceId;
            Role.DungeonEnteredAt = System.DateTime.UtcNow;
            Role.Monsters.Remove(DungeonBossSprite);
            JoinActivities(DungeonListFunction);
            Transfer(Tables.Int(Tables.Row("worldcopy", instanceId), "world_id"));
        }

        /// <summary>A member's answer to its team's entry: each agreement is told to all (BMatchArgeeAddMsg1074), and once
        /// all agreed the team enters (BAllMatcherAgreeMsg432); a refusal cancels it for all (BCancelMatchMsg417).</summary>
        void OnAgreeOrNotEnterInstance(CAgreeOrNotEnterInstanceMsg415 msg)
        {
            TeamState team = Role == null ? null : Role.Team;
            if (team == null)
            {
                return;
            }
            int instanceId;
            int agreed;
            List<RoleState> members = TeamMembers(team);
            lock (m_server.SocialLock)
            {
                instanceId = team.DungeonEntry;
                if (msg.result)
                {
                    team.DungeonAgreed.Add(Role);
                }
                agreed = team.DungeonAgreed.Count;
                if (!msg.result || agreed == members.Count)
                {
                    team.DungeonEntry = 0;
                }
            }
            if (instanceId == 0)
            {
                return;
            }
            foreach (RoleState member in members)
            {
                if (member.Session == null)
                {
                    continue;
                }
                if (!msg.result)
                {
                    member.Session.Send(417, new BCancelMatchMsg417());
                    continue;
                }
                member.Session.Send(1074, new BMatchArgeeAddMsg1074 { agreeRoleId = Role.Info.roleId, argeeNum = agreed });
                if (agreed == members.Count)
                {
                    member.Session.Send(432, new BAllMatcherAgreeMsg432());
                    member.Session.EnterDungeon(instanceId);
                }
            }
        }

        void OnQuitInstance(CQuitInstanceMsg424 msg)
        {
            if (QuitFight())
            {
                return;
            }
            var ret = new SQuitInstanceResultMsg425();
            if (QuitArena() || QuitCrossBattle() || QuitUnionInstance() || QuitUnionWar() || QuitInvadeBoss() || QuitMarryCopy())
            {
                ret.result = true;
                Send(425, ret);
                return;
            }
            ret.result = Role != null && Role.InstanceId != 0;
            Send(425, ret);
            if (ret.result)
            {
                Role.InstanceId = 0;
                Transfer(m_server.FirstMapId);
            }
        }

        /// <summary>The sprite id of a dungeon's core monster.</summary>
        public const int DungeonBossSprite = 720001;

        /// <summary>The core monster of the dungeon the role is in, in the dungeon's world; its fall passes the dungeon.</summary>
        void AddDungeonFight(List<AdventureFight> fights)
        {
            Dictionary<string, string> row = Role.InstanceId == 0 ? null : Tables.Row("worldcopy", Role.InstanceId);
            if (row == null || Tables.Int(row, "core_monster") == 0 || Tables.Int(row, "world_id") != Role.MapId)
            {
                return;
            }
            int id = Role.InstanceId;
            var fight = new AdventureFight();
            fight.MapId = Role.MapId;
            fight.BossSprite = DungeonBossSprite;
            fight.BossMonster = Tables.Int(row, "core_monster");
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Won = session =>
            {
                session.Role.DungeonsPassed.Add(id);
                lock (m_server.SocialLock)
                {
                    if (!m_server.DungeonFirstClears.ContainsKey(id))
                    {
                        m_server.DungeonFirstClears[id] = session.Role.Info.roleId;
                    }
                }
                session.RecordPass(id);
                // E_InstanceType.ESingle (Instance_Normal), won.
                session.Send(422, new BInstanceResultMsg422 { instanceType = 0, result = true });
            };
            fights.Add(fight);
        }

        /// <summary>
        /// A difficulty's box (E_InstanceRewardState: none before it is passed, then CanGet, or GotCd until surplusTime) and
        /// its first clear reward (E_InstanceFirstRewardState: NoPass while no role passed it, CanGet and HadGet for the
        /// role that passed it first, CanNotGet for the others).
        /// </summary>
        InstanceBoxData DungeonBox(int id)
        {
            Dictionary<string, string> row = Tables.Row("worldcopy", id);
            var box = new InstanceBoxData();
            box.instanceId = id;
            long cool;
            Role.DungeonBoxes.TryGetValue(id, out cool);
            if (Role.DungeonsPassed.Contains(id) && row["box_reward"] != "")
            {
                box.state = cool > System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() ? 3 : 2;
                box.surplusTime = cool;
            }
            if (row["first_award"] != "")
            {
                int first;
                bool passed;
                lock (m_server.SocialLock)
                {
                    passed = m_server.DungeonFirstClears.TryGetValue(id, out first);
                }
                box.rewardStatus = !passed ? 4 : first != Role.Info.roleId ? 3 : Role.DungeonFirstTaken.Contains(id) ? 2 : 1;
            }
            return box;
        }

        void OnGetInstanceBoxReward(CGetInstanceBoxRewardMsg1633 msg)
        {
            if (Role == null || Tables.Row("worldcopy", msg.instanceId) == null)
            {
                return;
            }
            if (DungeonBox(msg.instanceId).state == 2)
            {
                GiveItems(Tables.Row("worldcopy", msg.instanceId)["box_reward"]);
                Role.DungeonBoxes[msg.instanceId] = new System.DateTimeOffset(System.DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
            }
            Send(1634, new SInstanceBoxResultMsg1634 { data = DungeonBox(msg.instanceId) });
        }

        /// <summary>The first clear reward of a dungeon's difficulty, for the role that passed it first, once.</summary>
        void TakeDungeonFirstReward(CFirstPassReward2465 msg)
        {
            if (DungeonBox(msg.instacneId).rewardStatus != 1)
            {
                return;
            }
            Role.DungeonFirstTaken.Add(msg.instacneId);
            GiveItems(Tables.Row("worldcopy", msg.instacneId)["first_award"]);
            // E_InstanceType.Instance: the dungeon's, as its claim asks (passType 0); the trials' with such rewards are 1-3.
            Send(2466, new SFirstPassReward2466 { instanceType = 0, instacneId = msg.instacneId });
        }

        /// <summary>A dungeon's record (the record window's row) and the roles that passed it then.</summary>
        public class DungeonRecord
        {
            public InstanceRecordInfo Info;
            public List<RoleState> Members;
        }

        /// <summary>ERecordType's FirstSuc and NewRecord (the record window's eFirst and eSpeedTime), its badges of the first pass and
        /// the fastest.</summary>
        const int FirstPassRecord = 1;
        const int FastestPassRecord = 3;

        /// <summary>The role's pass of the difficulty, with its team's members in it: the server's first pass of it and its
        /// fastest are its records.</summary>
        void RecordPass(int id)
        {
            List<RoleState> members = Role.Team == null ? new List<RoleState> { Role } : TeamMembers(Role.Team).FindAll(m => m.InstanceId == id);
            var info = new InstanceRecordInfo();
            info.recordId = System.Guid.NewGuid().ToString("N");
            info.instanceId = id;
            info.instanceGroupId = Tables.Int(Tables.Row("worldcopy", id), "belong_group_id");
            info.leaderName = members[0].Info.roleName;
            info.leaderSex = members[0].Info.sex;
            info.leaderUnionName = "";
            info.recordTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            info.useTime = (int)(System.DateTime.UtcNow - Role.DungeonEnteredAt).TotalSeconds;
            info.bossName = "";
            foreach (RoleState member in members)
            {
                info.memberName.Add(member.Info.roleName);
            }
            lock (m_server.SocialLock)
            {
                List<DungeonRecord> records = m_server.DungeonRecords;
                if (!records.Exists(r => r.Info.instanceId == id && r.Info.recordType == FirstPassRecord))
                {
                    records.Add(new DungeonRecord { Info = Copy(info, FirstPassRecord), Members = members });
                }
                DungeonRecord fastest = records.Find(r => r.Info.instanceId == id && r.Info.recordType == FastestPassRecord);
                if (fastest == null || info.useTime < fastest.Info.useTime)
                {
                    records.Remove(fastest);
                    records.Add(new DungeonRecord { Info = Copy(info, FastestPassRecord), Members = members });
                }
            }
        }

        static InstanceRecordInfo Copy(InstanceRecordInfo info, int type)
        {
            var copy = ProtoBuf.Serializer.DeepClone(info);
            copy.recordType = type;
            copy.recordId = type + info.recordId;
            return copy;
        }

        void OnInstanceRecords(CRequestInstanceRecordMsg941 msg)
        {
            var ret = new SResponseInstanceRecordMsg942();
            lock (m_server.SocialLock)
            {
                foreach (DungeonRecord record in m_server.DungeonRecords)
                {
                    ret.recordInfo.Add(record.Info);
                }
            }
            Send(942, ret);
        }

        void OnRecordDetail(CRequestRecordDetailMsg943 msg)
        {
            DungeonRecord record;
            lock (m_server.SocialLock)
            {
                record = m_server.DungeonRecords.Find(r => r.Info.recordId == msg.recordId);
            }
            if (record == null)
            {
                return;
            }
            var ret = new SResponseRecordDetailMsg944();
            ret.recordId = record.Info.recordId;
            foreach (RoleState member in record.Members)
            {
                var detail = new RecordMemberDetInfo();
                detail.isLeader = member == record.Members[0];
                detail.name = member.Info.roleName;
                detail.unionName = "";
                detail.careerId = member.Info.careerId;
                detail.level = member.Info.level;
                detail.peakLevel = member.Info.peakLevel;
                detail.sex = member.Info.sex;
                detail.gsValue = member.Info.battlePower;
                detail.roleId = member.Info.roleId;
                detail.isOnline = member.Session != null;
                ret.memberInfo.Add(detail);
            }
            Send(944, ret);
        }
    }
}
