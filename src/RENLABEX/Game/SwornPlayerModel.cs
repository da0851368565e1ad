/*
 * Describes one player in a sworn group or ceremony, filled from a member message by the
 * constructor and by UpdateParam. It carries two read-once flags, FirstLoad and SetOrder, each of
 * which reports true a single time after being raised. It also caches the RoleBase entry for the
 * player's career.
 */
using LiteExtra;
using message;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 结拜玩家信息
    /// </summary>
    public class SwornPlayerModel
    {
        /// <summary>
        /// 角色Id
        /// </summary>
        public int nRoleId;
        /// <summary>
        /// 角色名字
        /// </summary>
        public string strRoleName;
        /// <summary>
        /// 角色性别
        /// </summary>
        public E_Sex eRoleSex;

        /// <summary>
        /// 角色职业
        /// </summary>
        public int nCareerId;
        /// <summary>
        /// 结拜顺序
        /// </summary>
        public int nSwornRanking;
        /// <summary>
        /// 称号
        /// </summary>
        public string strTitle;
        /// <summary>
        /// 等级
        /// </summary>
        public int nLevel;
        /// <summary>
        /// 巅峰等级
        /// </summary>
        public int nPeakLevel;

        /// <summary>
        /// 加入结拜的顺序
        /// </summary>
        public int nJoinIndex;

        //战盟荣耀等级
        private int nHonor;
        public int Honor
        {
            get { return nHonor; }
        }

        public bool BHasSwornRanking
        {
            // A ranking of 0 means no sworn order has been assigned yet.
            get { return nSwornRanking != 0; }
        }

        private bool bFirstLoad = false;
        public bool FirstLoad
        {
            // Reading resets the flag, so only the first read after construction with bFristLoad
            // true returns true, and later reads return false.
            get
            {
                if (bFirstLoad)
                {
                    bFirstLoad = false;
                    return true;
                }
                return bFirstLoad;
            }
            private set { bFirstLoad = value; }
        }

        private bool bSetOrder = false;
        public bool SetOrder
        {
            // Raised by SetRanking and, like FirstLoad, cleared by the first read that returns
            // true.
            get
            {
                if (bSetOrder)
                {
                    bSetOrder = false;
                    return true;
                }
                return bSetOrder;
            }
            private set { bSetOrder = value; }
        }

        RENLABEX.Data.RoleBase aData;
        public RENLABEX.Data.RoleBase Template
        {
            get
            {
                // Looked up by nCareerId; a missing entry leaves the cache null, and the lookup is
                // retried on the next read.
                if (aData == null)
                {
                    AData<RENLABEX.Data.RoleBase>.Dict.TryGetValue(nCareerId, out aData);
                }

                return aData;
            }
        }

        public SwornPlayerModel(SwornMemberSimpleInfo msgInfo, bool bFristLoad = false)
        {
            // The role id is set only here and UpdateParam never changes it, so a model stays
            // bound to one role.
            nRoleId = msgInfo.roleId;
            FirstLoad = bFristLoad;
            UpdateParam(msgInfo);
        }

        /// <summary>
        /// 以结拜成员信息更新结拜玩家信息
        /// </summary>
        /// <param name="msgInfo"></param>
        public void UpdateParam(SwornMemberSimpleInfo msgInfo)
        {
            strRoleName = msgInfo.roleName;
            eRoleSex = (E_Sex)msgInfo.roleSex;
            nCareerId = msgInfo.careerId;
            // The RoleBase cache is cleared because the career may have changed, which forces
            // Template to look it up again.
            aData = null;
            nSwornRanking = msgInfo.swornOrder;
            nLevel = msgInfo.level;
            nPeakLevel = msgInfo.peaklevel;
            strTitle = msgInfo.swornTitle;
            nJoinIndex = msgInfo.joinSwornSerialNum;
            nHonor = msgInfo.powerRankLevel;
        }


        /// <summary>
        /// 根据结拜顺序获取
        /// </summary>
        /// <returns></returns>
        public string GetSwornStatus()
        {
            if (nSwornRanking == 0) return "";
            // Uses the same text id mapping as SwornCreateModel.GetNowSortPlayerPost: ranking 1
            // maps to the base id, and ranking 0 returns an empty string.
            return CTools.GetTextByStrID(90095772 + nSwornRanking - 1);
        }


        public void SetRanking(int orderId)
        {
            nSwornRanking = orderId;
            bSetOrder = true;
        }
    }
}
