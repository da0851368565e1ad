// Stand-in of the game's servers: the union's exchange (its pawnshop): a member pawns an equipment of union_exchange
// (row id: 28000000 + the item) for its deposit_price in exchange tokens (itembase 50000207, coin 34) and takes one out
// for its exchange_price; the goods the members pawned, a page at a time, and the log of the pawns (pattern 1) and takes
// (2); and the chairman's rules (the lowest equipment grade it takes, the lowest member job that may take from it), which
// the chairman changes.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionExchangeGoods(CPullUnionExchangeGoods2205 msg)
        {
            if (Role.Union == null)
            {
                return;
            }
            // One page of them all.
            var ret = new SPullUnionExchangeGoods2206();
            lock (m_server.SocialLock)
            {
                foreach (EquipItemInfo equip in Role.Union.ExchangeGoods)
                {
                    var goods = new GoodsParameterMsg();
                    goods.itemId = equip.itemModelId;
                    goods.count = 1;
                    goods.serverId = equip.equipId;
                    goods.source = "";
                    goods.equipItemInfos = equip;
                    ret.goodsParameter.Add(goods);
                }
            }
            Send(2206, ret);
        }

        void OnUnionExchangeRules(CModifyRules2213 msg)
        {
            // type 1 changes them (the chairman's), 2 asks for them.
            var ret = new SModifyRules2214();
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union == null)
                {
                    return;
                }
                if (msg.type == 1 && union.Members[0] == Role)
                {
                    union.ExchangeRules[0] = msg.rule_1;
                    union.ExchangeRules[1] = msg.rule_2;
                }
                ret.rule_1 = union.ExchangeRules[0];
                ret.rule_2 = union.ExchangeRules[1];
            }
            Send(2214, ret);
        }

        /// <summary>The coin type of the exchange's tokens (E_CoinType.UnionExchange).</summary>
        const int ExchangeTokens = 34;

        void OnUnionExchangePawn(CPawnGoods2209 msg)
        {
            // type 1 pawns an equipment of the bag; 2 takes one of the exchange's into the bag for its exchange_price.
            Dictionary<string, string> row = Tables.Row("union_exchange", 28000000 + msg.itemId);
            EquipItemInfo equip = Role.FindEquip(msg.equipId);
            var ret = new SPawnGoods2210();
            ret.type = msg.type;
            ret.itemId = msg.itemId;
            ret.equipId = msg.equipId;
            lock (m_server.SocialLock)
            {
                if (msg.type == 1 && Role.Union != null && row != null && equip != null && equip.postion == 0)
                {
                    Role.Equips.Remove(equip);
                    Role.Union.ExchangeGoods.Add(equip);
                    ret.result = true;
                }
                else if (msg.type == 2 && Role.Union != null && row != null)
                {
                    equip = Role.Union.ExchangeGoods.Find(e => e.equipId == msg.equipId);
                    if (equip != null && Role.Coin(ExchangeTokens) >= ExchangePrice(row, "exchange_price"))
                    {
                        Role.Union.ExchangeGoods.Remove(equip);
                        Role.Equips.Add(equip);
                        ret.result = true;
                    }
                }
                if (ret.result)
                {
                    Role.Union.ExchangeLog.Add(LogOf(new TreasuryLot { ItemId = msg.itemId, Price = ExchangePrice(row, msg.type == 1 ? "deposit_price" : "exchange_price") }, 1, msg.type));
                }
            }
            if (ret.result && msg.type == 1)
            {
                var del = new SDelEquipResult123();
                del.itemModelId = equip.itemModelId;
                del.equipId = equip.equipId;
                del.bagType = RoleState.EquipBag;
                Send(123, del);
                AddCoin(ExchangeTokens, ExchangePrice(row, "deposit_price"));
            }
            else if (ret.result)
            {
                var add = new SAddEquipResult118();
                add.equipInfo = equip;
                add.bagType = RoleState.EquipBag;
                Send(118, add);
                AddCoin(ExchangeTokens, -ExchangePrice(row, "exchange_price"));
            }
            Send(2210, ret);
        }

        /// <summary>The exchange's log from the index on (the client asks from the count of lines it holds).</summary>
        void OnUnionExchangeLog(CPullExchangeLog2207 msg)
        {
            var ret = new SUnionExchangeLog2208();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null && msg.index >= 0 && msg.index < Role.Union.ExchangeLog.Count)
                {
                    ret.log.AddRange(Role.Union.ExchangeLog.GetRange(msg.index, Role.Union.ExchangeLog.Count - msg.index));
                }
            }
            Send(2208, ret);
        }

        /// <summary>The row's first price of the column (an equipment not broken through).</summary>
        static int ExchangePrice(Dictionary<string, string> row, string column)
        {
            return int.Parse(row[column].Split(',')[0]);
        }
    }
}
