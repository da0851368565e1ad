// Stand-in of the game's servers: the union war's display: the season of unionwarseason that today falls in; no war is
// fought (the battle servers are not rebuilt), so the union is in no round (no opponent, no points), the rank lists
// the server's unions with none (the rank window's best hundred too), and the union's battle records are empty.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The union war's display state of a union in no round (E_UnionWarDisplayState.NoInBattle).</summary>
        const int NoWarRound = 13;

        void OnUnionWarInfo(CRequestUnionBattleInfoMsg1375 msg)
        {
            var ret = new SResponseUnionBattleInfoResultMsg1376();
            ret.battleUnionName = "";
            ret.currState = NoWarRound;
            Dictionary<string, string> season = Tables.Rows("unionwarseason").Find(row =>
                DateTime.Parse(row["season_begin"]) <= DateTime.Today && DateTime.Today < DateTime.Parse(row["season_end"]));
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
                ret.unionLevel = 1;
                ret.rankInfo.AddRange(UnionWarRanks());
            }
            Send(1376, ret);
        }

        /// <summary>The unions by their war points: the server's unions, each with none (under SocialLock).</summary>
        List<UnionBattlePointRank> UnionWarRanks()
        {
            return m_server.Unions.ConvertAll(union => new UnionBattlePointRank { unionId = union.Id, unionName = union.Name });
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

        /// <summary>The union's battles of this round or before (the record's type): none, as no war is fought.</summary>
        void OnUnionWarRecords(CRequestUnionBattleCreateMsg1364 msg)
        {
            Send(1365, new SReponseUnionBattleCreateResultMsg1365 { type = msg.type });
        }

        /// <summary>
        /// The cross-server union war (its towers), of the season week of moba_dragonwar's first row: the union fights in none,
        /// as no battle server is rebuilt; the window shows the chairman's call to arms, which the chairman changes.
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
            Send(2249, ret);
        }

        /// <summary>
        /// The cross-server war's schedule (type 1, its round robin; 2, its knockout), which holds no union, and its record's
        /// ranks (3), the unions with no points.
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
    }
}
