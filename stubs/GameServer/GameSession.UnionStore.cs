// Stand-in of the game's servers: the union's treasury (its store): a member puts in goods of the bag that itembase lets
// into it (uniontreasury_sell), each for its auction_price in union points (DKP, coin 30), up to gameconfig's count
// (uniontreasury_tax_max) a member and its daily points (uniontreasury_carry_limit).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The coin type of the union points (E_CoinType.UNION_DKP).</summary>
        const int UnionPoints = 30;

        static Dictionary<string, string> GameConfig()
        {
            return Tables.Rows("gameconfig")[0];
        }

        void OnUnionStorePutCount(CMySelfPutInCount1943 msg)
        {
            var ret = new SMySelfPutInCount1944();
            ret.count = Role.UnionStorePuts;
            Send(1944, ret);
        }

        void OnUnionStorePointsLeft(CTodayUseDKPLimit1961 msg)
        {
            var ret = new STodayUseDKPLimit1962();
            ret.surplusValue = Math.Max(0, Tables.Int(GameConfig(), "uniontreasury_carry_limit") - Role.UnionStorePoints);
            Send(1962, ret);
        }

        void OnUnionStorePrice(CRequestTreasuryGoodsPrice1947 msg)
        {
            var ret = new STreasuryGoodsPrice1948();
            ret.price = Tables.Int(Tables.Row("itembase", msg.itemId), "auction_price");
            ret.forecastPrice = ret.price;
            Send(1948, ret);
        }

        void OnUnionStorePutaway(CPutaway1931 msg)
        {
            Dictionary<string, string> item = Tables.Row("itembase", msg.param.itemId);
            int points = item != null ? Tables.Int(item, "auction_price") * msg.param.count : 0;
            if (Role.Union == null || item == null || Tables.Int(item, "uniontreasury_sell") != 1 || msg.param.count <= 0
                || Role.Count(msg.param.itemId) < msg.param.count || Role.UnionStorePuts >= Tables.Int(GameConfig(), "uniontreasury_tax_max")
                || Role.UnionStorePoints + points > Tables.Int(GameConfig(), "uniontreasury_carry_limit"))
            {
                return;
            }
            TakeItem(msg.param.itemId, msg.param.count);
            AddCoin(UnionPoints, points);
            Role.UnionStorePuts++;
            Role.UnionStorePoints += points;
            OnUnionStorePutCount(null);
            OnUnionStorePointsLeft(null);
        }
    }
}
