// Stand-in of the game's servers: gifts to friends. The gift window lists the role's friends (their favor with the
// role and their charm) and the gifts of the gift table's first two pages; a gift from the bag goes to the friend,
// whose charm grows by the gift's charm_receiver, the giver's by charm_giver, and their favor by friendly_degrees; the
// friend is told who gave what (1686). The friend window's gift (706) gives the same way. A gift of the other pages (not
// the intimate gifts, page 2, which give charm and favor only) is an item that the friend keeps: it reaches the friend as
// a gift mail with the giver's words (1679, and again on entering while it waits); the friend takes it with its thanks
// (1680 -> 116, 1681), which reach the giver as a mail. A role's card lists the gifts it got (1593).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The gift window's page of intimate gifts (charm and favor only); the thanks mail's title and content texts.</summary>
        const int IntimateGiftPage = 2;
        const int ThanksTitleTxt = 90218006;
        const int ThanksContentTxt = 90218007;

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
            ret.result = GiveGift(friend, Tables.Rows("gift").Find(g => Tables.Int(g, "itembase_id") == msg.giftModelId), msg.num, msg.context);
            lock (m_server.SocialLock)
            {
                ret.glamour = friend != null ? friend.Charm : 0;
                ret.firendFavor = FavorOf(msg.receiverId);
            }
            Send(1596, ret);
        }

        /// <summary>The friend window's gift of the bag to a friend (by its gift row), as the gift window's (707 false as there).</summary>
        void OnGiveFriendGift(CReqGiveGiftMsg706 msg)
        {
            Send(707, new SSendGiveGiftResultMsg707 { giftId = msg.giftId, result = GiveGift(m_server.FindRole(msg.friendId), Tables.Row("gift", msg.giftId), msg.num, "") });
        }

        /// <summary>
        /// Num of a gift (a gift row) from the bag to a friend, whose charm, the giver's and their favor grow, and who is told
        /// (1629) with the gift that it got, which leaves it no item (1686) or comes as a gift mail with the item and the giver's
        /// words; false when it is no friend or the bag holds too few.
        /// </summary>
        bool GiveGift(RoleState friend, Dictionary<string, string> gift, int num, string words)
        {
            int item = gift != null ? Tables.Int(gift, "itembase_id") : 0;
            lock (m_server.SocialLock)
            {
                if (friend == null || gift == null || !Role.Friends.Contains(friend.Info.roleId) || num <= 0 || Role.Count(item) < num)
                {
                    return false;
                }
                friend.Charm += Tables.Int(gift, "charm_receiver") * num;
                Role.Charm += Tables.Int(gift, "charm_giver") * num;
                int favor = FavorOf(friend.Info.roleId) + Tables.Int(gift, "friendly_degrees") * num;
                Role.Favor[friend.Info.roleId] = favor;
                friend.Favor[Role.Info.roleId] = favor;
                friend.GiftsGot.Add(new PresentRecord { giftId = item, num = num, senderId = Role.Info.roleId, senderName = Role.Info.roleName,
                    senderSex = Role.Info.sex, senderCarrer = Role.Info.careerId, senderLevel = Role.Info.level, senderPeakLevel = Role.Info.peakLevel,
                    titleRank = Role.HonorRank, battlePower = Role.Info.battlePower, unionName = Role.Union != null ? Role.Union.Name : "", onLine = true,
                    time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
            }
            TakeItem(item, num);
            SendToRole(friend, 1629, new SGainGiftMsg1629());
            if (Tables.Int(gift, "page_num") == IntimateGiftPage)
            {
                SendToRole(friend, 1686, new SReceivedNoneItemGiftMsg1686 { giftId = item, giftNum = num, senderName = Role.Info.roleName, sex = Role.Info.sex });
                return true;
            }
            var mail = new MailInfo { mailId = Guid.NewGuid().ToString("N"), sender = MailSenderTxt, mailCreateTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), mailDeadTime = MailDays, hasAttachment = 1, giverName = Role.Info.roleName, mailNormalContent = words ?? "" };
            mail.itemInfo.Add(ItemInfo(item, num));
            lock (friend.GiftMails)
            {
                friend.GiftMails.Add(mail);
            }
            SendToRole(friend, 1679, new SAddGiftMailMsg1679 { gift = { mail } });
            return true;
        }

        /// <summary>
        /// The gifts a role got, as its card's gift details ask for them (1593 -> 1594): each gift given, the counts of each
        /// item, and apart the gifts that the gift table shows to all (system_shows); a role the server has not is not
        /// answered.
        /// </summary>
        void OnGiftDetail(CReqGiftDetailMsg1593 msg)
        {
            RoleState role = m_server.FindRole(msg.roleId);
            if (role == null)
            {
                return;
            }
            var ret = new SResGiftDetailMsg1594 { roleId = msg.roleId };
            lock (m_server.SocialLock)
            {
                ret.records.AddRange(role.GiftsGot);
                ret.bigRecords.AddRange(role.GiftsGot.FindAll(r => Tables.Rows("gift").Exists(g => Tables.Int(g, "itembase_id") == r.giftId && Tables.Int(g, "system_shows") == 1)));
                foreach (PresentRecord got in role.GiftsGot)
                {
                    IntIntKeyVal count = ret.giftNums.Find(n => n.key == got.giftId);
                    if (count == null)
                    {
                        ret.giftNums.Add(count = new IntIntKeyVal { key = got.giftId });
                    }
                    count.value += got.num;
                }
            }
            Send(1594, ret);
        }

        /// <summary>The gifts that wait for the role to take them.</summary>
        void EnteredGiftMails()
        {
            var ret = new SAddGiftMailMsg1679 { isLogin = true };
            lock (Role.GiftMails)
            {
                ret.gift.AddRange(Role.GiftMails);
            }
            Send(1679, ret);
        }

        /// <summary>A gift mail's item goes to the bag, and the thanks go to the giver as a mail; false for a gift not waiting.</summary>
        void OnTakeGiftAndThank(CTakeGiftAndThanksMsg1680 msg)
        {
            MailInfo mail;
            lock (Role.GiftMails)
            {
                mail = Role.GiftMails.Find(m => m.mailId == msg.mailId);
                Role.GiftMails.Remove(mail);
            }
            if (mail != null)
            {
                mail.itemInfo.ForEach(item => GiveItem(item.itemModelId, item.itemCount));
                RoleState giver = m_server.FindRole(mail.giverName);
                var thanks = new MailInfo { mailId = Guid.NewGuid().ToString("N"), sender = MailSenderTxt, mailTitleId = ThanksTitleTxt, mailContentId = ThanksContentTxt, mailCreateTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), mailDeadTime = MailDays };
                thanks.mailContentParm.Add(new TxtParaDataMsg { index = 0, type = 2, context = Role.Info.roleName });
                thanks.mailContentParm.Add(new TxtParaDataMsg { index = 1, type = 2, context = msg.content });
                if (giver != null)
                {
                    lock (giver.Mails)
                    {
                        giver.Mails.Add(thanks);
                    }
                    SendToRole(giver, 256, new SAddMailMsg256 { mailinfo = thanks });
                }
            }
            Send(1681, new STakeGiftAndThanksResult1681 { result = mail != null, mailId = msg.mailId });
        }
    }
}
