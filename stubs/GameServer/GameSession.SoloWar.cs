// Stand-in of the game's servers: the solo war (1v1). The window asks for the role's record (2535 -> 2536: its
// fights, win rate and points, and the next rewards of peak_reward for fights joined and won); a role that asks to
// fight (2537) waits (2553, matching) until a second one asks, then both learn their rival (2538), are matched (2553)
// and the fight starts (2551) in the arena map of peak_config (Battle_Map), where the first to fall loses (2552 to
// both; the winner gains peak_config's victory_integral points, the loser its fail_integral). Leaving the queue (2541)
// ends the wait (2553, can match).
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
            return info;
        }

        /// <summary>The next reward of the type for a count reached (the last row once all are reached).</summary>
        static PeakFightReward SoloWarReward(int type, int count)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("peak_reward").FindAll(r => Tables.Int(r, "type") == type);
            Dictionary<string, string> row = rows.Find(r => Tables.Int(r, "reward") > count) ?? rows[rows.Count - 1];
            var reward = new PeakFightReward { infoId = Tables.Int(row, "id"), currentCount = count, totalCount = Tables.Int(row, "reward") };
            string[] items = row["reward_data"].Split(';');
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                reward.showItems.Add(new AtInstanceDropItems { itemId = int.Parse(items[i]), num = int.Parse(items[i + 1]) });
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
            info.peakFightShowTips = new PeakFightShowTips { jointInfo = SoloWarReward(SoloJoinReward, record.Fights), addUpInfo = SoloWarReward(SoloWinReward, record.Wins) };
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

        /// <summary>The solo war's result to both: the winner's and the loser's points.</summary>
        void EndSoloWar(Arena.Fight fight, int winner)
        {
            Dictionary<string, string> config = SoloWarConfig();
            for (int side = 0; side < 2; side++)
            {
                RoleState role = fight.Sides[side][0];
                role.Record(SoloWarMode).Points += Tables.Int(config, side == winner ? "victory_integral" : "fail_integral");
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
