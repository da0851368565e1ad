/*
 * Holds the client-side snapshot of the union battle screen, filled from one server result
 * message. SetupDisplayInfo overwrites every field from the message, rebuilds the rank list and
 * empties the top-100 list, so nothing from an earlier message survives a refresh. The two
 * self-lookup methods read the player's union id from the game master at call time. They compare
 * it against whatever the last setup left in the lists.
 */
using RENLABEX.Game;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class CUnionBattleDisplayInfo
    {
        public int SeasonId { get; private set; }

        public int SeasonState { get; private set; }

        private E_UnionWarDisplayState m_aState;
        public E_UnionWarDisplayState DisplayState
        {
            get
            {
                return m_aState;
            }
        }

        private int m_nEnemyUnionId;
        public int EnemyUnionId
        {
            get
            {
                return m_nEnemyUnionId;
            }
        }

        private string m_strEnemyUnionName;
        public string EnemyUnionName
        {
            get
            {
                return m_strEnemyUnionName;
            }
        }

        /// <summary>
        /// Created on the first SetupDisplayInfo and refilled on each later one. It stays null
        /// until then, so RankInfoList and GetSelfRank rely on setup having run.
        /// </summary>
        private List<CUnionBattlePointRank> m_ltRankInfos;
        public List<CUnionBattlePointRank> RankInfoList
        {
            get
            {
                return m_ltRankInfos;
            }
        }

        //100明细list
        private List<CUnionBattlePointRank> m_ltTop100RankInfos;
        /// <summary>
        /// Created on first access, so callers always get a non-null list they can add entries to.
        /// SetupDisplayInfo clears it again.
        /// </summary>
        public List<CUnionBattlePointRank> Top100RankInfoList
        {
            get
            {
                if (m_ltTop100RankInfos == null)
                {
                    m_ltTop100RankInfos = new List<CUnionBattlePointRank>();
                }
                return m_ltTop100RankInfos;
            }
        }

        private int m_nCurrentRankLevel;
        /// <summary>
        /// The stored int is cast without a range check, so a server value outside the enum gives
        /// an unnamed enum value rather than an error. The same holds for BattleType and
        /// BattleResult.
        /// </summary>
        public UnionWarRankLevel CurrentRankLevel
        {
            get
            {
                return (UnionWarRankLevel)m_nCurrentRankLevel;
            }
        }

        private int m_nBattleType;  //UnionBattleType
        public UnionBattleType BattleType
        {
            get
            {
                return (UnionBattleType)m_nBattleType;
            }
        }

        private int m_nCurrUnionLevel;
        public int CurrUnionLevel
        {
            get
            {
                return m_nCurrUnionLevel;
            }
        }

        private int m_nCurrBattleCount;
        public int CurrBattleCount
        {
            get
            {
                return m_nCurrBattleCount;
            }
        }

        private int m_nBattleTime;
        public int BattleTime
        {
            get
            {
                return m_nBattleTime;
            }
        }

        private int m_nBattleResult;  //unionbattleresult
        public UnionBattleResult BattleResult
        {
            get
            {
                return (UnionBattleResult)m_nBattleResult;
            }
        }

        private int m_nBattlePoint;
        public int BattlePoint
        {
            get
            {
                return m_nBattlePoint;
            }
        }

        /// <summary>
        /// 连胜
        /// </summary>
        public int nJoinNum;

        /// <summary>
        /// 领取的连胜奖励ID集合
        /// </summary>
        public List<int> ltGotJoinRewardIds;

        /// <summary>
        /// After the first call it reuses the existing list objects instead of allocating new ones.
        /// A reference a caller holds to RankInfoList or Top100RankInfoList therefore sees the new
        /// contents.
        /// </summary>
        public void SetupDisplayInfo(SResponseUnionBattleInfoResultMsg1376 msg)
        {
            m_aState = (E_UnionWarDisplayState)msg.currState;
            m_nEnemyUnionId = msg.battleUnionId;
            m_strEnemyUnionName = msg.battleUnionName;
            if (m_ltRankInfos == null)
            {
                m_ltRankInfos = new List<CUnionBattlePointRank>();
            }
            m_ltRankInfos.Clear();
            // Adds one wrapper per message entry, in message order. An empty rankInfo leaves the
            // list empty.
            for (int i = 0; i < msg.rankInfo.Count; i++)
            {
                CUnionBattlePointRank rankInfo = new CUnionBattlePointRank(msg.rankInfo[i]);
                m_ltRankInfos.Add(rankInfo);
            }
            m_nCurrentRankLevel = msg.currRankLevel;
            m_nBattleType = msg.battleType;
            m_nCurrUnionLevel = msg.unionLevel;
            m_nCurrBattleCount = msg.battleCount;
            m_nBattleTime = msg.battleTime;
            m_nBattleResult = msg.battleResult;
            m_nBattlePoint = msg.battlePoint;

            if (m_ltTop100RankInfos == null)
            {
                m_ltTop100RankInfos = new List<CUnionBattlePointRank>();
            }
            m_ltTop100RankInfos.Clear();

            SeasonId = msg.seasonId;
            SeasonState = msg.seasonState;
            nJoinNum = msg.winning;
            // Assigns the message's own list, so this field and the message share one list object.
            ltGotJoinRewardIds = msg.getRoleContinuationBattleRewards;
        }

        /// <summary>
        /// Returns the default value when the player's union is not in the list. Because setup
        /// empties this list, a match exists only for entries added through Top100RankInfoList
        /// afterwards.
        /// </summary>
        public CUnionBattlePointRank SelfInTop100Rank()
        {
            return m_ltTop100RankInfos.Find(p => p.m_nUnionId == CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId);
        }

        /// <summary>
        /// Throws if called before any SetupDisplayInfo, since the list is null until then.
        /// Otherwise it returns the default value when no entry matches.
        /// </summary>
        public CUnionBattlePointRank GetSelfRank()
        {
            return m_ltRankInfos.Find(p => p.m_nUnionId == CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId);
        }
    }
}
