// Stand-in of the game's servers: what the shop, mall, market and recharge answers keep of a role beyond its bag and
// coins (RoleState.Bag): its Jade, the Gold a new role gets for the market, the VIP experience of paid recharges.
namespace GameServer
{
    public partial class RoleState
    {
        public int Jade = 100;
        /// <summary>The VIP experience that paid recharges gave.</summary>
        public int VipExp;
        bool m_bShopGoldGiven;

        /// <summary>A new role's Gold, once: what the market is paid in.</summary>
        public bool GiveNewRoleGold()
        {
            if (m_bShopGoldGiven)
            {
                return false;
            }
            m_bShopGoldGiven = true;
            Gold += 1000;
            return true;
        }

        /// <summary>Takes count of the item from the bag; false when the bag has fewer.</summary>
        public bool TakeItems(int itemId, int count)
        {
            int num;
            if (count <= 0 || !Items.TryGetValue(itemId, out num) || num < count)
            {
                return false;
            }
            if (num == count)
            {
                Items.Remove(itemId);
            }
            else
            {
                Items[itemId] = num - count;
            }
            return true;
        }

        public void AddGoods(int itemId, int count)
        {
            int num;
            Items.TryGetValue(itemId, out num);
            Items[itemId] = num + count;
        }
    }
}
