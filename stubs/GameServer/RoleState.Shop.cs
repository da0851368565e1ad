// Stand-in of the game's servers: the coins, VIP experience and bag goods of a role as the shop, mall, market and
// recharge answers need them.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Coins by E_CoinType value (Gold 1, Silver 2, Jade 3); a new role starts with these.</summary>
        public readonly Dictionary<int, int> Coins = new Dictionary<int, int> { { 1, 1000 }, { 2, 5000 }, { 3, 100 } };
        /// <summary>The VIP experience that paid recharges gave.</summary>
        public int VipExp;
        /// <summary>The goods in the role's normal bag (bag type 1): item model id to count.</summary>
        public readonly Dictionary<int, int> Goods = new Dictionary<int, int>();

        public int Coin(int coinType)
        {
            int num;
            return Coins.TryGetValue(coinType, out num) ? num : 0;
        }

        public void AddGoods(int itemId, int count)
        {
            int num;
            Goods.TryGetValue(itemId, out num);
            Goods[itemId] = num + count;
        }
    }
}
