// Stand-in of the game's servers: the fashion buy (an operating activity of the function row 79000237): goods bought
// with Jade, whose Jade comes back to be taken some days after the purchase. It runs for a week from the server's start
// (as the other offers); its goods are the server's own, below.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The fashion buy's goods: id, Jade price (and Jade back), item, count, battle power shown.</summary>
        static readonly int[,] s_fashionBuys = { { 1, 60, 51000002, 3, 120 }, { 2, 300, 53000001, 1, 300 } };
        static readonly string[] s_fashionBuyTabs = { "Traveller's pack", "Hero's pack" };
        /// <summary>The days after its purchase when a good's Jade can be taken back.</summary>
        const int FashionBuyBackDays = 7;

        /// <summary>A good's state as the window reads it: not bought (0), its days counting (1), its Jade to take (2), taken (3); and the days left.</summary>
        int FashionBuyState(int id, out int lastDay)
        {
            int boughtOn;
            lastDay = FashionBuyBackDays;
            if (!Role.FashionBuys.TryGetValue(id, out boughtOn))
            {
                return 0;
            }
            if (boughtOn < 0)
            {
                lastDay = 0;
                return 3;
            }
            lastDay = Math.Max(0, FashionBuyBackDays - (int)(DateTime.Today - DateTime.ParseExact(boughtOn.ToString(), "yyyyMMdd", null)).TotalDays);
            return lastDay > 0 ? 1 : 2;
        }

        void OnFashionBuyList(CRequestFashionBuyMsg2459 msg)
        {
            var ret = new SResponseFashionBuyMsg2460();
            for (int i = 0; i < s_fashionBuys.GetLength(0); i++)
            {
                int lastDay;
                var good = new FashionBuyInfo { fashionBuyId = s_fashionBuys[i, 0], tabTxt = s_fashionBuyTabs[i], powerShow = s_fashionBuys[i, 4] };
                good.costItem = new ItemInfo { itemModelId = RoleState.JadeItem, itemNum = s_fashionBuys[i, 1] };
                good.sellItems.Add(new ItemInfo { itemModelId = s_fashionBuys[i, 2], itemNum = s_fashionBuys[i, 3] });
                good.returnTxt = s_fashionBuys[i, 1] + " Jade back in {0} days";
                good.buttonTxt = "{0} days left";
                good.modelIdStr = "0";
                good.displayNameUrl = good.messageUrl = good.titleUrl = "";
                good.buyState = FashionBuyState(good.fashionBuyId, out lastDay);
                good.lastDay = lastDay;
                good.endTime = (int)s_activitiesEnd;
                ret.fashionBuyList.Add(good);
            }
            Send(2460, ret);
        }

        /// <summary>
        /// A good bought (type 1) for its Jade, which the role has: the Jade is taken (189), the goods go to the bag (116)
        /// and its days count; its Jade taken back (type 2) once they have passed. The new state goes out as 2462.
        /// </summary>
        void OnFashionBuy(CBuyFashionOnFashionBuyActMsg2461 msg)
        {
            for (int i = 0; i < s_fashionBuys.GetLength(0); i++)
            {
                if (s_fashionBuys[i, 0] != msg.fashionBuyId)
                {
                    continue;
                }
                int lastDay;
                int state = FashionBuyState(msg.fashionBuyId, out lastDay);
                if (msg.buyType == 1 && state == 0 && Role.Coin(Jade) >= s_fashionBuys[i, 1])
                {
                    AddCoin(Jade, -s_fashionBuys[i, 1]);
                    GiveItem(s_fashionBuys[i, 2], s_fashionBuys[i, 3]);
                    Role.FashionBuys[msg.fashionBuyId] = Today();
                }
                else if (msg.buyType == 2 && state == 2)
                {
                    AddCoin(Jade, s_fashionBuys[i, 1]);
                    Role.FashionBuys[msg.fashionBuyId] = -1;
                }
                else
                {
                    return;
                }
                state = FashionBuyState(msg.fashionBuyId, out lastDay);
                Send(2462, new SFashionBuyActbuyStateUpdateMsg2462 { fashionBuyId = msg.fashionBuyId, buyState = state, lastDay = lastDay });
            }
        }
    }
}
