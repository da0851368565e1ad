// Stand-in of the game's servers: the role's honor rank: its state, and rising to the next rank of power_rank with the
// power and the items that rank asks for.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first row of power_rank; rank n is the row n - 1 after it.</summary>
        const int FirstHonorRow = 45000001;
        /// <summary>The client's article type of the rank itself (EHonorArticleType.Honor).</summary>
        const int HonorType = 0;

        /// <summary>
        /// The role's ranks: its honor rank, and each article's (compass, amulet, geomantic plaque) first level once the
        /// honor rank reached the needrank of the article's first row, else 0 (not open).
        /// </summary>
        void EnteredHonor()
        {
            var ret = new SHeadRankInfoMsg1041();
            ret.powerRank = Role.HonorRank;
            ret.compassRank = ArticleRank("rank_compass");
            ret.amuletRank = ArticleRank("rank_amulet");
            ret.geomanticRank = ArticleRank("rank_geomantic");
            Send(1041, ret);
        }

        int ArticleRank(string table)
        {
            return Role.HonorRank >= Tables.Int(Tables.Rows(table)[0], "needrank") ? 1 : 0;
        }

        /// <summary>
        /// Rising to the next honor rank: the level asked is the one after the role's, its row's power_need is reached and
        /// the items of its item_cost ("item:count,…") are held; they leave the bag. Else the result is false.
        /// </summary>
        void OnHonorUpLevel(CHeadRankUpLevelMsg1051 msg)
        {
            var ret = new SHeadRankUpLevelMsg1052();
            ret.type = msg.type;
            Dictionary<string, string> next = Tables.Row("power_rank", FirstHonorRow + Role.HonorRank);
            List<int[]> costs = next != null ? Tables.Costs(next["item_cost"]) : new List<int[]>();
            ret.result = msg.type == HonorType && next != null && msg.level == Role.HonorRank + 1
                && Role.Info.battlePower >= Tables.Int(next, "power_need") && TakeItems(costs);
            if (ret.result)
            {
                Role.HonorRank++;
                // The rank's properties raise the power before the answer, on which the client shows the rise.
                FollowPower();
            }
            ret.level = Role.HonorRank;
            Send(1052, ret);
        }
    }
}
