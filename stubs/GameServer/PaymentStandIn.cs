// Stand-in of the payment service, which is not rebuilt: it keeps the orders the game server opens for a recharge and
// answers unpaid, so no recharge succeeds and no coins are added. Only a test's own call (SetPaid) makes it answer
// paid for the orders opened after it.
using System.Collections.Generic;

namespace GameServer
{
    public class PaymentStandIn
    {
        readonly List<string> m_ltOrders = new List<string>();
        readonly HashSet<string> m_setPaid = new HashSet<string>();
        bool m_bPaid;

        /// <summary>For tests only: the orders opened from now on are paid.</summary>
        public void SetPaid()
        {
            m_bPaid = true;
        }

        /// <summary>Opens an order for the role's recharge; gives its id.</summary>
        public string Open(int roleId, int rechargeId)
        {
            lock (m_ltOrders)
            {
                string id = roleId + "-" + rechargeId + "-" + (m_ltOrders.Count + 1);
                m_ltOrders.Add(id);
                if (m_bPaid)
                {
                    m_setPaid.Add(id);
                }
                return id;
            }
        }

        public bool IsPaid(string orderId)
        {
            lock (m_ltOrders)
            {
                return m_setPaid.Contains(orderId);
            }
        }
    }
}
