// Stand-in of the game's servers: the recharge window's goods (the recharge table) and its orders, which go to the
// payment service (PaymentStandIn, answering unpaid); a paid order gives the row's Jade and VIP experience. The VIP gifts
// (the vip table's vip_gift, for its vip_gift_price Gold) are bought once each by a role of their VIP level.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnOpenRecharge(COpenRechargeUIMsg1177 msg)
        {
            // The recharges the role paid have used their first-recharge doubles; the VIP gifts it bought.
            var ret = new SRechargeInfoMsg1178();
            ret.doubleList.AddRange(Role.RechargesPaid);
            ret.boughtVIPPackage.AddRange(Role.VipGiftsBought);
            Send(1178, ret);
        }

        /// <summary>The role's VIP level: past each vip row whose vip_exp its experience reached.</summary>
        int VipLevel()
        {
            int level = 0;
            foreach (Dictionary<string, string> vip in Tables.Rows("vip"))
            {
                // A row's vip_exp is the experience that passes its level.
                if (Role.VipExp >= Tables.Int(vip, "vip_exp") && Tables.Int(vip, "viplevel") >= level)
                {
                    level = Tables.Int(vip, "viplevel") + 1;
                }
            }
            return level;
        }

        /// <summary>A VIP gift (a vip row) not bought yet, for a role of its VIP level with its price in Gold: bought (1180 true).</summary>
        void OnBuyVipGift(CBuyVIPPackageMsg1179 msg)
        {
            Dictionary<string, string> row = Tables.Row("vip", msg.id);
            int price = row == null ? 0 : Tables.Int(row, "vip_gift_price");
            var ret = new SBuyVIPPackageResultMsg1180 { id = msg.id };
            if (row != null && VipLevel() >= Tables.Int(row, "viplevel") && !Role.VipGiftsBought.Contains(msg.id) && Role.Coin(Gold) >= price)
            {
                AddCoin(Gold, -price);
                Role.VipGiftsBought.Add(msg.id);
                GiveItems(row["vip_gift"]);
                ret.result = true;
            }
            Send(1180, ret);
        }

        void OnRecharge(CRoleRechargeMsg1075 msg)
        {
            Dictionary<string, string> row = Tables.Row("recharge", msg.rechargeId);
            if (Role == null || row == null)
            {
                return;
            }
            int jade = Tables.Int(row, "gain_jade");
            int rmb = Tables.Int(row, "rmb");
            string order = m_server.Payments.Open(Role.Info.roleId, msg.rechargeId);
            Send(1076, new SRoleRechargeResultMsg1076 { orderId = order, rechargeId = msg.rechargeId, rechargeRatio = rmb > 0 ? jade / rmb : 0 });
            if (!m_server.Payments.IsPaid(order))
            {
                return;
            }
            AddCoin(Jade, jade);
            Role.RechargesPaid.Add(msg.rechargeId);
            Role.VipExp += Tables.Int(row, "gain_vipexp");
            Send(1181, new SVIPExpRefreshMsg1181 { exp = Role.VipExp, level = VipLevel() });
            SendVipDailyReward();
            GrowthCardPaid(msg);
            TombMasterPaid(msg.rechargeId);
            DirectSellPaid(msg.rechargeId);
            Send(1197, new SRechargeSuccessMsg1197 { modelId = msg.rechargeId });
            Paid(msg.rechargeId, jade);
        }
    }
}
