// Stand-in of the game's servers: the solo war (1v1). The window asks for the role's record (2535 -> 2536: its
// fights, win rate and points, and the next rewards of peak_reward for fights joined and won); a role that asks to
// fight (2537) waits (2553, matching) until a second one asks, then both learn their rival (2538), are matched (2553)
// and the fight starts (2551) in the arena map of peak_config (Battle_Map), where the first to fall loses (2552 to
// both; the winner gains peak_config's victory_integral points, the loser its fail_integral). Leaving the queue (2541)
// ends the wait (2553, can match). The window's ranking (2543 -> 2544: the roles that fought, by points), record (2545 ->
// 2546: the role's fights) and rewards (2547 -> 2548: peak_reward's rows of a type and their state; 2549 -> 116, 2550:
// a row's items, "item:count;…", once its count of fights joined or won is reached, once) are answered from the roles'
// records.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The solo war's mode of fight (the ladders' modes are their ELadderType values).</summary>
        const int SoloWarMode = 100;
        /// <summary>The states of ESoloWar1V1State.</summary>
        const int SoloCanMatch = 1;
        const int SoloMatching = 2;
        const int SoloMatched = 3;
        /// <summary>How long (ms) a role waits for a rival before the client shows the wait as over.</summary>
        const int SoloMatchWait = 60000;
        /// <summary>peak_reward's types: the reward for fights joined, and for fights won.</summary>
        const int SoloJoinReward = 3;
        const int SoloWinReward = 4;
        /// <summary>The group every role fights in (peak_reward's number_id; the client's groups 1 to 5).</summary>
        const int SoloWarGroup = 1;
        /// <summary>A peak_reward row's state (SoloWarRewardState): not reached, taken, to take (CanGet, the panel's UnGeted: its get button).</summary>
        const int SoloRewardUnreached = 0;
        const int SoloRewardTaken = 2;
        const int SoloRewardCanTake = 1;

        static Dictionary<string, string> SoloWarConfig()
        {
            return Tables.Row("peak_config", 55000002);
        }

        static long NowMs()
        {
            return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        static DragonRolePeakFightInfo SoloWarRole(RoleState role)
        {
            RoleState.FightRecord record = role.Record(SoloWarMode);
            var info = new DragonRolePeakFightInfo();
            info.info = new RoleShowInfo { spriteId = role.Info.roleId, roleName = role.Info.roleName, careerId = role.Info.careerId, sex = role.Info.sex, level = role.Info.level, battlePower = role.Info.battlePower, avatar = role.Info.avatar ?? new Avatar() };
            info.joinPeakFightCount = record.Fights;
            info.joinPeakFightWinRate = (record.Fights == 0 ? 0 : record.Wins * 100 / record.Fights) + "%";
            info.integral = record.Points;
            info.serverName = StandInServer.ServerName;
            info.groupType = SoloWarGroup;
            return info;
        }

        /// <summary>The roles that fought the solo war, the most points first (then the most wins).</summary>
        List<RoleState> SoloWarRanking()
        {
            var roles = new List<RoleState>();
            foreach (LoginRoleInfo info in m_server.Roles())
            {
                RoleState role = m_server.FindRole(info.roleId);
                if (role != null && role.Record(SoloWarMode).Fights > 0)
                {
                    roles.Add(role);
                }
            }
            roles.Sort((a, b) => a.Record(SoloWarMode).Points != b.Record(SoloWarMode).Points ? b.Record(SoloWarMode).Points.CompareTo(a.Record(SoloWarMode).Points) : b.Record(SoloWarMode).Wins.CompareTo(a.Record(SoloWarMode).Wins));
            return roles;
        }

        /// <summary>The next reward of the type that the role has not taken (the last row once all are taken).</summary>
        static PeakFightReward SoloWarReward(RoleState role, int type, int count)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("peak_reward").FindAll(r => Tables.Int(r, "type") == type);
            Dictionary<string, string> row = rows.Find(r => !role.SoloWarRewardsTaken.Contains(Tables.Int(r, "id"))) ?? rows[rows.Count - 1];
            var reward = new PeakFightReward { infoId = Tables.Int(row, "id"), currentCount = count, totalCount = Tables.Int(row, "reward") };
            foreach (int[] item in Tables.Costs(row["reward_data"]))
            {
                reward.showItems.Add(new AtInstanceDropItems { itemId = item[0], num = item[1] });
            }
            return reward;
        }

        void OnSoloWarInfo(CMyDragonPeakFightInfoMsg2535 msg)
        {
            if (Role == null)
            {
                return;
            }
            RoleState.FightRecord record = Role.Record(SoloWarMode);
            var info = new MyDragonPeakFightInfo { myRolePeakFightInfo = SoloWarRole(Role) };
            info.myRolePeakFightInfo.rank = SoloWarRanking().IndexOf(Role) + 1;
            info.peakFightShowTips = new PeakFightShowTips { jointInfo = SoloWarReward(Role, SoloJoinReward, record.Fights), addUpInfo = SoloWarReward(Role, SoloWinReward, record.Wins) };
            Send(2536, new SMyDragonPeakFightInfoMsg2536 { info = info });
        }

        void SendSoloState(int state, long time)
        {
            Send(2553, new SPeakPvpMatchState2553 { matchState = state, matchTime = time });
        }

        void OnStartSoloMatch(CStartPVPMatchMsg2537 msg)
        {
            if (Role == null || Role.Fight != null)
            {
                return;
            }
            SendSoloState(SoloMatching, NowMs() + SoloMatchWait);
            List<RoleState> roles = m_server.Arena.Join(SoloWarMode, Role, 2);
            if (roles == null)
            {
                return;
            }
            Dictionary<string, string> config = SoloWarConfig();
            long end = NowMs() + Tables.Int(config, "continued_time") * 1000L;
            for (int i = 0; i < 2; i++)
            {
                GameSession session = roles[i].Session;
                session.Send(2538, new SEndPVPMatchMsg2538 { result = true, targetInfo = SoloWarRole(roles[1 - i]) });
                session.SendSoloState(SoloMatched, end);
                session.Send(2551, new SPVPInstanceEndMsg2551 { totalEndTime = end, continuedTime = Tables.Int(config, "continued_time") });
            }
            EnterFight(NewFight(SoloWarMode, Tables.Int(config, "Battle_Map"), roles));
        }

        void OnExitSoloMatch(CExitPVPLanderMatchMsg2541 msg)
        {
            if (Role != null && m_server.Arena.Leave(SoloWarMode, Role))
            {
                SendSoloState(SoloCanMatch, 0);
            }
        }

        static PVPRoleInfo SoloWarFighter(RoleState role)
        {
            return new PVPRoleInfo { roleId = role.Info.roleId, name = role.Info.roleName, sex = role.Info.sex, carrer = role.Info.careerId };
        }

        /// <summary>The group's ranking (the role's group for none asked): the first three shown, all in the list.</summary>
        void OnSoloWarRanks(CRequestPVPLadderRanksMsg2543 msg)
        {
            var ret = new SRequestPVPLadderRanksMsg2544 { groupRankType = msg.groupRankType > 0 ? msg.groupRankType : SoloWarGroup };
            List<RoleState> ranking = ret.groupRankType == SoloWarGroup ? SoloWarRanking() : new List<RoleState>();
            for (int i = 0; i < ranking.Count; i++)
            {
                DragonRolePeakFightInfo fighter = SoloWarRole(ranking[i]);
                fighter.rank = i + 1;
                if (i < 3)
                {
                    ret.highRolePeakFightInfos.Add(fighter);
                }
                ret.pvpRank.Add(new PVPRankInfo { rank = i + 1, roleId = ranking[i].Info.roleId, name = ranking[i].Info.roleName, sex = ranking[i].Info.sex, carrer = ranking[i].Info.careerId, level = ranking[i].Info.level, peakLevel = ranking[i].Info.peakLevel, integral = fighter.integral, joinFightCout = fighter.joinPeakFightCount, joinPeakFightWinRate = fighter.joinPeakFightWinRate, serverName = fighter.serverName });
            }
            Send(2544, ret);
        }

        /// <summary>The role's fights, the newest first, with its fights and points.</summary>
        void OnSoloWarHistory(CRequestPVPHistoryBattleMsg2545 msg)
        {
            RoleState.FightRecord record = Role.Record(SoloWarMode);
            var ret = new SRequestPVPHistoryBattleMsg2546 { totalJointNum = record.Fights, totalJointIntegral = record.Points };
            for (int i = Role.SoloWarHistory.Count - 1; i >= 0; i--)
            {
                ret.pvpHistoryBattleInfo.Add(Role.SoloWarHistory[i]);
            }
            Send(2546, ret);
        }

        /// <summary>peak_reward's rows of the type for the role's group, each taken, to take (its count reached) or not.</summary>
        void OnSoloWarRewards(CPVPRewardsInfoMsg2547 msg)
        {
            var ret = new SPVPRewardsInfoMsg2548 { grouptype = SoloWarGroup, rewardType = msg.rewardType };
            foreach (Dictionary<string, string> row in Tables.Rows("peak_reward").FindAll(r => Tables.Int(r, "type") == msg.rewardType && Tables.Int(r, "number_id") == SoloWarGroup))
            {
                ret.pvpRewardsInfo.Add(new pvpRewardsInfo { rewardId = Tables.Int(row, "id"), rewardState = SoloRewardState(row) });
            }
            Send(2548, ret);
        }

        int SoloRewardState(Dictionary<string, string> row)
        {
            RoleState.FightRecord record = Role.Record(SoloWarMode);
            int count = Tables.Int(row, "type") == SoloWinReward ? record.Wins : record.Fights;
            return Role.SoloWarRewardsTaken.Contains(Tables.Int(row, "id")) ? SoloRewardTaken : count >= Tables.Int(row, "reward") ? SoloRewardCanTake : SoloRewardUnreached;
        }

        /// <summary>
        /// A peak_reward row of the type whose count (fights joined, or won) the role reached and whose reward it has not
        /// taken gives its items (reward_data) into the bag; the next rewards follow. Else result false.
        /// </summary>
        void OnSoloWarTakeReward(CGetPVPRewardsMsg2549 msg)
        {
            Dictionary<string, string> row = Tables.Row("peak_reward", msg.rewardId);
            var ret = new SGetPVPRewardsMsg2550 { rewardType = msg.rewardType };
            ret.result = row != null && Tables.Int(row, "type") == msg.rewardType && SoloRewardState(row) == SoloRewardCanTake;
            if (ret.result)
            {
                Role.SoloWarRewardsTaken.Add(msg.rewardId);
                foreach (int[] item in Tables.Costs(row["reward_data"]))
                {
                    GiveItem(item[0], item[1]);
                }
            }
            RoleState.FightRecord record = Role.Record(SoloWarMode);
            ret.PeakFightShowTips = new PeakFightShowTips { jointInfo = SoloWarReward(Role, SoloJoinReward, record.Fights), addUpInfo = SoloWarReward(Role, SoloWinReward, record.Wins) };
            ret.pvpRewardsInfo = new pvpRewardsInfo { rewardId = msg.rewardId, rewardState = row != null ? SoloRewardState(row) : SoloRewardUnreached };
            Send(2550, ret);
        }

        /// <summary>The solo war's result to both: the winner's and the loser's points; the fight in each one's record.</summary>
        void EndSoloWar(Arena.Fight fight, int winner)
        {
            Dictionary<string, string> config = SoloWarConfig();
            for (int side = 0; side < 2; side++)
            {
                RoleState role = fight.Sides[side][0];
                RoleState rival = fight.Sides[1 - side][0];
                role.Record(SoloWarMode).Points += Tables.Int(config, side == winner ? "victory_integral" : "fail_integral");
                role.SoloWarHistory.Add(new PVPHistoryBattleInfo { roleInfo = SoloWarFighter(role), targetInfo = SoloWarFighter(rival), iswin = side == winner, battleTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
                foreach (RoleState to in new[] { fight.Sides[0][0], fight.Sides[1][0] })
                {
                    if (to.Session != null)
                    {
                        to.Session.Send(2552, new SPVPInstanceEndResultMsg2552 { roleId = role.Info.roleId, winning = side == winner });
                    }
                }
                if (role.Session != null)
                {
                    role.Session.SendSoloState(SoloCanMatch, 0);
                }
            }
        }
    }
}
