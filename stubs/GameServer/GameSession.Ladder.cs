// Stand-in of the game's servers: the ladders (team 3v3 and 5v5, the camp battle). Opening one (595) answers the role's
// season state (596 for a team ladder: its small level of laddersmall, stars and points; 597 for the camp battle: its
// camp points), the season of ladderseason and the ladder's activity; a ladder's activity is open all day
// (SUpdateActCanEnterMsg666 on entering, for the activities of activebase that the ladders name). Matching (600)
// puts the role in the ladder's queue (601; a team's leader its team, 601 to each); cancelling (602) takes it out (603;
// a team, 603 to each). Two parties waiting are matched, a side each (627); each agrees (604 -> 605 to all), and once
// all have, the fight starts (635) in the ladder's arena (the
// world of its world type: a team ladder 7, the camp battle 8; 607 its state, 608 its points, and 620 -> 621 the camp
// battle's points again). The side that fells the
// other wins (608, 607 over, 626: points, the small level's silver of award_coin); a role fallen before may watch the
// fight on (1498) where the arena's world can_look. The fight is on the client's battle
// server (616: this server again, a connection of its own; 502 -> 503), which it leaves (636 -> 504) to log in to the
// game server again (507 -> 508) and enter the world's entry. The combat log (613 -> 614) lists the role's fights.
// The season's grade rewards (596's ladderReward, E_Reward_State: a laddersmall grade up to the role's to take 2, taken 1,
// above it 0) are taken once (1079 -> 116, 1080: its award_grading). The 5v5's day box (596's canReceiveReward: 0 no 5v5
// fought today, 1 to take, 2 taken today) gives its big level's five_everyday_award (2453 -> 116, 2454). The camp
// battle's goals (597's seasonReward, weekReward: the ladderscore rows with a season_reward, the others; 1 taken, else 0,
// which the client holds against the camp points) give their reward once the points reach the goal (598 -> 116, 599): the
// season's goals the season's points, the week's the points of the week (from Monday), whose goals are new each week.
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The ladders (ELadderType): 3v3, 5v5 and the camp battle (10v10).</summary>
        const int Ladder3v3 = 1;
        const int Ladder5v5 = 2;
        const int LadderCamp = 3;
        /// <summary>Each ladder's activity (activebase), by the ids the client's activity logic names.</summary>
        static readonly Dictionary<int, int> s_ladderActivities = new Dictionary<int, int> { { Ladder3v3, 94000060 }, { Ladder5v5, 94000021 }, { LadderCamp, 94000012 } };
        /// <summary>The season under way (ladderseason) and a new role's small level (laddersmall).</summary>
        const int LadderSeason = 1;
        const int FirstLadderLevel = 1;
        /// <summary>The world types of the ladders' arenas (E_WorldType): a team ladder, the camp battle.</summary>
        const int LadderTeamWorld = 7;
        const int LadderCampWorld = 8;
        /// <summary>A fight's states (E_LadderPlayType): under way, over.</summary>
        const int LadderPlaying = 3;
        const int LadderOver = 4;
        /// <summary>The points a win and a loss give.</summary>
        const int LadderWinPoints = 20;
        const int LadderLossPoints = 5;
        /// <summary>ELanderTeamType.Team: a team's leader matches its team.</summary>
        const int LadderTeamMatch = 1;
        /// <summary>ELanderCancelType.UseCancel: the role cancelled its match.</summary>
        const int CancelByRole = 1;

        void EnteredLadderActivities()
        {
            var ret = new SUpdateActCanEnterMsg666();
            foreach (int activity in s_ladderActivities.Values)
            {
                if (Tables.Row("activebase", activity) != null)
                {
                    ret.actStateInfo.Add(new UpdateActCanEnterInfo { actId = activity, updateState = true });
                }
            }
            Send(666, ret);
        }

        void OnLadderInfo(CClickLanderMatchMsg595 msg)
        {
            int activity;
            if (Role == null || !s_ladderActivities.TryGetValue(msg.landerType, out activity))
            {
                return;
            }
            RoleState.FightRecord record = Role.Record(msg.landerType);
            if (msg.landerType == LadderCamp)
            {
                var camp = new SLanderCampMatchResponseMsg597 { landerType = msg.landerType, campSeasonPoint = record.Points, campWeekPoint = CampWeekPoints(Role), currSeasonId = LadderSeason, activeBaseId = activity, isFirstEnter = record.Fights == 0, battleRewardCount = record.Fights };
                foreach (Dictionary<string, string> row in Tables.Rows("ladderscore"))
                {
                    var goal = new message.LanderCampRewardInfo { rewardId = Tables.Int(row, "id"), rewardState = Role.LadderCampRewards.Contains(Tables.Int(row, "id")) ? 1 : 0 };
                    (Cell(row, "season_reward") != "" ? camp.seasonReward : camp.weekReward).Add(goal);
                }
                Send(597, camp);
                return;
            }
            var ret = new SLanderTeamMatchResponseMsg596 { landerType = msg.landerType, landerGrade = FirstLadderLevel, landerPoint = record.Points, levelMatchWinNum = record.Wins, levelMatchFailNum = record.Fights - record.Wins, currSeasonId = LadderSeason, activeBaseId = activity, isFirstEnter = record.Fights == 0, battleRewardCount = record.Fights };
            if (msg.landerType == Ladder5v5)
            {
                ret.canReceiveReward = Ladder5v5Box();
            }
            foreach (Dictionary<string, string> row in Tables.Rows("laddersmall"))
            {
                int id = Tables.Int(row, "id");
                ret.ladderReward.Add(new LanderTeamRewardInfo { smallLadderId = id, rewardState = Role.LadderRewards.Contains(id) ? 1 : id <= FirstLadderLevel ? 2 : 0 });
            }
            Send(596, ret);
        }

        /// <summary>The role's camp points of this week (weeks from a Monday, local time); a new week's start at none, its week
        /// goals (the ladderscore rows without a season_reward) not taken.</summary>
        static int CampWeekPoints(RoleState role)
        {
            int week = (int)((DateTime.Today - new DateTime(2024, 1, 1)).TotalDays / 7);
            if (role.CampWeek != week)
            {
                role.CampWeek = week;
                role.CampWeekPoints = 0;
                role.LadderCampRewards.RemoveAll(id => Cell(Tables.Row("ladderscore", id), "season_reward") == "");
            }
            return role.CampWeekPoints;
        }

        /// <summary>A grade reached (up to the role's) whose reward is not yet taken gives its award_grading (116, 1080 true).</summary>
        void OnGetLadderTeamReward(CGetLadderTeamRewardMsg1079 msg)
        {
            Dictionary<string, string> row = Tables.Row("laddersmall", msg.smallLadderId);
            bool ok = row != null && msg.smallLadderId <= FirstLadderLevel && !Role.LadderRewards.Contains(msg.smallLadderId);
            if (ok)
            {
                Role.LadderRewards.Add(msg.smallLadderId);
                foreach (int[] item in Tables.Costs(Cell(row, "award_grading")))
                {
                    GiveItem(item[0], item[1]);
                }
            }
            Send(1080, new SLadderTeamRewardResultMsg1080 { smallLadderId = msg.smallLadderId, result = ok });
        }

        /// <summary>A camp battle's goal (ladderscore: a season's, or else a week's) that the role's camp points of the season, or
        /// of the week, reach and whose reward it did not take gives that reward (116, 599 with state 1, taken).</summary>
        void OnGetLadderCampReward(CGetLanderCampRewardMsg598 msg)
        {
            Dictionary<string, string> row = Tables.Row("ladderscore", msg.rewardId);
            if (Role == null || row == null || Role.LadderCampRewards.Contains(msg.rewardId)
                || (Cell(row, "season_reward") != "" ? Role.Record(LadderCamp).Points : CampWeekPoints(Role)) < msg.rewardId)
            {
                return;
            }
            Role.LadderCampRewards.Add(msg.rewardId);
            GiveItems(Cell(row, "season_reward") != "" ? Cell(row, "season_reward") : Cell(row, "week_reward"));
            Send(599, new SGetLanderCampRewardResultMsg599 { rewardId = msg.rewardId, rewardState = 1 });
        }

        void OnStartLadderMatch(CStartLanderMatchMsg600 msg)
        {
            Dictionary<string, string> ladder = Tables.Row("laddertype", msg.landerMatchType);
            if (Role == null)
            {
                return;
            }
            // A team's leader matches its team (ELanderTeamType.Team; the client lets only the leader of a team of at most
            // the ladder's person count): its members online are one side.
            List<RoleState> party;
            lock (m_server.SocialLock)
            {
                party = msg.landerTeamType == LadderTeamMatch && Role.Team != null && Role.Team.Members[0] == Role ? Role.Team.Members.FindAll(r => r.Session != null) : new List<RoleState> { Role };
            }
            bool ok = ladder != null && party.TrueForAll(r => r.Fight == null && r.Info.level >= Tables.Int(ladder, "level"));
            SendToEach(party, 601, new SLanderMatchResultMsg601 { landerMatchType = msg.landerMatchType, landerTeamType = msg.landerTeamType, result = ok });
            if (!ok)
            {
                return;
            }
            // Two sides, a party each: a role alone, or a team.
            List<List<RoleState>> sides = m_server.Arena.Join(msg.landerMatchType, party, 2);
            if (sides != null)
            {
                List<RoleState> roles = sides.SelectMany(side => side).ToList();
                Dictionary<string, string> arena = Tables.Rows("world").Find(r => Tables.Int(r, "world_type") == (msg.landerMatchType == LadderCamp ? LadderCampWorld : LadderTeamWorld));
                NewFight(msg.landerMatchType, Tables.Int(arena, "id"), roles, sides[0].Count);
                foreach (RoleState role in roles)
                {
                    role.Session.Send(627, new SsendLadderMatchSuccMsg627 { ladderType = msg.landerMatchType });
                }
            }
        }

        void OnCancelLadderMatch(CCancelLanderMatchMsg602 msg)
        {
            if (Role == null)
            {
                return;
            }
            foreach (int ladder in s_ladderActivities.Keys)
            {
                SendToEach(m_server.Arena.LeaveParty(ladder, Role), 603, new SCancelLanderMatchResultMsg603 { cancelType = CancelByRole });
            }
        }
    
        void OnAgreeLadderMatch(CAgreeLanderMatchMsg604 msg)
        {
            Arena.Fight fight = Role != null ? Role.Fight : null;
            if (fight == null || fight.Mode == SoloWarMode)
            {
                return;
            }
            // The roles' sessions agree on threads of their own: one count, so the last to agree alone starts the move.
            int agreed;
            lock (m_server.Arena.Lock)
            {
                if (fight.Agreed.Contains(Role))
                {
                    return;
                }
                fight.Agreed.Add(Role);
                agreed = fight.Agreed.Count;
            }
            List<RoleState> roles = fight.Roles();
            foreach (RoleState role in roles)
            {
                role.Session.Send(605, new SAgreeLanderMatchResult605 { agreeNum = agreed });
            }
            if (agreed < roles.Count)
            {
                return;
            }
            foreach (RoleState role in roles)
            {
                role.Session.Send(635, new BLadderMatchAllAgreeMsg635());
                role.Session.Send(616, new SSwitchToBattleServerMsg616 { serverIp = "127.0.0.1", serverPort = m_server.TcpPort, token = fight.Token });
            }
        }

        /// <summary>
        /// A role's client logs in to its fight's battle server (this server, on a connection of its own): the role is
        /// played there now and leaves the world's map; once all of the fight's roles have, the fight starts.
        /// </summary>
        void OnBattleServerLogin(CBattleServerLogin502 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            Arena.Fight fight = role != null ? role.Fight : null;
            bool ok = fight != null && fight.Token == msg.strparams && fight.Agreed.Contains(role);
            int onServer = 0;
            if (ok)
            {
                if (role.Session != null)
                {
                    role.Session.LeaveMap();
                }
                Role = m_server.Enter(this, role.Info);
                m_strLoginKey = Guid.NewGuid().ToString("N");
                // The roles' clients log in at once, each on a session of its own: the last one starts the fight.
                lock (m_server.Arena.Lock)
                {
                    fight.OnBattleServer.Add(role);
                    onServer = fight.OnBattleServer.Count;
                }
            }
            Send(503, new SBattleServerLogin503 { succ = ok, loginKey = m_strLoginKey });
            if (!ok || onServer < fight.Roles().Count)
            {
                return;
            }
            EnterFight(fight);
            Dictionary<string, string> ladder = Tables.Row("laddertype", fight.Mode);
            foreach (RoleState each in fight.Roles())
            {
                each.Session.Send(607, new SLanderBattleUpdateStateMsg607 { battleState = LadderPlaying, countDownTime = Tables.Int(ladder, "time_length"), landerType = fight.Mode });
                each.Session.SendLadderProgress(fight, (int)(NowMs() / 1000 + Tables.Int(ladder, "time_length")));
            }
        }

        /// <summary>The fight's points (a side's fallen rivals) and each role's part, to the role.</summary>
        void SendLadderProgress(Arena.Fight fight, int end)
        {
            var ret = new SLanderBattleProgressMsg608 { landerType = fight.Mode, isInleft = fight.SideOf(Role) == 0, endTime = end };
            ret.leftPoint = fight.Sides[1].FindAll(r => r.Hp == 0).Count;
            ret.rightPoint = fight.Sides[0].FindAll(r => r.Hp == 0).Count;
            // The role's own first: the left list takes the first as the role's own row.
            ret.campPoints.AddRange(LadderPoints(fight, -1).OrderBy(point => point.roleId != Role.Info.roleId));
            Send(608, ret);
        }

        /// <summary>The camp battle's left list asks for its points (620 -> 621): each role of the role's fight, as 608 lists them.</summary>
        void OnLadderCampPoints(CRequestLadderCampAllPointsMsg620 msg)
        {
            var ret = new SSendLadderCampAllPointsMsg621();
            if (Role != null && Role.Fight != null)
            {
                ret.campPoints.AddRange(LadderPoints(Role.Fight, -1).OrderBy(point => point.roleId != Role.Info.roleId));
            }
            Send(621, ret);
        }

        /// <summary>Each role of the fight: its side, its kills and falls; its win once the winner is known (-1 before).</summary>
        static List<LanderBattlePointList> LadderPoints(Arena.Fight fight, int winner)
        {
            var points = new List<LanderBattlePointList>();
            foreach (RoleState role in fight.Roles())
            {
                int side = fight.SideOf(role);
                int kills = fight.Sides[1 - side].FindAll(r => r.Hp == 0).Count / fight.Sides[side].Count;
                points.Add(new LanderBattlePointList { ladderType = fight.Mode, roleId = role.Info.roleId, name = role.Info.roleName, career = role.Info.careerId, level = role.Info.level, campId = role.Info.camp, killNum = kills, beKillNum = role.Hp == 0 ? 1 : 0, point = kills, isInleft = side == 0, isWin = side == winner, ladderBigGrade = FirstLadderLevel });
            }
            return points;
        }

        /// <summary>The ladder's result to each role of the fight: its points and silver; the fight is over.</summary>
        void EndLadder(Arena.Fight fight, int winner)
        {
            Dictionary<string, string> level = Tables.Row("laddersmall", FirstLadderLevel);
            foreach (RoleState role in fight.Roles())
            {
                bool win = fight.SideOf(role) == winner;
                RoleState.FightRecord record = role.Record(fight.Mode);
                int oldPoints = record.Points;
                record.Points += win ? LadderWinPoints : LadderLossPoints;
                if (fight.Mode == LadderCamp)
                {
                    role.CampWeekPoints = CampWeekPoints(role) + record.Points - oldPoints;
                }
                int kills = fight.Sides[1 - fight.SideOf(role)].FindAll(r => r.Hp == 0).Count;
                record.History.Add(new LadderHistoryInfo { battleTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), isWin = win ? 1 : 0, battlePoint = kills * 100, isMvp = win && kills > 0 ? 1 : 0 });
                string[] coins = level.ContainsKey("award_coin") ? level["award_coin"].Split(',') : new string[0];
                int silver = coins.Length > (win ? 0 : 1) ? int.Parse(coins[win ? 0 : 1]) : 0;
                if (role.Session == null)
                {
                    continue;
                }
                role.Session.SendLadderProgress(fight, 0);
                role.Session.Send(607, new SLanderBattleUpdateStateMsg607 { battleState = LadderOver, landerType = fight.Mode });
                role.Session.AddCoin(Silver, silver);
                var ret = new SSendLadderRewardMsg626 { ladderType = fight.Mode, isWin = win, rewardSilver = silver, oldLadderGrade = FirstLadderLevel, newLadderGrade = FirstLadderLevel, oldLadderExp = oldPoints, newLadderExp = record.Points, addpoint = record.Points - oldPoints, battleRewardCount = record.Fights };
                ret.campPoints.AddRange(LadderPoints(fight, winner));
                role.Session.Send(626, ret);
            }
        }

        /// <summary>
        /// The role's season of the ladder asked for (its wins and points, a team ladder's in hundredths, the first small
        /// level) with its fights, the oldest first (a fight's points are its kills, a hundred each; a winner that felled a
        /// rival was its best, MVP).
        /// </summary>
        void OnLadderHistory(CRequestLadderHistoryBattleMsg613 msg)
        {
            RoleState.FightRecord record = Role.Record(msg.ladderType);
            var ret = new SResponseLadderHistoryMsg614 { ladderType = msg.ladderType };
            if (msg.ladderType == LadderCamp)
            {
                ret.ladder10v10Info = new LadderSeasonCampInfo { winCount = record.Wins, seasonPoint = record.Points, seasonAllPoint = record.Points, weekAllCount = record.Fights };
                ret.ladder10v10Info.historyRecords.AddRange(record.History);
            }
            else
            {
                var team = new LadderSeasonTeamInfo { winCount = record.Wins, seasonPoint = record.Points * 100, ladderGrade = FirstLadderLevel, ladderPoint = record.Points, bestLadderGrade = FirstLadderLevel, winMvpCount = record.History.FindAll(h => h.isMvp == 1).Count };
                team.historyRecords.AddRange(record.History);
                if (msg.ladderType == Ladder3v3)
                {
                    ret.ladder3v3Info = team;
                }
                else
                {
                    ret.ladder5v5Info = team;
                }
            }
            Send(614, ret);
        }

        /// <summary>
        /// The role leaves the ladder's arena: the ladder is the client's battle server, which it leaves (504) to log in
        /// to the game server again (507 -> 508), and enters the world's entry (14) as after any login.
        /// </summary>
        void OnBackToGame(CBackToGameMsg636 msg)
        {
            if (Role == null || Role.Fight == null || Role.Fight.Mode == SoloWarMode)
            {
                return;
            }
            LeaveMap();
            Role.Fight = null;
            Role.Hp = RoleState.RoleMaxHp;
            Role.Watching = false;
            Role.MapId = m_server.FirstMapId;
            Role.X = m_server.FirstX;
            Role.Y = m_server.FirstY;
            Send(504, new SBattleServerLeaveMsg504());
        }

        /// <summary>
        /// A role fallen in a team ladder's fight that goes on asks to watch it (1498: the end of the death watch window that
        /// its fall opens where the arena's world has can_look): it stays in the arena as a watcher (E_DeathSneak 1 to each
        /// role of the fight, 33) until it leaves the fight.
        /// </summary>
        void OnWatchFight(CReqBattleView1498 msg)
        {
            Arena.Fight fight = Role != null ? Role.Fight : null;
            if (fight == null || fight.Over || Role.Hp > 0 || Role.MapId != fight.MapId || Tables.Int(Tables.Row("world", fight.MapId), "can_look") != 1)
            {
                return;
            }
            Role.Watching = true;
            var prop = new BPropUpdateMsg33 { spriteId = Role.Info.roleId };
            prop.props.Add(RoleState.Prop(RoleState.PropDeathSneak, 1));
            SendToEach(fight.Roles(), 33, prop);
        }

        void OnLoginAfterBattle(CLoginAfterLeaveBattleMsg507 msg)
        {
            m_account = m_server.Login(msg.usr, msg.pwd);
            bool ok = m_account != null && m_account.Roles.Exists(r => r.roleId == msg.roleId);
            if (ok)
            {
                m_strUser = msg.usr;
                m_strLoginKey = Guid.NewGuid().ToString("N");
            }
            Send(508, new SLoginAfterLeaveBattleResult508 { succ = ok, loginKey = m_strLoginKey });
        }

        /// <summary>The role's dragon group (the camp battle's small team): its started dragon team's major info, or none.</summary>
        void OnMyDragonGroup(CMyDragonGroupMajorInfoMsg1405 msg)
        {
            var ret = new SMyDragonGroupMajorInfoMsg1406();
            lock (m_server.SocialLock)
            {
                ret.info = StartedDragonTeam() != null ? MajorInfoOf(Role.DragonTeam) : null;
            }
            Send(1406, ret);
        }

        /// <summary>The 5v5's day box: 2 taken today, 1 to take (a 5v5 fought today), else 0.</summary>
        int Ladder5v5Box()
        {
            long midnight = new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
            return Role.Ladder5v5BoxOn == Today() ? 2 : Role.Record(Ladder5v5).History.Exists(h => h.battleTime >= midnight) ? 1 : 0;
        }

        /// <summary>The 5v5's day box to take: its big level's (ladder row of the role's grade) five_everyday_award into the bag.</summary>
        void OnGetLadder5v5Reward(CGetLadder5v5Reward2453 msg)
        {
            if (Role == null || Ladder5v5Box() != 1)
            {
                return;
            }
            Role.Ladder5v5BoxOn = Today();
            GiveItems(Tables.Row("ladder", Tables.Int(Tables.Row("laddersmall", FirstLadderLevel), "rank_id"))["five_everyday_award"]);
            Send(2454, new SGetLadder5v5Reward2454());
        }
    }
}
