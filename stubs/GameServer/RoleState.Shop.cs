// Stand-in of the game's servers: the coins and VIP experience of a role.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>Coins by E_CoinType value (Gold 1, Silver 2, Jade 3, Physical 4: the stamina, the union war's inside currency 35, its personal currency 37); a new role starts with these.</summary>
        public readonly Dictionary<int, int> Coins = new Dictionary<int, int> { { 1, 1000 }, { 2, 5000 }, { 3, 100 }, { 4, RoleMaxPhysical }, { 35, 200 }, { 37, 200 } };
        /// <summary>The VIP experience that paid recharges gave.</summary>
        public int VipExp;
        /// <summary>The VIP gifts the role bought, by vip row id.</summary>
        public readonly List<int> VipGiftsBought = new List<int>();
        /// <summary>The day (Today) the role last took its VIP level's daily reward.</summary>
        public int VipRewardOn;
        /// <summary>The shop's and mall's goods the role bought: each purchase's row of the shop or mall table, its day (Today), its week and its count.</summary>
        public readonly List<int[]> GoodsBought = new List<int[]>();

        public int Coin(int coinType)
        {
            int num;
            return Coins.TryGetValue(coinType, out num) ? num : 0;
        }
    }
}
