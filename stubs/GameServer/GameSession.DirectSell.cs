// Stand-in of the game's servers: the operate-activity window's direct purchase page (its activity of form 126 in the
// operator's table), the operator's one pack below. A pack is bought through its recharge: the server names the
// recharge (10003), the client pays it through the payment stand-in (unpaid unless a test's own call pays); paid, the
// pack's items go to the bag and its count rises (10004), up to its most.
using System;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The packs: id, name, its recharge (whose rmb is its price), how often a role buys it (refresh type 1: counted), items.</summary>
        static readonly (int Id, string Name, int RechargeId, int MaxBuys, string Items)[] s_directSells =
        {
            (1, "Potion pack", 96000235, 1, "30100001:5"),
        };

        DirectSellInfo DirectSell(int index)
        {
            var pack = s_directSells[index];
            int bought;
            Role.DirectSellsBought.TryGetValue(pack.Id, out bought);
            var info = new DirectSellInfo { id = pack.Id, name = pack.Name, price = Tables.Row("recharge", pack.RechargeId)["rmb"], refreshType = 1, maxBuyTime = pack.MaxBuys, currBuyTime = bought, sort = index + 1 };
            foreach (int[] item in Tables.Costs(pack.Items))
            {
                info.itemList.Add(new openBoxItem { itemId = item[0], num = item[1] });
            }
            return info;
        }

        void OnDirectSells(CGetDirectSellInfoMsg10000 msg)
        {
            var ret = new SSendDirectSellInfoMsg10001();
            for (int i = 0; i < s_directSells.Length; i++)
            {
                ret.infos.Add(DirectSell(i));
            }
            Send(10001, ret);
        }

        /// <summary>A pack the role may still buy: its recharge (10003 true); bought out or unknown, false.</summary>
        void OnBuyDirectSell(CBuyDirectSellMsg10002 msg)
        {
            int index = Array.FindIndex(s_directSells, p => p.Id == msg.id);
            var ret = new SBuyDirectSellResultMsg10003();
            if (index >= 0 && DirectSell(index).currBuyTime < s_directSells[index].MaxBuys)
            {
                ret.result = true;
                ret.rechargeId = s_directSells[index].RechargeId;
            }
            Send(10003, ret);
        }

        /// <summary>A paid recharge of a pack: its items to the bag, one buy more (10004).</summary>
        void DirectSellPaid(int rechargeId)
        {
            int index = Array.FindIndex(s_directSells, p => p.RechargeId == rechargeId);
            if (index >= 0 && DirectSell(index).currBuyTime < s_directSells[index].MaxBuys)
            {
                Role.DirectSellsBought[s_directSells[index].Id] = DirectSell(index).currBuyTime + 1;
                GiveItems(s_directSells[index].Items);
                Send(10004, new SUpdateDirectSellMsg10004 { info = DirectSell(index) });
            }
        }
    }
}
