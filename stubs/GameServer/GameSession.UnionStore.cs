// Stand-in of the game's servers: the union's treasury (its store): a member puts in goods of the bag that itembase lets
// into it (uniontreasury_sell), each for its auction_price in union points (DKP, coin 30), up to gameconfig's count
// (uniontreasury_tax_max) a member and its daily points (uniontreasury_carry_limit); the members take goods out for
// their price in points, and the one who put them in takes them back; the treasury lists them (one tab of all), a
// member's own, and its log. A member's places are its lots in the treasury: one taken back or out frees its place.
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
            ret.count = StorePlaces();
            Send(1944, ret);
        }

        /// <summary>The role's lots in its union's treasury (the own goods' list, whose length its window shows as the places).</summary>
        int StorePlaces()
        {
            lock (m_server.SocialLock)
            {
                return Role.Union != null ? Role.Union.Treasury.FindAll(lot => lot.Owner == Role).Count : 0;
            }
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
                || Role.Count(msg.param.itemId) < msg.param.count || StorePlaces() >= Tables.Int(GameConfig(), "uniontreasury_tax_max")
                || Role.UnionStorePoints + points > Tables.Int(GameConfig(), "uniontreasury_carry_limit"))
            {
                return;
            }
            TakeItem(msg.param.itemId, msg.param.count);
            AddCoin(UnionPoints, points);
            Role.UnionStorePoints += points;
            lock (m_server.SocialLock)
            {
                var lot = new TreasuryLot();
                lot.Id = Role.Union.TreasuryLog.Count + "-" + Role.Info.roleId;
                lot.ItemId = msg.param.itemId;
                lot.Count = msg.param.count;
                lot.Price = points / msg.param.count;
                lot.Owner = Role;
                Role.Union.Treasury.Add(lot);
                Role.Union.TreasuryLog.Add(LogOf(lot, lot.Count, 1));
            }
            OnUnionStorePutCount(null);
            OnUnionStorePointsLeft(null);
        }

        static GoodsParameterMsg GoodsOf(TreasuryLot lot, RoleState role)
        {
            var goods = new GoodsParameterMsg();
            goods.itemId = lot.ItemId;
            goods.count = lot.Count;
            goods.price = lot.Price;
            goods.serverId = lot.Id;
            goods.myself = lot.Owner == role;
            goods.source = "";
            return goods;
        }

        /// <summary>A line of the treasury's log: pattern 1 a put, 2 a take.</summary>
        UnionTreasuryLog LogOf(TreasuryLot lot, int count, int pattern)
        {
            var log = new UnionTreasuryLog();
            log.pattern = pattern.ToString();
            log.operatorName = Role.Info.roleName;
            log.logTime = DateTime.Now.ToString("HH:mm");
            log.itemName = Tables.Row("txtdata", Tables.Int(Tables.Row("itembase", lot.ItemId), "name_id"))["txt"];
            log.count = count;
            log.DKP = lot.Price * count;
            return log;
        }

        void OnUnionTreasuryTabs(CTreasuryTabType1941 msg)
        {
            var ret = new STreasuryTabType1942();
            var all = new TreasuryTabTypeType();
            all.tabName = "All";
            ret.types.Add(all);
            Send(1942, ret);
        }

        void OnUnionTreasuryGoods(CPullUnionTreasury1929 msg)
        {
            var ret = new SPullUnionTreasury1930();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    ret.parameter.AddRange(Role.Union.Treasury.ConvertAll(lot => GoodsOf(lot, Role)));
                }
            }
            Send(1930, ret);
        }

        void OnUnionTreasuryOwnGoods(CMyselfRecord1937 msg)
        {
            var ret = new SMyselfRecord1938();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    ret.info.AddRange(Role.Union.Treasury.FindAll(lot => lot.Owner == Role).ConvertAll(lot => GoodsOf(lot, Role)));
                }
            }
            Send(1938, ret);
        }

        void OnUnionTreasuryLog(CUnionTreasuryLog1939 msg)
        {
            var ret = new SUnionTreasuryLog1940();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null && msg.index == 0)
                {
                    ret.log.AddRange(Role.Union.TreasuryLog);
                }
            }
            Send(1940, ret);
        }

        /// <summary>A member takes back goods of its own (1935): they leave the treasury for its bag; its list gets the count left (1946).</summary>
        void OnUnionTreasuryRecall(CRecall1935 msg)
        {
            TreasuryLot lot;
            lock (m_server.SocialLock)
            {
                lot = Role.Union != null ? Role.Union.Treasury.Find(l => l.Id == msg.param.serverId && l.Owner == Role) : null;
                if (lot == null || msg.param.count <= 0 || msg.param.count > lot.Count)
                {
                    return;
                }
                lot.Count -= msg.param.count;
                if (lot.Count == 0)
                {
                    Role.Union.Treasury.Remove(lot);
                }
            }
            GiveItem(lot.ItemId, msg.param.count);
            Send(1946, new SUpdateGoodsParameter1946 { serverId = lot.Id, count = lot.Count });
        }

        void OnUnionTreasuryTake(CExchange1933 msg)
        {
            TreasuryLot lot;
            lock (m_server.SocialLock)
            {
                lot = Role.Union != null ? Role.Union.Treasury.Find(l => l.Id == msg.serverId) : null;
                if (lot == null || msg.count <= 0 || msg.count > lot.Count || Role.Coin(UnionPoints) < lot.Price * msg.count)
                {
                    return;
                }
                lot.Count -= msg.count;
                if (lot.Count == 0)
                {
                    Role.Union.Treasury.Remove(lot);
                }
                Role.Union.TreasuryLog.Add(LogOf(lot, msg.count, 2));
            }
            AddCoin(UnionPoints, -lot.Price * msg.count);
            GiveItem(lot.ItemId, msg.count);
            var ret = new SExchange1934();
            ret.count = msg.count;
            ret.serverId = msg.serverId;
            Send(1934, ret);
        }
    }
}
