/*
 * Converts the server's end-of-union-battle reward message into client-side results. These are
 * every ranked player, the subset from the player's own union, the MVP, top-scorer and top-killer
 * entries, and the reward items. Everything is built once in the constructor. It reads the own
 * union id and role id from the game master, so the union-war battle info must already be set when
 * the message is handled.
 */
using RENLABEX.Game;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UnionBattleEndInfo
    {
        private int m_nWinUnionId = 0;
        private List<CUnionWarPlayerRankInfo> m_ltAllRankList;//战场所有玩家排行列表
        private List<CUnionWarPlayerRankInfo> m_ltOwnerRankList;//自己公会玩家排行列表
        private CUnionWarPlayerRankInfo m_aMvpInfo;
        private CUnionWarPlayerRankInfo m_aMaxPointInfo;
        private CUnionWarPlayerRankInfo m_aMaxKillInfo;
        private List<CItemInfo> m_aAwardItemInfo;
        private int m_nKillMostId;
        private int m_nPointMostId;

        public UnionBattleEndInfo(SEndUnionBattleRewardMsg1313 msg)
        {
            m_nWinUnionId = msg.winUnionId;
            m_nKillMostId = msg.killMostId;
            m_nPointMostId = msg.pointMostId;

            m_ltAllRankList = new List<CUnionWarPlayerRankInfo>();
            m_ltOwnerRankList = new List<CUnionWarPlayerRankInfo>();
            // Both lists keep the message order, so a position in the own-union list is a rank
            // within the union, not across the whole battlefield.
            int count = msg.ownerRankList.Count;
            for (int i = 0; i < count; i++)
            {
                CUnionWarPlayerRankInfo player = new CUnionWarPlayerRankInfo(msg.ownerRankList[i]);
                m_ltAllRankList.Add(player);
                if (player.UnionId == CGameMaster.Instance.MoudlePlay.LogicUnionWar.UnionWarBattleInfo.SelfUnionId)
                {
                    m_ltOwnerRankList.Add(player);
                }

            }
            // These three entries are wrapped unconditionally, with no null check here.
            m_aMvpInfo = new CUnionWarPlayerRankInfo(msg.mvpInfo);
            m_aMaxPointInfo = new CUnionWarPlayerRankInfo(msg.maxPointInfo);
            m_aMaxKillInfo = new CUnionWarPlayerRankInfo(msg.maxKillInfo);

            m_aAwardItemInfo = new List<CItemInfo>();
            count = msg.roleAward.Count;
            for (int i = 0; i < count; i++)
            {
                CItemInfo item = new CItemInfo(msg.roleAward[i]);
                m_aAwardItemInfo.Add(item);
            }
        }

        /// <summary>
        /// 自己是否是MVP
        /// </summary>
        /// <returns></returns>
        public bool SelfIsMvp()
        {
            // Compares against the role id from the play module's role info.
            return m_aMvpInfo.RoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
        }

        /// <summary>
        /// 是否能获得MVP奖励
        /// </summary>
        /// <returns></returns>
        public bool CanAdvancement()
        {
            return false;
        }

        public int WinUnionId { get { return m_nWinUnionId; } }
        public List<CUnionWarPlayerRankInfo> LtAllRankList { get { return m_ltAllRankList; } }
        public List<CUnionWarPlayerRankInfo> LtOwnerRankList { get { return m_ltOwnerRankList; } }
        public CUnionWarPlayerRankInfo MvpInfo { get { return m_aMvpInfo; } }
        public CUnionWarPlayerRankInfo MaxPointInfo { get { return m_aMaxPointInfo; } }
        public CUnionWarPlayerRankInfo MaxKillInfo { get { return m_aMaxKillInfo; } }
        public List<CItemInfo> AwardItemInfo { get { return m_aAwardItemInfo; } }

        public int KillMostId { get { return m_nKillMostId; } }

        public int PointMostId { get { return m_nPointMostId; } }
    }

    public class CItemInfo
    {
        private int m_nItemId = 0;
        private int m_nItemnum = 0;

        public int nItemId { get { return m_nItemId; } }
        public int nItemNum { get { return m_nItemnum; } }

        /// <summary>
        /// Copies the item id and count from the message item. A null message item leaves both at
        /// 0.
        /// </summary>
        public CItemInfo(ItemInfo itemInfo)
        {
            if (null != itemInfo)
            {
                m_nItemId = itemInfo.itemModelId;
                m_nItemnum = itemInfo.itemNum;
            }
        }
    }
}
