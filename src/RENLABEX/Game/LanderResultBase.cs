/*
 * Builds the data shown after a ladder battle from a reward message. SetUp copies the scalar
 * results, refills a fixed four-entry item reward list and keeps MVP info when it is sent. It then
 * turns the per-player point entries into LanderBattlePointList objects, tracking the highest
 * value of each stat as it goes, and marks every entry with the own player's side. IsResultMaxNum
 * later compares one entry against those maxima and returns a bit mask, while TemplatePattern and
 * nMaxBattleRewardCount read static ladder type data lazily and Close empties the two lists for
 * reuse.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Game
{
    /// <summary>
    /// One reward row: item id, amount gained this battle, and the two weekly figures, stored in
    /// the constructor's argument order.
    /// </summary>
    public class LadderResultItemParam
    {
        public int nItemID = 0;
        public int nAddNum = 0;
        public int nWeekNewObtain = 0;
        public int nWeekMaxObtain = 0;
        public LadderResultItemParam(int _itemID, int _addNum, int _newNum, int _maxNum)
        {
            nItemID = _itemID;
            nAddNum = _addNum;
            nWeekNewObtain = _newNum;
            nWeekMaxObtain = _maxNum;
        }
    }

    public class LadderResultBase
    {
        /// <summary>
        /// Builds its own CAvatar from the message avatar data and keeps the union name as the camp
        /// name.
        /// </summary>
        public class LadderMvpInfo
        {
            public CAvatar aMvpAvatar;       //MVPAvatar
            public string strMvpCampName;

            public LadderMvpInfo(message.LadderMvpInfo mvpInfo)
            {
                aMvpAvatar = new CAvatar();
                aMvpAvatar.GetAvatarListByMessage(mvpInfo.mvpAvatar);
                strMvpCampName = mvpInfo.unionName;
            }
        }
        /// <summary>
        /// Highest value seen per stat, indexed by casting the index to ELadderResultMaxType; it
        /// holds five slots once filled, and slot 0 is never compared.
        /// </summary>
        private List<Int32> m_ltResultMaxNum = new List<Int32>();
        public ELadderType m_eLadderType;                  //天梯分类
        public bool bIsWin = false;                         //胜利或失败
        public Int32 nRewardDoubleCount = 0;            //经验奖励倍数
        public bool bMatch = false;                         //是否竟技场匹配
        public int nMatchWinNum = 0;                        //胜利局数
        public int nMatchLoseNum = 0;                       //失败局数
        public int nAddPoint = 0;                           //本局增加的积分，竟技场当前胜利者MVP积分为0
        public bool bisFirstEnter = false;                  //是否首次进入天梯
        public Int32 nBattleRewardCount=0;                      //当前已经双倍战斗次数
        private LadderTypeData aData = null;               //当前战斗天梯类型静态表数据

        protected List<LadderResultItemParam>  m_ltResultItemParam;   //道具奖励列表
        protected List<LanderBattlePointList> m_ltLanderPoint;  // 积分排名列表
        private LadderMvpInfo m_aMvpInfo;
        /// <summary>
        /// Looked up once per ladder type and cached; SetUp clears the cache so a new type is
        /// looked up again, and a null result is retried on every read.
        /// </summary>
        public LadderTypeData TemplatePattern
        {
            get
            {
                if (aData == null)
                {
                    aData = LadderTypeData.GetLadderTypeDataByLadderType(m_eLadderType);
                }
                return aData;            
            }
        }

        /// <summary>
        /// Table limit plus a VIP bonus: 10v10 uses thefort_double, every other type uses
        /// peakrank_double, and missing VIP data adds nothing. With nPvp_Limit 3 and a bonus of 2
        /// the result is 5; with no type data it is 0.
        /// </summary>
        public Int32 nMaxBattleRewardCount
        {
            get
            {
                if (TemplatePattern != null)
                {
                    VipPrivilegeData vipPrivi = CTools.GetVipPrivilege();
                    Int32 nVipNum = 0;
                    if (vipPrivi != null)
                        nVipNum = m_eLadderType == ELadderType.Ladder_10v10 ? vipPrivi.thefort_double : vipPrivi.peakrank_double;
                    return (TemplatePattern.nPvp_Limit + nVipNum);
                }
                return 0;
            }        
        }

        public CAvatar aMvpAvatar{ get { return m_aMvpInfo.aMvpAvatar; } }

        public LadderMvpInfo aMvpInfo{ get { return m_aMvpInfo; } }

        public List<LadderResultItemParam> ResultItemParam
        {
            get{ return m_ltResultItemParam;}
        }

        public List<LanderBattlePointList> ltLanderPoint
        {
            get{ return m_ltLanderPoint;}
        }

        /// <summary>
        /// Clears the cached type data first because m_eLadderType may differ from the previous
        /// message.
        /// </summary>
        public virtual void SetUp(message.SSendLadderRewardMsg626 msg)
        {
            m_eLadderType = (ELadderType)msg.ladderType;
            aData = null;
            bIsWin = msg.isWin;
            nRewardDoubleCount = msg.rewardDoubleCount;
            bMatch = msg.isLevelMatch;
            nMatchWinNum = msg.levelMatchWinNum;
            nMatchLoseNum = msg.levelMatchFailNum;
            nAddPoint = msg.addpoint;
            bisFirstEnter = msg.isFirstEnter;
            nBattleRewardCount = msg.battleRewardCount;
            // The item list is created once and refilled in a fixed order, so each index position
            // in ResultItemParam holds the same kind of reward from one battle to the next.
            if (m_ltResultItemParam == null)
            {
                m_ltResultItemParam = new List<LadderResultItemParam>();
            }
            m_ltResultItemParam.Clear();
            //经验
            m_ltResultItemParam.Add(new LadderResultItemParam(50000004, msg.rewardExp, msg.weekRewardExp, msg.weekRewardUpExp));
            //银币
            m_ltResultItemParam.Add(new LadderResultItemParam(50000001, msg.rewardSilver,msg.weekRewardSilver,msg.weekRewardUpSilver));
            //英勇之章
            m_ltResultItemParam.Add(new LadderResultItemParam(50000006, msg.rewardBatHonour, msg.weekRewardBatHonour, msg.weekRewardUpBatHonour));
            //功勋
            m_ltResultItemParam.Add(new LadderResultItemParam(50000025, msg.resultGloryPoint,msg.oldGloryPoint, msg.oldGloryPoint));

            // When the message has no MVP info, m_aMvpInfo keeps whatever an earlier SetUp stored.
            if (msg.mvpInfo != null)
            {
                m_aMvpInfo = new LadderMvpInfo(msg.mvpInfo);
            }
            //玩家列表
            m_ltResultMaxNum.Clear();
            // The maxima were cleared just above, so they are rebuilt from this message's entries
            // only; if campPoints is null they stay empty and the point list keeps its previous
            // contents.
            SetUp(msg.campPoints);
        }

        private void SetUp(List<message.LanderBattlePointList> campPoints)
        {
            if (campPoints != null)
            {
                if (m_ltLanderPoint == null)
                {
                    m_ltLanderPoint = new List<LanderBattlePointList>();
                }
                m_ltLanderPoint.Clear();
                LanderBattlePointList pointList = null;
                LanderBattlePointList pointListOwn = null;
                int nRoleID = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
                for (int i = 0; i < campPoints.Count; i++)
                {                
                    pointList = new LanderBattlePointList(campPoints[i]);
                    // The first entry whose spriteId equals the local role id is taken as the
                    // player's own; later matches are ignored.
                    if (pointListOwn == null && pointList.spriteId == nRoleID)
                    {
                        pointListOwn = pointList;
                    }
                    UpdateResultMaxNum(pointList);
                    m_ltLanderPoint.Add(pointList);
                }
                // Every entry, including the own one, is given the own entry's side; if the player
                // is not in the list, no entry is updated.
                if (pointListOwn != null)
                {
                    for (int i = 0; i < m_ltLanderPoint.Count; i++)
                    {
                        m_ltLanderPoint[i].UpdateOwnSide(pointListOwn.BOwnSide());
                    }
                }
            }
        }

        /// <summary>
        /// Sets bit i for each stat slot where the entry's value equals the recorded maximum, so
        /// every player tied at the top value gets that bit. For example, matching the maxima in
        /// slots 1 and 3 gives 2 + 8 = 10; an empty maxima list gives 0.
        /// </summary>
        public int IsResultMaxNum(LanderBattlePointList  aModel)
        {
            int nNum = 0;
            int nValue = 0;
            for (int i = 1; i < m_ltResultMaxNum.Count; i++)
            {
                switch ((ELadderResultMaxType)i)
                { 
                    case ELadderResultMaxType.Kill:
                        nValue = aModel.nKillNum;
                        break;
                    case ELadderResultMaxType.Death:
                        nValue = aModel.nBeKillNum;
                        break;
                    case ELadderResultMaxType.HurtNum:
                        nValue = aModel.nHurtValue;
                        break;
                    case ELadderResultMaxType.BruiseNum:
                        nValue = aModel.nBeHurtValue;
                        break;
                }
                if (nValue == m_ltResultMaxNum[i])
                {
                    nNum = nNum + (1 << i);
                }
            }

            return nNum;
        
        }

        private void UpdateResultMaxNum(LanderBattlePointList  aModel)
        {
            // Slots are added lazily on the first entry, and because they start at 0, a stat that
            // every player has at 0 still counts as a maximum in IsResultMaxNum.
            if (m_ltResultMaxNum.Count == 0)
            { 
                int nCount = 5;
                for (int i = 0; i < nCount; i++)
                {
                    m_ltResultMaxNum.Add(0);
                }
            }
            int nValue=0;
            for (int i = 1; i < m_ltResultMaxNum.Count; i++)
            {
                // Reset per slot so a slot not covered by the switch compares 0 and leaves its
                // maximum unchanged.
                nValue = 0;
                switch ((ELadderResultMaxType)i)
                { 
                    case ELadderResultMaxType.Kill:
                        nValue = aModel.nKillNum;
                        break;
                    case ELadderResultMaxType.Death:
                        nValue = aModel.nBeKillNum;
                        break;
                    case ELadderResultMaxType.HurtNum:
                        nValue = aModel.nHurtValue;
                        break;
                    case ELadderResultMaxType.BruiseNum:
                        nValue = aModel.nBeHurtValue;
                        break;
                }
                if (m_ltResultMaxNum[i] < nValue)
                {
                    m_ltResultMaxNum[i] = nValue;
                }
            }
        }

        /// <summary>
        /// 掉落奖励资源ID
        /// </summary>
        /// <returns></returns>
        public int GetRewardIconID()
        {
            // A loss returns the first resource id and a win the second; nothing else affects the
            // choice.
            if (!bIsWin)
            {
                return 91202313;
            }
            return 91202312;
        }

        /// <summary>
        /// Empties the item and point lists but keeps the list objects, the stat maxima and the MVP
        /// info, so the next SetUp refills them.
        /// </summary>
        public void Close()
        {
            if (m_ltResultItemParam != null)
            {
                m_ltResultItemParam.Clear();
            }
            if (m_ltLanderPoint != null)
            {
                m_ltLanderPoint.Clear();
            }
        }
    }
}
