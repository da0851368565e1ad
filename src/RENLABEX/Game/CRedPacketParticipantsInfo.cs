/*
 * Holds one red packet participant entry built from a network message: the group id, the amount
 * received and the group name. Whether it is the best draw is set from outside.
 */
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 红包群信息
    /// </summary>
    public class CRedPacketParticipantsInfo
    {
        /// <summary>
        /// These defaults are always replaced by the constructor.
        /// </summary>
        private int m_iPartId = 1;              // 群ID
        private int m_iMoney = 2;               // 领取的红包金额
        private string m_sPartName = "";        // 群名字
        private bool m_bIsOptimal = false;      // 是否运气王

        public int PartId { get { return m_iPartId; } }

        public int Money { get { return m_iMoney; } }

        public string PartName { get { return m_sPartName; } }

        /// <summary>
        /// Not part of the message, so it stays false until a caller sets it.
        /// </summary>
        public bool bIsOptimal 
        {
            get
            {
                return m_bIsOptimal;
            }
            set
            {
                m_bIsOptimal = value;
            }
        }
        

        public CRedPacketParticipantsInfo(message.RedPacketParticipantsInfo aRedPacketParticipantsInfo)
        {
            m_iPartId = aRedPacketParticipantsInfo.partId;
            m_iMoney = aRedPacketParticipantsInfo.money;
            m_sPartName = aRedPacketParticipantsInfo.partName;
        }
    }
}
