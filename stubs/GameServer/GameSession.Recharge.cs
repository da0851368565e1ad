// Stand-in of the game's servers: the recharge window's goods (the recharge table) and its orders, which go to the
// payment service (PaymentStandIn, answering unpaid); a paid order gives the row's Jade and VIP experience.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnOpenRecharge(COpenRechargeUIMsg1177 msg)
        {
            // The recharges the role paid have used their first-recharge doubles; no VIP package is bought here.
            var ret = new SRechargeInfoMsg1178();
            ret.doubleList.AddRange(Role.RechargesPaid);
            Send(1178, ret);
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
            int level = 0;
            foreach (Dictionary<string, string> vip in Tables.Rows("vip"))
            {
                // A row's vip_exp is the experience that passes its level.
                if (Role.VipExp >= Tables.Int(vip, "vip_exp") && Tables.Int(vip, "viplevel") >= level)
                {
                    level = Tables.Int(vip, "viplevel") + 1;
                }
            }
            Send(1181, new SVIPExpRefreshMsg1181 { exp = Role.VipExp, level = level });
            Send(1197, new SRechargeSuccessMsg1197 { modelId = msg.rechargeId });
            Paid(msg.rechargeId, jade);
        }
    }
}
