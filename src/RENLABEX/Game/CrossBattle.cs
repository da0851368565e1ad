/*
 * Holds the state of the cross-server team boss map: the map id, the portal close time, the reward
 * box count, the damage ranking, the player's own rank, the boss list and the first-hit record.
 * Each Set method takes one decoded server message and writes it into these fields. The rank, boss
 * and first-hit holders are created lazily the first time they are needed. List updates reuse
 * existing entries by index and trim the tail, so the lists are refreshed in place. The boss list
 * is re-ordered by SortBoss after a full load and after a single-boss refresh, and
 * ClearRankAndFKnifeData drops the ranking and first-hit data.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using System.Linq;
using UnityEngine;
using message;


namespace RENLABEX.Game
{
    /// <summary>
    /// 跨服组队玩法节点
    /// </summary>
    public class CCrossBattleInfo
    {
        private int m_nCrossMapId;              // 跨服地图场景Id
        private int m_nRewardLeftNum;           // 奖励宝箱剩余个数
        private long m_nPortalCloseTime;        // 传送门关闭时间

        private List<CSimpleRankInfo> m_ltPlayerRanks;  // 排行榜
        private CSimpleRankInfo m_aSelfPlayerRank;  // 自己的排名，如果不上榜直接为空
        private List<CHieronBossInfo> m_ltMapBoss;  // 当前的boss信息
        private CCrossBattleFirstKnife m_aFirstKnife;    // 第一刀信息，跨场景消失

        public int CrossMapId
        {
            get { return m_nCrossMapId; }
        }

        /// <summary>
        /// True only when the CrossBattleMapData row for the current map has next_layer equal to 0;
        /// a map id that is not in the table yields false.
        /// </summary>
        public bool IsTopLayer
        {
            get
            {
                CrossBattleMapData aItemData;
                if(AData<CrossBattleMapData>.Dict.TryGetValue(m_nCrossMapId, out aItemData))
                {
                    return aItemData.next_layer == 0;
                }
                return false;
            }
        }

        public int RewardLeftNum
        {
            get { return m_nRewardLeftNum; }
        }

        public long PortalCloseTime
        {
            get { return m_nPortalCloseTime; }
        }

        public List<CSimpleRankInfo> LtPlayerRanks
        {
            get { return m_ltPlayerRanks; }
        }

        public CSimpleRankInfo SelfPlayerRank
        {
            get { return m_aSelfPlayerRank; }
        }

        public List<CHieronBossInfo> LtMapBoss
        {
            get { return m_ltMapBoss; }
        }

        public CCrossBattleFirstKnife FirstKnife
        {
            get { return m_aFirstKnife; }
        }

        /// <summary>
        /// 根据进入英雄本消息设置跨服组队玩法数据
        /// </summary>
        /// <param name="msg"></param>
        public void SetByEnterMsg(SRespEnterHieron2224 msg)
        {
            // Only the map id and the portal close time come from the enter message; ranks, bosses
            // and the reward count keep whatever earlier messages set until their own messages
            // arrive.
            m_nCrossMapId = msg.mapId;
            m_nPortalCloseTime = msg.hyperchannelTime;
        }

        public void SetRewardLeftNumMsg(SHieronRewardCount2236 msg)
        {
            m_nRewardLeftNum = msg.rewardCount;
        }

        /// <summary>
        /// 设置排行榜信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetRankInfos(SBossHurtInfo2218 msg)
        {
            // Passed by ref so the helper can allocate m_ltPlayerRanks on first use; the entries
            // themselves are updated in place rather than replaced.
            RankInfoListTrans(msg.roleRank, ref m_ltPlayerRanks);

            // The self rank object is reused across updates, and CSimpleRankInfo.SetUp resets it
            // to zeros and an empty name when msg.myself is null. After the first call
            // SelfPlayerRank therefore stays non-null until ClearRankAndFKnifeData sets it to
            // null.
            if (m_aSelfPlayerRank == null)
            {
                m_aSelfPlayerRank = new CSimpleRankInfo();
            }
            m_aSelfPlayerRank.SetUp(msg.myself);
        }

        /// <summary>
        /// 设置第一刀数据 
        /// </summary>
        /// <param name="msg"></param>
        public void SetFirstKnifeInfo(SBossFirstKnife2220 msg)
        {
            // Created on first use and then refreshed in place; after ClearRankAndFKnifeData nulls
            // it, the next first-hit message creates a new one.
            if (m_aFirstKnife == null)
            {
                m_aFirstKnife = new CCrossBattleFirstKnife();
            }
            m_aFirstKnife.SetUp(msg);
        }

        /// <summary>
        /// 在跨服组队玩法开始之前，发送的boss列表信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetBossListInfos(SBossList2222 msg)
        {
            if (m_ltMapBoss == null)
            {
                m_ltMapBoss = new List<CHieronBossInfo>();
            }

            // A null boss list from the server empties the local list but keeps the list object,
            // so LtMapBoss stays non-null once this method has run.
            if (msg.hieronBossInfo == null)
            {
                m_ltMapBoss.Clear();
                return;
            }

            var nNum = msg.hieronBossInfo.Count;
            // Existing CHieronBossInfo objects are reused by index, and only missing slots are
            // created. For example, with 5 cached bosses and 3 in the message, slots 0 to 2 are
            // overwritten here and RemoveRange(3, 2) below drops the last two.
            for (var i = 0; i < nNum; i++)
            {
                if (m_ltMapBoss.Count <= i)
                {
                    var aNewBoss = new CHieronBossInfo();
                    m_ltMapBoss.Add(aNewBoss);
                }
                m_ltMapBoss[i].SetUp(msg.hieronBossInfo[i]);
            }

            var nOldNum = m_ltMapBoss.Count;
            if (nOldNum > nNum)
            {
                m_ltMapBoss.RemoveRange(nNum, nOldNum - nNum);
            }

            // The entries were filled in message order, so the list is sorted again to restore the
            // SortBoss order.
            m_ltMapBoss.Sort(SortBoss);
        }

        public void SetBossRefresh(SUpdateHieronBossList2230 msg)
        {
            // The portal time is taken from every refresh message, even when no boss list has been
            // loaded yet.
            m_nPortalCloseTime = msg.hyperchannelTime;

            if (m_ltMapBoss == null)
            {
                return;
            }

            // Matching is by BossInfoId, and a boss that is not already in the list is ignored
            // rather than added, so new bosses only appear through SetBossListInfos.
            var aBoss = m_ltMapBoss.Find(p => p.BossInfoId == msg.bossInfo.bossId);
            if (aBoss != null)
            {
                aBoss.SetUp(msg.bossInfo);
                m_ltMapBoss.Sort(SortBoss);
            }
        }

        public void SetBossBloodRefresh(SRespHieronBossBlood2232 msg)
        {
            if (m_ltMapBoss == null || msg.bossInfo == null)
            {
                return;
            }
            // Each entry in the blood message updates the cached boss with the same BossInfoId;
            // unknown ids are skipped and the list order is left as it was.
            foreach (var hieronBossInfo in msg.bossInfo)
            {
                var nInfoId = hieronBossInfo.bossId;
                var aBoss = m_ltMapBoss.Find(p => p.BossInfoId == nInfoId);
                if (aBoss != null)
                {
                    aBoss.SetUp(hieronBossInfo);
                }
            }
        }

        /// <summary>
        /// Matches on BossId rather than on the BossInfoId used by the refresh methods. It returns
        /// the first match in the current sorted order, or null when there is no list or no match.
        /// </summary>
        public CHieronBossInfo GetHieronBossInfoByModleID(int nMonsterID)
        {
            if (m_ltMapBoss != null)
            {
                foreach (CHieronBossInfo aInfo in m_ltMapBoss)
                {
                    if (aInfo.BossId == nMonsterID)
                    {
                        return aInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when at least one of the ranking list, the first-hit record or the self
        /// rank held data, so the caller can tell whether anything changed. The ranking list is
        /// emptied but kept, while the other two are set to null and are recreated by their Set
        /// methods.
        /// </summary>
        public bool ClearRankAndFKnifeData()
        {
            bool result = false;
            if (m_ltPlayerRanks != null && m_ltPlayerRanks.Count > 0)
            {
                m_ltPlayerRanks.Clear();
                result = true;
            }

            if (m_aFirstKnife != null)
            {
                m_aFirstKnife = null;
                result = true;
            }

            if (m_aSelfPlayerRank != null)
            {
                m_aSelfPlayerRank = null;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Mirrors the boss list update. Null input empties an existing list without allocating
        /// one; otherwise entries are reused by index, new ones are appended and extra tail entries
        /// are removed, so the count ends up equal to msgInfos.Count.
        /// </summary>
        private void RankInfoListTrans(List<message.BossHurtInfo> msgInfos,
            ref List<CSimpleRankInfo> rankInfos)
        {
            if (msgInfos == null)
            {
                if (rankInfos != null)
                {
                    rankInfos.Clear();
                }
                return;
            }

            if (rankInfos == null)
            {
                rankInfos = new List<CSimpleRankInfo>();
            }

            var nNum = msgInfos.Count;
            for (var i = 0; i < nNum; i++)
            {
                if (rankInfos.Count <= i)
                {
                    var aNewBoss = new CSimpleRankInfo();
                    rankInfos.Add(aNewBoss);
                }
                rankInfos[i].SetUp(msgInfos[i]);
            }

            var nOldNum = rankInfos.Count;
            if (nOldNum > nNum)
            {
                rankInfos.RemoveRange(nNum, nOldNum - nNum);
            }
        }

        /// <summary>
        /// Orders bosses so that any whose config has boss_roof equal to 1 go after all others,
        /// then by ascending ReLiveTime, then by ascending level. For example, A (roof 0, relive
        /// 30) and B (roof 0, relive 10) sort as B then A, while C (roof 1, relive 0) still comes
        /// after both.
        /// </summary>
        private int SortBoss(CHieronBossInfo x, CHieronBossInfo y)
        {
            if (x != null && y != null)
            {
                var xConfig = x.CurCrossBattleBossData;
                var yConfig = y.CurCrossBattleBossData;
                // When either config is missing, the roof rule is skipped and only ReLiveTime and
                // level decide the order.
                if (xConfig != null && yConfig != null)
                {
                    // When both have boss_roof equal to 1 they fall through to the ReLiveTime
                    // and level keys.
                    if (xConfig.boss_roof == 1 && yConfig.boss_roof != 1)
                    {
                        return 1;
                    }
                    else if (yConfig.boss_roof == 1 && xConfig.boss_roof != 1)
                    {
                        return -1;
                    }
                }

                if (x.ReLiveTime != y.ReLiveTime)
                {
                    return x.ReLiveTime.CompareTo(y.ReLiveTime);
                }
                else if (x.CurBossData != null
                    && y.CurBossData != null)
                {
                    return x.CurBossData.nLevel.CompareTo(y.CurBossData.nLevel);
                }
            }
            // Reached for nulls or equal keys without level data; such items compare as equal.
            return 0;
        }
    }

    /// <summary>
    /// 跨服组队玩法用排行榜单个数据
    /// </summary>
    public class CSimpleRankInfo
    {
        private int m_id;           // id
        private int m_rank;         // 排名
        private long m_rankValue;   // 排行榜数值显示
        private string m_name = ""; // 名称
        private bool m_isAway;      // 是否离线

        public int Id
        {
            get { return m_id; }
        }

        public int Rank
        {
            get { return m_rank; }
        }

        public string StrRankValue
        {
            // The display string is rebuilt from the raw hurt value by CTools.ShowWPipecesOver
            // every time the property is read.
            get { return CTools.ShowWPipecesOver(m_rankValue); }
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool IsAway
        {
            get { return m_isAway; }
        }

        public void SetUp(message.BossHurtInfo msg)
        {
            // A null entry resets every field, so a reused rank object does not keep a previous
            // player's data.
            if (msg == null)
            {
                m_id = 0;
                m_rank = 0;
                m_rankValue = 0;
                m_name = "";
                m_isAway = false;
                return;
            }

            m_id = msg.id;
            m_rank = msg.rank;
            m_rankValue = msg.hurtValue;
            m_name = msg.name;
            // IsAway is true only when isValid equals 2; every other value counts as present.
            m_isAway = msg.isValid == 2;
        }
    }

    /// <summary>
    /// 跨服组队玩法第一刀数据
    /// </summary>
    public class CCrossBattleFirstKnife
    {
        private int m_roleId;
        private int m_unionId;
        private int m_bossId;
        private string m_roleName = "";
        private string m_unionName = "";

        public int RoleId
        {
            get { return m_roleId; }
        }

        public int UnionId
        {
            get { return m_unionId; }
        }

        public string RoleName
        {
            get { return m_roleName; }
        }

        public string UnionName
        {
            get { return m_unionName; }
        }

        public int BossId
        {
            get { return m_bossId; }
        }

        /// <summary>
        /// All five fields are copied straight from the message; the boss id comes from the message
        /// field boosId.
        /// </summary>
        public void SetUp(message.SBossFirstKnife2220 msg)
        {
            m_roleId = msg.roleId;
            m_unionId = msg.unionId;
            m_bossId = msg.boosId;
            m_roleName = msg.roleName;
            m_unionName = msg.unionName;
        }
    }
}
