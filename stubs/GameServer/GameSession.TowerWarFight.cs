// Stand-in of the game's servers: the cross-server union war's fight in its world (3022). Its battle is the open round's
// pairing fought there (UnionWar.Battle's Tower: its own points, members that entered and kills). A cast there fells the
// other union's member as in the union war's world (HitUnionRival): a kill of the caster's and points of its union's, which
// both unions' members there see (2242, as each side sees them) and the killer in its own row (2243). The round's end settles
// it by its points (a draw at equal points) for its members there (2245: the result, both unions' ranks).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A role's row in the cross-server battle's ranks (under SocialLock): its kills and their points, its personal
        /// currency (point) and its union shop's money (ownerUnionShopMoney), which the battle's frame shows.</summary>
        static UnionBattleTowerRankInfo TowerRankOf(UnionWar.Battle tower, RoleState role, int rank)
        {
            return new UnionBattleTowerRankInfo { roleId = role.Info.roleId, roleName = role.Info.roleName, unionId = role.Union.Id, rank = rank,
                killRoleNum = tower.KillsOf(role), battlePoint = tower.KillsOf(role) * WarKillPoints,
                point = role.Coin(WarPersonalCurrency), ownerUnionShopMoney = role.Coin(WarInsideCurrency) };
        }

        /// <summary>The role felled a member of the other union in the cross-server war's world: a kill of its own and points of
        /// its union's; both unions' members there get the unions' points as each sees them (2242, at moba_team_level's first
        /// level), the role its own row (2243).</summary>
        void CountTowerWarFall()
        {
            var sent = new List<KeyValuePair<RoleState, SUpdateUnionBattleTowerPointMsg2242>>();
            var own = new SUpdateRoleUnionBattleTowerPointMsg2243();
            lock (m_server.SocialLock)
            {
                UnionWar.Battle battle = m_server.UnionWar.BattleOf(Role.Union);
                if (Role.MapId != TowerWarMap || battle == null)
                {
                    return;
                }
                UnionWar.Battle tower = battle.Tower;
                tower.Kills[Role] = tower.KillsOf(Role) + 1;
                tower.Points[tower.SideOf(Role.Union)] += WarKillPoints;
                own.rankInfo = TowerRankOf(tower, Role, 0);
                int level = Tables.Int(Tables.Rows("moba_team_level")[0], "id");
                foreach (UnionState union in tower.Sides)
                {
                    int side = tower.SideOf(union);
                    foreach (RoleState member in union.Members.FindAll(m => m.Session != null && m.MapId == TowerWarMap))
                    {
                        sent.Add(new KeyValuePair<RoleState, SUpdateUnionBattleTowerPointMsg2242>(member, new SUpdateUnionBattleTowerPointMsg2242
                        {
                            ownerPoint = tower.Points[side], enemyPoint = tower.Points[1 - side], ownerUnionLevel = level, enemyUnionLevel = level
                        }));
                    }
                }
            }
            sent.ForEach(points => points.Key.Session.Send(2242, points.Value));
            Send(2243, own);
        }

        /// <summary>The round's end of a battle in the cross-server war's world (under SocialLock): the union of more points wins
        /// (winUnionId, -1 for a draw), and each of its members there that entered gets the result as its side sees it (2245:
        /// battleResult E_Result's Win, Fail or Deuce; its union's ranks and the other's; the time fought, ms).</summary>
        static List<KeyValuePair<RoleState, SEndUnionBattleTowerRewardMsg2245>> TowerWarResults(UnionWar.Battle tower, DateTime begin)
        {
            var results = new List<KeyValuePair<RoleState, SEndUnionBattleTowerRewardMsg2245>>();
            int winner = tower.Winner();
            foreach (RoleState role in tower.Entered.FindAll(role => role.MapId == TowerWarMap && role.Session != null))
            {
                var result = new SEndUnionBattleTowerRewardMsg2245 { winUnionId = winner, useTime = (long)(DateTime.Now - begin).TotalMilliseconds };
                result.battleResult = winner == -1 ? 3 : winner == role.Union.Id ? 1 : 2;
                result.ownerRankList.AddRange(WarRanks(tower, role.Union));
                result.enemyRankList.AddRange(WarRanks(tower, tower.Sides[1 - tower.SideOf(role.Union)]));
                results.Add(new KeyValuePair<RoleState, SEndUnionBattleTowerRewardMsg2245>(role, result));
            }
            return results;
        }
    }
}
