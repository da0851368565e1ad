// Stand-in of the game's servers: gifts to friends. The gift window lists the role's friends (their favor with the
// role and their charm) and the gifts of the gift table's first two pages; a gift from the bag goes to the friend,
// whose charm grows by the gift's charm_receiver, the giver's by charm_giver, and their favor by friendly_degrees.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        int FavorOf(int friendId)
        {
            int favor;
            Role.Favor.TryGetValue(friendId, out favor);
            return favor;
        }

        void OnGiftPanel(COpenGiveAsPresentPanelMsg1630 msg)
        {
            var ret = new SGiveAsPresentPanelInfoMsg1631();
            lock (m_server.SocialLock)
            {
                foreach (int id in Role.Friends)
                {
                    RoleState friend = m_server.FindRole(id);
                    FriendData data = FriendDataOf(friend);
                    data.favor = FavorOf(id);
                    data.glamour = friend.Charm;
                    ret.friendData.Add(data);
                }
            }
            foreach (Dictionary<string, string> gift in Tables.Rows("gift"))
            {
                int page = Tables.Int(gift, "page_num");
                Dictionary<string, string> shop = Tables.Row("shop", Tables.Int(gift, "shop_id"));
                int price = shop != null ? Tables.Int(shop, "price") : 0;
                var item = new ShopItemData { dataId = Tables.Int(gift, "shop_id"), itemId = Tables.Int(gift, "itembase_id"), baseValue = price, discountValue = price, daySellNum = -1, weekSellNum = -1, totalNum = -1 };
                if (page == 1)
                {
                    ret.fashionItem.Add(item);
                }
                else if (page == 2)
                {
                    ret.friendItem.Add(item);
                }
            }
            Send(1631, ret);
        }

        /// <summary>Gifts of the bag to a friend (result false when it is no friend or the bag holds too few).</summary>
        void OnGiveGift(CGiveAsPresentMsg1595 msg)
        {
            var ret = new SGiveAsPresentResultMsg1596();
            ret.receiverId = msg.receiverId;
            RoleState friend = m_server.FindRole(msg.receiverId);
            Dictionary<string, string> gift = Tables.Rows("gift").Find(g => Tables.Int(g, "itembase_id") == msg.giftModelId);
            lock (m_server.SocialLock)
            {
                ret.result = friend != null && gift != null && Role.Friends.Contains(msg.receiverId) && msg.num > 0 && Role.Count(msg.giftModelId) >= msg.num;
                if (ret.result)
                {
                    friend.Charm += Tables.Int(gift, "charm_receiver") * msg.num;
                    Role.Charm += Tables.Int(gift, "charm_giver") * msg.num;
                    int favor = FavorOf(msg.receiverId) + Tables.Int(gift, "friendly_degrees") * msg.num;
                    Role.Favor[msg.receiverId] = favor;
                    friend.Favor[Role.Info.roleId] = favor;
                }
                ret.glamour = friend != null ? friend.Charm : 0;
                ret.firendFavor = FavorOf(msg.receiverId);
            }
            if (ret.result)
            {
                TakeItem(msg.giftModelId, msg.num);
            }
            Send(1596, ret);
            if (ret.result)
            {
                SendToRole(friend, 1629, new SGainGiftMsg1629());
            }
        }
    }
}
