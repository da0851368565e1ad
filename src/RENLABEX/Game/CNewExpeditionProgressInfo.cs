/*
 * Holds the client's copy of expedition progress: challenge counters, season and chest-reward
 * state, and the ranked opponent list. SetUp(2401) fills it, while SetUp(2409) and
 * RefreshBuyChallenge apply single changes. The red-point getters derive their answers from this
 * state, and CurSeasonData caches the season table row for SeasonId.
 */
using UnityEngine;
using message;
using RENLABEX.Data;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CNewExpeditionProgressInfo
    {
        //上次刷新时间
        public long LastRefreshTime { get; set; }
        //剩余挑战次数
        public int ChallengeNum { get; set; }
        //已购买次数
        public int BuyChallengeNum { get; set; }
        //连胜次数
        public int WinNumKeep { get; set; }
        // 宝箱奖励次数
        public int RewardChallengeNum { get; set; }
        //排名
        public int SelfRank { get; set; }

        public int SeasonId { get; set; }
        public int SeasonScore { get; set; }
        //true=休赛期；false=激战期
        public bool IsRest { get; set; }

        public bool isShowQuickBtn { get; set; }
        public E_ExpeditionChestRewardState eRewardState;
        public List<int> ltSeasonRewardList;

        private ExpeditionSeasonData m_curSeasonData;

        private List<CNewExpeditionLevelInfo> m_ltExpeditionLevelInfos;

        public ExpeditionSeasonData CurSeasonData
        {
            get
            {
                // Reuses the cached row while its iId still matches SeasonId; otherwise it looks
                // the row up again, and a missing id leaves null.
                if (null != m_curSeasonData && m_curSeasonData.iId == SeasonId)
                {
                    return m_curSeasonData;
                }

                LiteExtra.AData<ExpeditionSeasonData>.Dict.TryGetValue(SeasonId, out m_curSeasonData);

                return m_curSeasonData;
            }
        }

        public List<CNewExpeditionLevelInfo> LtExpeditionLevelInfos
        {
            get
            {
                if (null == m_ltExpeditionLevelInfos)
                {
                    m_ltExpeditionLevelInfos = new List<CNewExpeditionLevelInfo>();
                }
                return m_ltExpeditionLevelInfos;
            }
        }

        /// <summary>
        /// //true=出现红点
        /// </summary>
        /// <returns></returns>
        public bool GetIsShowFucRedPoint()
        {
            // True when the daily chest can be claimed or any season reward is pending.
            if (eRewardState == E_ExpeditionChestRewardState.CanGet)
            {
                return true;
            }
            else
            {
                if (GetIsShowSeasonRedPoint())
                {
                    return true;
                }
            }            

            return false;
        }

        /// <summary>
        /// true=出现红点
        /// </summary>
        /// <returns></returns>
        public bool GetIsShowSeasonRedPoint()
        {
            //true = 需要显示
            if (null != CurSeasonData && null != CurSeasonData.rank_reward)
            {
                for (int i = 0; i < CurSeasonData.rank_reward.Count; i++)
                {
                    int rewardRank = CurSeasonData.rank_reward[i].nEndRank;
                    // SelfRank 0 means unranked and never lights. Example: rank 5 with tiers
                    // ending at 10 and 50 qualifies for both tiers, and the first tier whose
                    // nEndRank is not in ltSeasonRewardList returns true.
                    if (SelfRank > 0 && SelfRank <= rewardRank)
                    {
                        if (null == ltSeasonRewardList || ltSeasonRewardList.FindIndex(p => p == rewardRank) < 0)
                        {
                            return true;
                        }
                    }
                }
            }


            return false;
        }

        public void SetUp(SExpedition2ResultInfoMsg2401 msg)
        {
            // Stores the server's last refresh time plus refresh_cd, that is, the time the next
            // refresh becomes due.
            LastRefreshTime = msg.lastRefreshTime + ExpeditionConfigData.Get().refresh_cd;

            // Only type 0 updates counters and season data; other types refresh just the time and
            // the opponent list.
            if(msg.type==0)
            {
                ChallengeNum = msg.challengeNum;           
                BuyChallengeNum = msg.hasBuyNum;
                RewardChallengeNum = msg.winNum;
                isShowQuickBtn = msg.isShowQuick;
                // 0 means the chest is not yet claimed: it is CanGet once winNum reaches
                // day_reward_num, else NoEnough. Example: with day_reward_num 3, winNum 2 gives
                // NoEnough and winNum 3 gives CanGet.
                if (msg.getRewardWinning == 0)
                {
                    eRewardState = E_ExpeditionChestRewardState.CanGet;
                    if (ExpeditionConfigData.Get().day_reward_num > RewardChallengeNum)
                    {
                        eRewardState = E_ExpeditionChestRewardState.NoEnough;
                    }
                }
                else
                {
                    eRewardState = E_ExpeditionChestRewardState.Got;
                }
                SeasonId = msg.seasonId;
                SeasonScore = msg.seasonPoint;
                IsRest = msg.isRest;
                ltSeasonRewardList = msg.getSeasonRewardList;
                WinNumKeep = msg.winning;
            }
            if (null != msg.info)
            {
                if (null == m_ltExpeditionLevelInfos)
                {
                    m_ltExpeditionLevelInfos =  new List<CNewExpeditionLevelInfo>();
                }

                int iInfoNum = msg.info.Count;
                
                for (int i = 0; i < iInfoNum; i++)
                {
                    // Existing entries are reused and overwritten in place; the list only grows
                    // when the reply is longer.
                    if (m_ltExpeditionLevelInfos.Count <= i)
                    {
                        m_ltExpeditionLevelInfos.Add(new CNewExpeditionLevelInfo());
                    }
                    m_ltExpeditionLevelInfos[i].SetUp(msg.info[i]);
                    // SelfRank changes only when the list contains the player's own role;
                    // otherwise it keeps its previous value.
                    if (msg.info[i].info.spriteId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                    {
                        SelfRank = msg.info[i].indexNo;
                    }
                }

                //前N项是刷新的指定内容
                //可能刷新的是主界面信息
                //也可能刷新的是排行榜信息
                //N之后的数据证明和之前有变化就需要移除
                int iOldInfoNum = m_ltExpeditionLevelInfos.Count;

                // Drops stale tail entries: an old list of 10 with 6 new entries removes 4
                // starting at index 6.
                if (iOldInfoNum > iInfoNum)
                {
                    m_ltExpeditionLevelInfos.RemoveRange(iInfoNum, iOldInfoNum - iInfoNum);
                }

                //所有排名排序
                m_ltExpeditionLevelInfos.Sort((x, y) =>
                {
                    //无排名时按起始排名排序到最下面
                    int iX = x.nRank > 0 ? x.nRank : ExpeditionConfigData.Get().start_rank;
                    // Unranked entries (nRank 0 or less) sort as start_rank; ties keep no
                    // guaranteed order, because List.Sort is not stable.
                    int iY = y.nRank > 0 ? y.nRank : ExpeditionConfigData.Get().start_rank;
                    return iX.CompareTo(iY);
                });
            }


        }

        public void SetUp(SGetWinExpedition2RewardResultMsg2409 msg)
        {
            if (msg.type == 1)
            {
                if (null == ltSeasonRewardList)
                {
                    ltSeasonRewardList = new List<int>();
                }

                // A reward id that is already recorded is logged and ignored, so the list holds
                // each id once.
                if (ltSeasonRewardList.FindIndex(p => p == msg.winNum) >= 0)
                {
                    LiteCommon.BLog.E("SGetWinExpedition2RewardResultMsg2409 Error,ltSeasonRewardList already have return Index!!");
                    return;
                }
                ltSeasonRewardList.Add(msg.winNum);
            }
            else if (msg.type == 2)
            {
                eRewardState = E_ExpeditionChestRewardState.Got;
            }

        }

        public void RefreshBuyChallenge(SBuyNumExpedition2ResultMsg2407 msg)
        {
            // Takes startBuyIndex as the new total bought and adds buyNum to the remaining
            // challenges; with 2 bought and 1 left, buying 1 gives 3 bought and 2 left.
            BuyChallengeNum = msg.startBuyIndex;
            ChallengeNum = ChallengeNum + msg.buyNum;
        }
    }
}
