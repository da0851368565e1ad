// Stand-in of the game's servers: the role frame's medal tabs (the role's medals and its union's badges, and their chests)
// and the enchant tab's check for an unconfirmed enchant, answered from the role's state and the game's ladder table
// (laddersmall) and chest tables (medal_chest, union_medal_chest).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The ladder's season now.</summary>
        const int MedalSeason = 1;
        /// <summary>The coins that open the chests, as the medal windows check them: gold beans (E_CoinType.Ecoin_GoldBean), merit (E_CoinType.Medal).</summary>
        const int GoldBean = 1072;
        const int Merit = 8;
        /// <summary>The item types of a medal and a union badge (EItemType.E_RoleMedal, E_UnionMedal).</summary>
        const int MedalItem = 40;
        const int UnionMedalItem = 43;

        /// <summary>
        /// The role's medals (the chest's) at its ladder rank, the ladder's first rank (laddersmall's first row), where every
        /// role starts: the ladder is played against other roles.
        /// </summary>
        void OnMedals(CReqMedalMsg1321 msg)
        {
            var ret = new SRspMedalMsg1322();
            ret.ladderRank = Tables.Int(Tables.Rows("laddersmall")[0], "id");
            ret.historyLadderRank = ret.ladderRank;
            ret.season = MedalSeason;
            ret.medalBag.AddRange(Role.Medals);
            Send(1322, ret);
        }

        /// <summary>The chest of the role's ladder level (laddersmall's rank_id), for gold beans.</summary>
        void OnOpenMedalChest(COpenMedalChestMsg1323 msg)
        {
            var ret = new SOpenMedalChestMsg1324();
            OpenMedalChest("medal_chest", Tables.Int(Tables.Rows("laddersmall")[0], "rank_id"), GoldBean, MedalItem, Role.Medals, ret.newMedal, ret.sellMedal);
            Send(1324, ret);
        }

        /// <summary>The union's badges (the chest's), at the union ladder's first level (union wars are not played here).</summary>
        void OnUnionMedals(CReqUnionMedalMsg1525 msg)
        {
            var ret = new SRspUnionMedalMsg1526();
            ret.ladderRank = 1;
            ret.historyLadderRank = 1;
            ret.season = MedalSeason;
            ret.medalBag.AddRange(Role.UnionMedals);
            Send(1526, ret);
        }

        /// <summary>The union badge chest of the first level, for merit.</summary>
        void OnOpenUnionMedalChest(COpenUnionMedalChestMsg1527 msg)
        {
            var ret = new SOpenUnionMedalChestMsg1528();
            OpenMedalChest("union_medal_chest", 1, Merit, UnionMedalItem, Role.UnionMedals, ret.newMedal, ret.sellMedal);
            Send(1528, ret);
        }

        /// <summary>
        /// The table's chest of the level and season takes its opening cost (the first "item:count"'s count) in the coin and
        /// gives the itembase medal of the item type at its rank and season (para4, para5): into the role's medals, or, held
        /// already, sold. Without the coins nothing changes (both lists empty).
        /// </summary>
        void OpenMedalChest(string table, int level, int coin, int itemType, List<int> medals, List<int> got, List<int> sold)
        {
            Dictionary<string, string> chest = Tables.Rows(table).Find(row => Tables.Int(row, "medal_chest_rank_limit") == level && Tables.Int(row, "medal_chest_home_season") == MedalSeason);
            Dictionary<string, string> medal = Tables.Rows("itembase").Find(row => Tables.Int(row, "type") == itemType && Tables.Int(row, "para4") == level && Tables.Int(row, "para5") == MedalSeason);
            int cost = chest != null ? Tables.Costs(chest["medal_opening_consume"])[0][1] : 0;
            if (chest == null || medal == null || Role.Coin(coin) < cost)
            {
                return;
            }
            AddCoin(coin, -cost);
            int id = Tables.Int(medal, "id");
            (medals.Contains(id) ? sold : got).Add(id);
            if (got.Contains(id))
            {
                medals.Add(id);
            }
        }

        /// <summary>No enchant of the role waits for its confirmation.</summary>
        void OnEnchantConfirmed(CIsConfirmedEnchant2060 msg)
        {
            var ret = new SIsConfirmedEnchant2061();
            ret.result = true;
            Send(2061, ret);
        }
    }
}
