// Stand-in of the game's servers: the union war's display: the season of unionwarseason that today falls in; no war is
// fought (the battle servers are not rebuilt), so the union is in no round (no opponent, no points) and the rank lists
// the server's unions with none.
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
                foreach (UnionState union in m_server.Unions)
                {
                    var rank = new UnionBattlePointRank();
                    rank.unionId = union.Id;
                    rank.unionName = union.Name;
                    ret.rankInfo.Add(rank);
                }
            }
            Send(1376, ret);
        }
    }
}
