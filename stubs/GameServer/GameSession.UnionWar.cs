// Stand-in of the game's servers: the union war's display and its rounds (UnionWar.cs): the season of unionwarseason that
// today falls in; a union paired in the round open now waits for its members to enter (its opponent in the display), and
// its members in the world are called to it (1355). A member enters (1358) the war's world (world's row of type 12), where
// it finds its battle (1312, 1311, its unions' members in it 1359); it asks for the battle's ranks (1309), sets its
// union's marks on the map (1352) and its chairman uses the leader's skills (1314, each cooling down). A cast there fells
// roles of the other union (HitUnionRival): each fall is a kill of the caster's and points of its union's (1308 to the
// battle's roles; the ranks count them), and the union of more points wins the battle (a draw at equal points), kept in
// both unions' records (1364) and by the members that entered it, whose joins take the join rewards of unionwarconfig's
// continuity_reward (2422). The unions' ranks list the
// server's unions with their battles' points (the rank window's best hundred too); another union's info (1366) lists its
// members. A member of a union whose battle settled in the season's week takes the week reward (unionwarseason's
// week_reward) of its union's place in those ranks, once a week (1383, 1381, 1380).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The union war's display state of a union in no round (E_UnionWarDisplayState.NoMatching).</summary>
        const int NoWarRound = 7;

        void OnUnionWarInfo(CRequestUnionBattleInfoMsg1375 msg)
        {
            var ret = new SResponseUnionBattleInfoResultMsg1376();
            ret.battleUnionName = "";
            ret.currState = NoWarRound;
            ret.battleType = NormalBattle;
            Dictionary<string, string> season = WarSeason();
            if (season != null)
            {
                ret.seasonId = Tables.Int(season, "id");
                ret.seasonState = 1;
            }
            lock (m_server.SocialLock)
            {
                if (Role.Union == null)
                {
                    return;
                }
                ret.unionLevel = UnionLevel;
                ret.rankInfo.AddRange(UnionWarRanks());
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                UnionBattleCreateInfo last = Role.Union.WarRecords.Count > 0 ? Role.Union.WarRecords[Role.Union.WarRecords.Count - 1] : null;
                if (battle != null)
                {
                    UnionState enemy = battle.Sides[1 - battle.SideOf(Role.Union)];
                    ret.currState = WaitEnter;
                    ret.battleUnionId = enemy.Id;
                    ret.battleUnionName = enemy.Name;
                }
                else if (last != null && !m_server.UnionWar.Opened && last.battleTime >= (int)new DateTimeOffset(m_server.UnionWar.Begin).ToUnixTimeSeconds())
                {
                    // The round settled: its result until the next round opens.
                    ret.currState = last.battleResult == -1 ? DrawFinish : Finish;
                    ret.battleResult = last.battleResult == 1 ? 1 : last.battleResult == 0 ? 2 : 0;
                    ret.battleUnionId = last.rightUnionId;
                    ret.battleUnionName = last.rightUnionName;
                }
                ret.battleCount = Role.Union.WarRecords.Count;
                ret.battlePoint = Role.Union.WarPoints;
                ret.winning = Role.UnionWarJoins;
                ret.getRoleContinuationBattleRewards.AddRange(Role.UnionWarJoinRewards);
            }
            Send(1376, ret);
        }

        /// <summary>The season of unionwarseason that today falls in; null for none.</summary>
        static Dictionary<string, string> WarSeason()
        {
            return Tables.Rows("unionwarseason").Find(row =>
                DateTime.Parse(row["season_begin"]) <= DateTime.Today && DateTime.Today < DateTime.Parse(row["season_end"]));
        }

        /// <summary>
        /// The role's week reward (the reward's type 1, E_UnionWarRewardType.WeekReward): the week_reward row ("first,last
        /// place,items") of its union's place in the ranks; it can take it (1) where a battle of its union settled in this week
        /// of the season (7 days from its season_begin), has taken it (2) where it took this week's, else not (0). Under
        /// SocialLock.
        /// </summary>
        UnionSeasonRewardInfo WeekReward(out int week, out string[] row)
        {
            var info = new UnionSeasonRewardInfo { rewardType = 1 };
            Dictionary<string, string> season = WarSeason();
            week = season != null ? (DateTime.Today - DateTime.Parse(season["season_begin"])).Days / 7 : -1;
            row = null;
            if (season == null || Role.UnionWarWeekReward == week)
            {
                info.rewardIndex = Role.UnionWarWeekRow;
                info.rewardState = season != null ? 2 : 0;
                return info;
            }
            UnionBattlePointRank place = Role.Union != null ? UnionWarRanks().Find(rank => rank.unionId == Role.Union.Id) : null;
            string[] rows = season["week_reward"].Split(';');
            info.rewardIndex = place != null ? Array.FindIndex(rows, r => int.Parse(r.Split(',')[0]) <= place.rank && place.rank <= int.Parse(r.Split(',')[1])) : -1;
            long begin = new DateTimeOffset(DateTime.Parse(season["season_begin"]).AddDays(week * 7)).ToUnixTimeSeconds();
            if (info.rewardIndex >= 0 && Role.Union.WarRecords.Exists(record => record.battleTime >= begin))
            {
                info.rewardState = 1;
                row = rows[info.rewardIndex].Split(',');
            }
            info.rewardIndex = Math.Max(info.rewardIndex, 0);
            return info;
        }

        /// <summary>A role entering the world gets the season and its week reward (1383).</summary>
        void EnteredUnionWarSeason()
        {
            var ret = new SSendUnionWarSeasonInfoMsg1383();
            Dictionary<string, string> season = WarSeason();
            ret.seasonId = season != null ? Tables.Int(season, "id") : 0;
            lock (m_server.SocialLock)
            {
                ret.rwardInfo.Add(WeekReward(out _, out _));
            }
            Send(1383, ret);
        }

        /// <summary>The role's week reward as it stands now (1381: at a round's end).</summary>
        public void SendWeekReward()
        {
            var ret = new SUpdateUnionWarSeasonRewardMsg1381();
            lock (m_server.SocialLock)
            {
                ret.rwardInfo = WeekReward(out _, out _);
            }
            Send(1381, ret);
        }

        /// <summary>The week reward's take (1380: its type and row): the row that the role can take, once a week; its items go to
        /// the bag. The reward's state as it then stands comes back (1381; unchanged for a row not reached or taken).</summary>
        void OnUnionWarSeasonReward(CUnionWarSeasonRewardMsg1380 msg)
        {
            var ret = new SUpdateUnionWarSeasonRewardMsg1381();
            string[] row;
            lock (m_server.SocialLock)
            {
                int week;
                ret.rwardInfo = WeekReward(out week, out row);
                if (row == null || msg.rewardType != ret.rwardInfo.rewardType || msg.rewardIndex != ret.rwardInfo.rewardIndex)
                {
                    row = null;
                }
                else
                {
                    Role.UnionWarWeekReward = week;
                    Role.UnionWarWeekRow = msg.rewardIndex;
                    ret.rwardInfo.rewardState = 2;
                }
            }
            if (row != null)
            {
                foreach (string item in row[2].Split('|'))
                {
                    string[] parts = item.Split(':');
                    Give(int.Parse(parts[0]), int.Parse(parts[1]));
                }
            }
            Send(1381, ret);
        }

        /// <summary>The unions by their war points (their battles' points): the server's unions (under SocialLock).</summary>
        List<UnionBattlePointRank> UnionWarRanks()
        {
            List<UnionState> unions = m_server.Unions.OrderByDescending(union => union.WarPoints).ToList();
            return unions.ConvertAll(union => new UnionBattlePointRank
            {
                unionId = union.Id, unionName = union.Name, unionLevel = UnionLevel, battlePoint = union.WarPoints, rank = unions.IndexOf(union) + 1,
                winNum = union.WarRecords.FindAll(r => r.battleResult == 1).Count, flatNum = union.WarRecords.FindAll(r => r.battleResult == -1).Count,
                failNum = union.WarRecords.FindAll(r => r.battleResult == 0).Count
            });
        }

        /// <summary>The rank window's best hundred: the same ranks.</summary>
        void OnUnionWarBestRanks(CRequestUnionBattlePointRankMsg1360 msg)
        {
            var ret = new SReponseUnionBattlePointRankResultMsg1361();
            lock (m_server.SocialLock)
            {
                ret.rankInfo.AddRange(UnionWarRanks());
            }
            Send(1361, ret);
        }

        /// <summary>The union's battles of this round (the record's type 1, the last settled round's) or before (2, all), the oldest first.</summary>
        void OnUnionWarRecords(CRequestUnionBattleCreateMsg1364 msg)
        {
            var ret = new SReponseUnionBattleCreateResultMsg1365 { type = msg.type };
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    int begin = (int)new DateTimeOffset(m_server.UnionWar.Begin).ToUnixTimeSeconds();
                    ret.unionBattleList.AddRange(Role.Union.WarRecords.FindAll(record => msg.type != 1 || record.battleTime >= begin));
                }
            }
            Send(1365, ret);
        }

        /// <summary>
        /// The cross-server union war (its towers), of the season week of moba_dragonwar's first row: the union fights the open
        /// round's battle there (GameSession.TowerWarFight.cs); the window shows the chairman's call to arms, which the chairman
        /// changes.
        /// </summary>
        void OnUnionWarTowers(CRequestUnionBattleTowerInfoMsg2248 msg)
        {
            if (Role.Union == null)
            {
                return;
            }
            var ret = new SResponseUnionBattleTowerInfoResultMsg2249();
            ret.id = Tables.Int(Tables.Rows("moba_dragonwar")[0], "id");
            ret.battleUnionName = "";
            ret.content = Role.Union.CallToArms;
            ret.leaderUnionName = "";
            lock (m_server.SocialLock)
            {
                // A union paired in the open round fights it in the cross-server war's world too (Fighting).
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                if (battle != null)
                {
                    UnionState enemy = battle.Sides[1 - battle.SideOf(Role.Union)];
                    ret.currState = TowerFighting;
                    ret.battleUnionId = enemy.Id;
                    ret.battleUnionName = enemy.Name;
                    ret.leaderUnionName = enemy.Members[0].Info.roleName;
                }
            }
            Send(2249, ret);
        }

        /// <summary>
        /// The cross-server war's schedule: its round robin (type 1) is the union's battles of the rounds (UnionWar.cs), those
        /// settled (its records, itself on the left) and the open round's, not yet fought (its begin, no result); its
        /// knockout (2) holds none, as the rounds pair every union; its record's ranks (3) are the unions' war points.
        /// </summary>
        void OnUnionWarTowerBattles(CRequestUnionBattleTowerCreateMsg2251 msg)
        {
            var ret = new SReponseUnionBattleTowerCreateResultMsg2252 { type = msg.type };
            lock (m_server.SocialLock)
            {
                if (msg.type == 3)
                {
                    ret.rankInfo.AddRange(UnionWarRanks());
                }
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                if (msg.type == 1 && Role.Union != null)
                {
                    ret.type1List.AddRange(Role.Union.WarRecords);
                }
                if (msg.type == 1 && battle != null)
                {
                    UnionBattleCreateInfo open = UnionWar.Record(battle, battle.SideOf(Role.Union), (int)new DateTimeOffset(m_server.UnionWar.Begin).ToUnixTimeSeconds());
                    open.battleResult = -1;
                    ret.type1List.Add(open);
                }
            }
            Send(2252, ret);
        }

        void OnChangeCallToArms(CReqChangeUnionBattleTowerContentMsg2255 msg)
        {
            var ret = new SReqChangeUnionBattleTowerContentResultMsg2256();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null && Role.Union.Members[0] == Role
                    && msg.content.Length <= Tables.Int(Tables.Row("moba_config", 75001000), "space_constraints"))
                {
                    Role.Union.CallToArms = msg.content;
                    ret.result = 1;
                }
                ret.content = Role.Union != null ? Role.Union.CallToArms : "";
            }
            Send(2256, ret);
        }
        /// <summary>The display's states of a union in the round (E_UnionWarDisplayState): its battle fought (Fight), its battle
        /// settled, won or lost (End), or a draw (DrawFinish); a normal battle (UnionBattleType).</summary>
        const int WaitEnter = 3;
        const int Finish = 4;
        const int DrawFinish = 12;
        const int NormalBattle = 1;
        /// <summary>A union's level: unionlevel's first, the one level the stand-in's unions have.</summary>
        const int UnionLevel = 1;
        /// <summary>The war's world (world's row of type 12, E_World_UnionWar).</summary>
        public const int UnionWarMap = 3012;
        /// <summary>The battle's stage while it is fought (E_UnionWarBattleStage.Battle).</summary>
        const int WarBattleStage = 3;
        /// <summary>The cross-server war's world (world's row of type 22, E_World_NewUnionWar), where the monsters of combat stand
        /// too; the cross-server window's state of a union fighting (E_NewUnionWarDisplayState.Fight).</summary>
        public const int TowerWarMap = 3022;
        const int TowerFighting = 3;
        /// <summary>How long a leader's skill cools down (s).</summary>
        const int LeaderSkillCd = 60;
        /// <summary>The leader's skills (E_UnionWarLeaderSkillType LeaderSkillCallGather, LeaderSkillAddAttack, LeaderSkillAddBlood:
        /// the buttons' kinds, and the skills' indexes that the battle lists).</summary>
        static readonly List<int> s_leaderSkills = new List<int> { 1, 2, 3 };

        /// <summary>The round opens until its end: the unions of the level it takes are paired two by two, and their members in
        /// the world are called to it (1355, open now).</summary>
        public static void OpenUnionWar(StandInServer server, DateTime end)
        {
            UnionWar war = server.UnionWar;
            int level = Tables.Int(Tables.Row("unionwarconfig", 75000123), "condition1");
            var called = new List<RoleState>();
            lock (server.SocialLock)
            {
                war.Opened = true;
                war.Begin = DateTime.Now;
                war.End = end;
                war.Battles.Clear();
                List<UnionState> unions = UnionLevel >= level ? server.Unions : new List<UnionState>();
                for (int i = 0; i + 1 < unions.Count; i += 2)
                {
                    var battle = new UnionWar.Battle();
                    battle.Sides[0] = unions[i];
                    battle.Sides[1] = unions[i + 1];
                    battle.Tower = new UnionWar.Battle();
                    Array.Copy(battle.Sides, battle.Tower.Sides, 2);
                    war.Battles.Add(battle);
                }
                called = server.Online().FindAll(role => war.BattleOf(role.Union) != null);
            }
            called.ForEach(role => role.Session.Send(1355, new SUnionWarUpdateSignMsg1355()));
        }

        /// <summary>The round ends: each battle is settled by its points, both unions keep it, and its roles in the war's world
        /// get the result (1313: the winner, -1 for a draw; each side's roles that entered); its battle in the cross-server war's
        /// world is settled by its own points (2245).</summary>
        public static void SettleUnionWar(StandInServer server)
        {
            UnionWar war = server.UnionWar;
            var results = new List<KeyValuePair<RoleState, SEndUnionBattleRewardMsg1313>>();
            var towerResults = new List<KeyValuePair<RoleState, SEndUnionBattleTowerRewardMsg2245>>();
            List<RoleState> settled;
            lock (server.SocialLock)
            {
                int time = (int)DateTimeOffset.Now.ToUnixTimeSeconds();
                foreach (UnionWar.Battle battle in war.Battles)
                {
                    towerResults.AddRange(TowerWarResults(battle.Tower, war.Begin));
                    int winner = battle.Winner();
                    for (int side = 0; side < 2; side++)
                    {
                        battle.Sides[side].WarRecords.Add(UnionWar.Record(battle, side, time));
                        battle.Sides[side].WarPoints += battle.Points[side];
                    }
                    foreach (RoleState role in battle.Entered)
                    {
                        if (role.MapId == UnionWarMap && role.Session != null)
                        {
                            var result = new SEndUnionBattleRewardMsg1313 { winUnionId = winner };
                            int side = battle.SideOf(role.Union);
                            // The client's settlement takes this list as the whole battle's ranks and picks its union's out of
                            // it (UnionBattleEndInfo.cs:30-42).
                            result.ownerRankList.AddRange(WarRanks(battle, null));
                            result.enemyRankList.AddRange(WarRanks(battle, battle.Sides[1 - side]));
                            // The most kills and points (a fall gives each the same points): the ranks' first, where it felled any.
                            UnionBattleRankInfo best = result.ownerRankList.Find(rank => rank.killNum > 0);
                            result.killMostId = result.pointMostId = best != null ? best.roleId : 0;
                            results.Add(new KeyValuePair<RoleState, SEndUnionBattleRewardMsg1313>(role, result));
                        }
                    }
                }
                settled = server.Online().FindAll(role => war.BattleOf(role.Union) != null);
                war.Battles.Clear();
                war.Opened = false;
            }
            results.ForEach(result => result.Key.Session.Send(1313, result.Value));
            towerResults.ForEach(result => result.Key.Session.Send(2245, result.Value));
            // The settled unions' members in the world: their week reward (1381).
            settled.ForEach(role => role.Session.SendWeekReward());
        }

        /// <summary>The roles of a union (of both for null) that entered the battle, as its ranks list them (under SocialLock): most
        /// kills first, each with its kills (killNum; the cross-server war's settlement reads killRoleNum) and points (the left
        /// list's points are battlePoint, the others' point).</summary>
        static List<UnionBattleRankInfo> WarRanks(UnionWar.Battle battle, UnionState union)
        {
            List<RoleState> roles = battle.Entered.FindAll(role => union == null || role.Union == union).OrderByDescending(battle.KillsOf).ToList();
            return roles.ConvertAll(role => new UnionBattleRankInfo
            {
                roleId = role.Info.roleId, name = role.Info.roleName, level = role.Info.level, sex = role.Info.sex, career = role.Info.careerId,
                killNum = battle.KillsOf(role), killRoleNum = battle.KillsOf(role), point = battle.KillsOf(role) * WarKillPoints,
                battlePoint = battle.KillsOf(role) * WarKillPoints,
                unionId = role.Union.Id, unionName = role.Union.Name, rank = roles.IndexOf(role) + 1, avatar = role.Info.avatar ?? new Avatar(),
                isOnline = role.Session != null
            });
        }

        /// <summary>A member of a union in the open round enters its battle: it goes to the war's world.</summary>
        void OnEnterUnionWar(CPlayerEnterUnionBattleMsg1358 msg)
        {
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role != null ? m_server.UnionWar.BattleOf(Role.Union) : null;
                if (battle == null)
                {
                    return;
                }
                if (!battle.Entered.Contains(Role))
                {
                    battle.Entered.Add(Role);
                    Role.UnionWarJoins++;
                }
            }
            Transfer(UnionWarMap);
        }

        /// <summary>A member of a union in the open round enters the cross-server war's world from that window (2250), and its
        /// battle there.</summary>
        void OnEnterTowerWar(CPlayerEnterUnionBattleTowerMsg2250 msg)
        {
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role != null ? m_server.UnionWar.BattleOf(Role.Union) : null;
                if (battle == null)
                {
                    return;
                }
                if (!battle.Tower.Entered.Contains(Role))
                {
                    battle.Tower.Entered.Add(Role);
                }
            }
            Transfer(TowerWarMap);
        }

        /// <summary>The war's exit (as an instance is quit): from either war's world back to the world's entry.</summary>
        bool QuitUnionWar()
        {
            if (Role == null || Role.MapId != UnionWarMap && Role.MapId != TowerWarMap)
            {
                return false;
            }
            Transfer(m_server.FirstMapId);
            return true;
        }

        /// <summary>In the cross-server war's world, a member of a union in the open round finds its battle (2244): the two unions
        /// (the first paired on the left), their points so far and its own row, no towers taken, each at moba_team_level's first
        /// level.</summary>
        void InTowerWar()
        {
            var enter = new SEnterUnionBattleTowerMsg2244();
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                if (Role.MapId != TowerWarMap || battle == null)
                {
                    return;
                }
                int side = battle.Tower.SideOf(Role.Union);
                enter.ownerUnionId = Role.Union.Id;
                enter.ownerPoint = battle.Tower.Points[side];
                enter.enemyPoint = battle.Tower.Points[1 - side];
                enter.rankInfo = TowerRankOf(battle.Tower, Role, 0);
                enter.leftUnionId = battle.Sides[0].Id;
                enter.leftUnionName = battle.Sides[0].Name;
                enter.rightUnionName = battle.Sides[1].Name;
                enter.ownerUnionLevel = enter.enemyUnionLevel = Tables.Int(Tables.Rows("moba_team_level")[0], "id");
                enter.battleBeginTime = new DateTimeOffset(m_server.UnionWar.Begin).ToUnixTimeMilliseconds();
                enter.battleEndTime = new DateTimeOffset(m_server.UnionWar.End).ToUnixTimeMilliseconds();
            }
            Send(2244, enter);
        }

        /// <summary>E_REQUESTLIST_TYPE's E_SelfUnion: the ranks of the member's union alone (else E_All, both unions').</summary>
        const int TowerWarOwnRanks = 1;

        /// <summary>The cross-server battle's ranks (2240 -> 2241; the left list's, every second and a half): the members of its
        /// unions in the war's world (the member's union's alone where it asks so), most kills first, and the member's own; the
        /// detailed ranks (isAll) list each union's members that entered the battle with their kills (ownerRankInfo the member's
        /// union's, otherRankInfo the other's).</summary>
        void OnTowerWarRanks(CRequestUnionBattleTowerPointList2240 msg)
        {
            var ret = new SSendUnionBattleTowerRankMsg2241 { listType = msg.listType, isAll = msg.isAll };
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role.Union == null ? null : m_server.UnionWar.BattleOf(Role.Union);
                if (Role.MapId != TowerWarMap || battle == null)
                {
                    return;
                }
                IEnumerable<UnionState> unions = msg.listType == TowerWarOwnRanks ? new[] { Role.Union } : battle.Sides;
                List<RoleState> members = unions.SelectMany(union => union.Members.FindAll(m => m.Session != null && m.MapId == TowerWarMap)).ToList();
                foreach (RoleState member in members.OrderByDescending(battle.Tower.KillsOf))
                {
                    ret.rankInfo.Add(TowerRankOf(battle.Tower, member, ret.rankInfo.Count + 1));
                }
                ret.ownerInfo = ret.rankInfo.Find(info => info.roleId == Role.Info.roleId);
                if (msg.isAll == 1)
                {
                    ret.ownerRankInfo.AddRange(WarRanks(battle.Tower, Role.Union));
                    ret.otherRankInfo.AddRange(WarRanks(battle.Tower, battle.Sides[1 - battle.SideOf(Role.Union)]));
                }
            }
            Send(2241, ret);
        }

        /// <summary>In the war's world, a member that entered its union's battle finds it (1312, 1311), and all in it see how many
        /// of each union are there (1359).</summary>
        void InUnionWar()
        {
            InTowerWar();
            UnionWar.Battle battle;
            var enter = new SEnterUnionBattleMsg1312();
            var count = new SUpdateUnionBattleEnterNumMsg1359();
            List<RoleState> inWar;
            lock (m_server.SocialLock)
            {
                battle = m_server.UnionWar.BattleOf(Role.Union);
                if (Role.MapId != UnionWarMap || battle == null || !battle.Entered.Contains(Role))
                {
                    return;
                }
                int side = battle.SideOf(Role.Union);
                enter.ownerUnionId = Role.Union.Id;
                enter.ownerUnionName = Role.Union.Name;
                enter.ownerPoint = battle.Points[side];
                enter.enemyUnionName = battle.Sides[1 - side].Name;
                enter.enemyPoint = battle.Points[1 - side];
                enter.battleBeginTime = new DateTimeOffset(m_server.UnionWar.Begin).ToUnixTimeMilliseconds();
                enter.battleEndTime = new DateTimeOffset(m_server.UnionWar.End).ToUnixTimeMilliseconds();
                if (Role.Union.Members[0] == Role)
                {
                    foreach (int index in s_leaderSkills)
                    {
                        int cd;
                        battle.SkillCds[side].TryGetValue(index, out cd);
                        enter.leaderSkill.Add(new UnionBattleLeaderSkill { skillIndex = index, useCd = cd });
                    }
                }
                inWar = battle.Entered.FindAll(role => role.MapId == UnionWarMap && role.Session != null);
                for (int i = 0; i < 2; i++)
                {
                    UnionState union = battle.Sides[i];
                    count.enterNum.Add(new UnionBattleEnterNumInfo { unionId = union.Id, unionEnterNum = inWar.FindAll(role => role.Union == union).Count });
                }
            }
            Send(1312, enter);
            Send(1311, new SUpdateUnionBattleStateMsg1311 { battleState = WarBattleStage, stateEndTime = enter.battleEndTime });
            inWar.ForEach(role => role.Session.Send(1359, count));
        }

        /// <summary>A fall's points: no column of unionwarconfig gives them (its unionvictorynum only sizes the fight window's score
        /// steps).</summary>
        const int WarKillPoints = 10;

        /// <summary>The role felled a role of the other union in the war's world: a kill of its own in its battle and points of its
        /// union's; the battle's roles there get the unions' points as each sees them (1308: its own, the other's).</summary>
        void CountWarFall()
        {
            var sent = new List<KeyValuePair<RoleState, SUpdateUnionBattlePointMsg1308>>();
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                if (Role.MapId != UnionWarMap || battle == null)
                {
                    return;
                }
                battle.Kills[Role] = battle.KillsOf(Role) + 1;
                battle.Points[battle.SideOf(Role.Union)] += WarKillPoints;
                foreach (RoleState role in battle.Entered.FindAll(role => role.MapId == UnionWarMap && role.Session != null))
                {
                    int side = battle.SideOf(role.Union);
                    sent.Add(new KeyValuePair<RoleState, SUpdateUnionBattlePointMsg1308>(role,
                        new SUpdateUnionBattlePointMsg1308 { ownerPoint = battle.Points[side], enemyPoint = battle.Points[1 - side] }));
                }
            }
            sent.ForEach(points => points.Key.Session.Send(1308, points.Value));
        }

        /// <summary>The battle's ranks (1309: the list's type and whether all of it), of both unions' roles that entered.</summary>
        void OnUnionWarBattleRanks(CRequestUnionBattlePointList1309 msg)
        {
            var ret = new SDemonTowerKillList1310 { listType = msg.listType, isAll = msg.isAll };
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role != null ? m_server.UnionWar.BattleOf(Role.Union) : null;
                if (battle == null)
                {
                    return;
                }
                ret.killInfos.AddRange(WarRanks(battle, null));
                ret.myself = ret.killInfos.Find(info => info.roleId == Role.Info.roleId);
            }
            Send(1310, ret);
        }

        /// <summary>The chairman uses a leader's skill in the battle: at once unless it cools down, then for LeaderSkillCd (1315:
        /// the skill and when it is ready again; a use refused gets its cool down as it stands).</summary>
        void OnLeaderSkill(CUnionLeaderUseBattleSkillMsg1314 msg)
        {
            int index = msg.useIndex;
            var ret = new SUnionLeaderUseBattleSkillResultMsg1315();
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role != null ? m_server.UnionWar.BattleOf(Role.Union) : null;
                if (battle == null || Role.Union.Members[0] != Role || Role.MapId != UnionWarMap || !s_leaderSkills.Contains(index))
                {
                    return;
                }
                Dictionary<int, int> cds = battle.SkillCds[battle.SideOf(Role.Union)];
                int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                int cd;
                if (!cds.TryGetValue(index, out cd) || cd <= now)
                {
                    cds[index] = cd = now + LeaderSkillCd;
                }
                ret.useIndex = index;
                ret.useCd = cd;
            }
            Send(1315, ret);
        }

        /// <summary>A member in the battle sets its union's marks on the map (1352: the marked roles of its union); its union's
        /// roles in the war see them (1353).</summary>
        void OnUnionWarMarks(CAddBattleRoleMapMarkMsg1352 msg)
        {
            var ret = new SUpdateBattleRoleMapMarkMsg1353();
            List<RoleState> inWar;
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = Role != null ? m_server.UnionWar.BattleOf(Role.Union) : null;
                if (battle == null || Role.MapId != UnionWarMap)
                {
                    return;
                }
                List<BattleMapMarkInfo> marks = battle.Marks[battle.SideOf(Role.Union)];
                marks.Clear();
                marks.AddRange(msg.markRoles.FindAll(mark => Role.Union.Members.Exists(member => member.Info.roleId == mark.roleId)));
                ret.markInfo.AddRange(marks);
                inWar = battle.Entered.FindAll(role => role.Union == Role.Union && role.MapId == UnionWarMap && role.Session != null);
            }
            inWar.ForEach(role => role.Session.Send(1353, ret));
        }

        /// <summary>Another union's info (1366): its name, level, chairman and members.</summary>
        void OnOtherUnionInfo(CRequestOtherUnionInfoMsg1366 msg)
        {
            var ret = new SResponseOtherUnionResultInfoMsg1367();
            lock (m_server.SocialLock)
            {
                UnionState union = m_server.Unions.Find(u => u.Id == msg.unionId);
                if (union == null)
                {
                    return;
                }
                ret.unionId = union.Id;
                ret.unionName = union.Name;
                ret.unionLevel = UnionLevel;
                ret.unionLeaderName = union.Members[0].Info.roleName;
                ret.memberInfo.AddRange(union.Members.ConvertAll(member => UnionMemberOf(member, union)));
            }
            Send(1367, ret);
        }

        /// <summary>A join reward (2422: its joins, a key of unionwarconfig's continuity_reward): once, for a role that entered as
        /// many battles; its items go to the bag (2423: the joins and whether it was given).</summary>
        void OnUnionWarJoinReward(CGetUnionBattleRewardMsg2422 msg)
        {
            var ret = new SGetUnionBattleRewardResultMsg2423 { winningNum = msg.winningNum };
            string rewards = Tables.Row("unionwarconfig", 75000123)["continuity_reward"];
            string reward = Array.Find(rewards.Split(';'), part => part.StartsWith(msg.winningNum + "#"));
            lock (m_server.SocialLock)
            {
                ret.result = reward != null && Role.UnionWarJoins >= msg.winningNum && !Role.UnionWarJoinRewards.Contains(msg.winningNum);
                if (ret.result)
                {
                    Role.UnionWarJoinRewards.Add(msg.winningNum);
                }
            }
            if (ret.result)
            {
                foreach (string item in reward.Substring(reward.IndexOf('#') + 1).Split(','))
                {
                    string[] parts = item.Split(':');
                    Give(int.Parse(parts[0]), int.Parse(parts[1]));
                }
            }
            Send(2423, ret);
        }
    }
}
