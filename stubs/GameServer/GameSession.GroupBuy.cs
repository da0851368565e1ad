// Stand-in of the game's servers: the operate-activity window's group buy page (its activity of form 124 in the
// operator's table), the operator's one group buy below. The more all roles bought of it, the lower its price (its
// discount tiers "bought:tenths of the price"); each role buys up to its most, for Silver.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The group buys: id, name, items, price "currency item:price", stock (-1 none), a role's most, discounts.</summary>
        static readonly GroupBuyData[] s_groupBuys =
        {
            new GroupBuyData { id = 1, name = "Potion bundle", icon = "0", reward = "30100001:1", initialParice = "50000001:2000",
                maxGiftBags = -1, maxPurchase = 5, discountParam = "0:0,10:8", quality = 1 },
        };

        /// <summary>The group buy's counts (all roles' and the role's) and its price for the count all roles bought.</summary>
        PlayerGroupBuyData GroupBuyState(GroupBuyData buy)
        {
            int total, own;
            lock (m_server.SocialLock)
            {
                m_server.GroupBuys.TryGetValue(buy.id, out total);
            }
            Role.GroupBuys.TryGetValue(buy.id, out own);
            int tenths = 10;
            foreach (int[] tier in Tables.Costs(buy.discountParam))
            {
                if (total >= tier[0] && tier[1] > 0)
                {
                    tenths = tier[1];
                }
            }
            return new PlayerGroupBuyData { totalBuy = total, playerBuy = own, nowPrice = Tables.Costs(buy.initialParice)[0][1] * tenths / 10 };
        }

        void OnGroupBuys(CReqNowGroupBuyList1761 msg)
        {
            var ret = new SRspNowGroupBuyList1762();
            foreach (GroupBuyData buy in s_groupBuys)
            {
                ret.groupBuyInfo.Add(new GroupBuyInfo { data = buy, playerData = GroupBuyState(buy) });
            }
            Send(1762, ret);
        }

        /// <summary>
        /// Bought (1764 rst 0, the counts after): the price of each from the role's Silver, the items to the bag, counted for
        /// the role and for all; more than the role's most left or too little Silver: refused (rst 2).
        /// </summary>
        void OnGroupBuy(CReqGroupBuy1763 msg)
        {
            GroupBuyData buy = Array.Find(s_groupBuys, b => b.id == msg.id);
            var ret = new SRspGroupBuy1764 { id = msg.id, rst = 2 };
            if (buy != null)
            {
                PlayerGroupBuyData state = GroupBuyState(buy);
                int coin = Tables.Int(Tables.Row("itembase", Tables.Costs(buy.initialParice)[0][0]), "subtype");
                if (msg.num > 0 && state.playerBuy + msg.num <= buy.maxPurchase && Role.Coin(coin) >= state.nowPrice * msg.num)
                {
                    AddCoin(coin, -state.nowPrice * msg.num);
                    Role.GroupBuys[buy.id] = state.playerBuy + msg.num;
                    lock (m_server.SocialLock)
                    {
                        m_server.GroupBuys[buy.id] = state.totalBuy + msg.num;
                    }
                    foreach (int[] item in Tables.Costs(buy.reward))
                    {
                        GiveItem(item[0], item[1] * msg.num);
                    }
                    ret.rst = 0;
                }
                ret.playerData = GroupBuyState(buy);
            }
            Send(1764, ret);
        }
    }
}
