/*
 * Keeps the client-side state of the camp ladder mode: camp season and week points, a daily
 * multiplier, two reward lists and per-season statistics. SetUp rebuilds both reward lists from a
 * match response, works out a claim state for rewards the server sends as 0, and then refreshes
 * the two red-point flags. UpdateReward changes one reward's state from a claim result and
 * refreshes the flags again. ResponseLadderHistory fills the nested LadderSeasonCampInfo for the
 * 10v10 type and records whether any history exists, and RefreshRedPoint reads whichever reward
 * lists are present.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;


namespace RENLABEX.Game
{
    public class LanderCampModel:LadderPatternBase
    {
        /// <summary>
        /// Snapshot of season statistics copied from the server message; the constructor and SetUp
        /// both go through UpdateInfo, so a first fill and a refresh behave the same.
        /// </summary>
        public class LadderSeasonCampInfo
        {
            public int nWinCount;                //胜利场次
            public int nSeasonAllPoint;         //赛季功勋总值
            public int nWeekAllCount;           //本周赛季参加场数
            public int nTripleKillCount;        //三杀数
            public int nPentaKillCount;         //五杀数
            public int nLegendaryCount;         //传奇数
            public int nMostPoint;              //最大获得功勋值
            public int nSeasonPoint;            //赛季功勋值
            public List<AchievementModel> nNewAchievementIds;  //最新得到的的成就ID
            public List<LadderHistoryInfoModel> nHistoryRecords;

            public LadderSeasonCampInfo(message.LadderSeasonCampInfo info)
            {
                UpdateInfo(info);
            }

            public void SetUp(message.LadderSeasonCampInfo info)
            {
                UpdateInfo(info);
            }

            private void UpdateInfo(message.LadderSeasonCampInfo info)
            {
                nWinCount = info.winCount;
                nSeasonAllPoint = info.seasonAllPoint;
                nWeekAllCount = info.weekAllCount;
                nTripleKillCount = info.tripleKillCount;    
                nPentaKillCount = info.pentaKillCount;      
                nLegendaryCount = info.legendaryCount;       
                nSeasonPoint = info.seasonPoint;
                nMostPoint = info.mostPoint;
                // The achievement list is rebuilt only when the message carries one, so a null
                // list keeps the previous entries, or leaves the field null before the first fill.
                if (info.achievements != null)
                {
                    if (nNewAchievementIds == null)
                    {
                        nNewAchievementIds = new List<AchievementModel>();
                    }
                    nNewAchievementIds.Clear();
                    for (int j = 0; j < info.achievements.Count; j++)
                    {
                        nNewAchievementIds.Add(new AchievementModel( info.achievements[j]));
                    }
                }
                // The history list is created even when the message has none, so nHistoryRecords
                // is never null after any update; a null list in the message keeps the old
                // records.
                if (nHistoryRecords == null)
                {
                    nHistoryRecords = new List<LadderHistoryInfoModel>();
                }
                if (info.historyRecords != null)
                {
                    nHistoryRecords.Clear();
                    for (int j = 0; j < info.historyRecords.Count;j++)
                    {
                        nHistoryRecords.Add(new LadderHistoryInfoModel(info.historyRecords[j]));
                    }
                }
            }
        }

        /// <summary>
        /// Values set by SetUp; the reward lists are created once and then cleared and refilled, so
        /// after the first fill SeasonReward and WeekReward keep returning the same list objects.
        /// </summary>
        private int m_nCampSeasonPoint;
        private int m_nCampWeekPoint;
        private int m_dayMultReward;
        private List<LanderCampRewardInfo> m_ltSeasonReward;
        private List<LanderCampRewardInfo> m_ltWeekReward;
        private LadderSeasonCampInfo m_SeasonInfo;
        public int DayMultReward{ get { return m_dayMultReward; } }
        public LadderSeasonCampInfo LanderCampSeasonParam { get { return m_SeasonInfo; } }
        public int CampSeasonPoint { get { return m_nCampSeasonPoint; } }
        public int CampWeekPoint { get {  return m_nCampWeekPoint;} }
        public List<LanderCampRewardInfo>  SeasonReward {get {return m_ltSeasonReward; }}  
        public List<LanderCampRewardInfo> WeekReward { get { return m_ltWeekReward; } }
        public LanderCampModel(int id):base(id)
        {

        }

        public LanderCampModel(ELadderType type):base(type)
        {
        }

        public override void  SetUp(message.SLanderCampMatchResponseMsg597 msg)
	    {
            base.SetUp(msg);
            m_nCampSeasonPoint = msg.campSeasonPoint;
            m_nCampWeekPoint = msg.campWeekPoint;
            m_dayMultReward = msg.dayMultReward;
            m_nLadderSeason = msg.currSeasonId;
            m_nActiveBaseId = msg.activeBaseId;
            // A server state of 0 is replaced locally by comparing the reward id with the current
            // point total: it stays 0 while the id is larger, otherwise it becomes 2. For example,
            // with campSeasonPoint 300 a reward with id 200 and state 0 is stored as 2, and one
            // with id 500 stays 0; any non-zero state is kept as sent.
            int nState = 0;
            if (msg.seasonReward != null)
            {
                if (m_ltSeasonReward == null)
                {
                    m_ltSeasonReward = new List<LanderCampRewardInfo>();
                }
                m_ltSeasonReward.Clear();
                for (int i = 0; i < msg.seasonReward.Count; i++)
                {
                    nState = msg.seasonReward[i].rewardState;
                    if (nState == 0)
                    {
                        nState = (msg.seasonReward[i].rewardId) > m_nCampSeasonPoint ? 0 : 2;
                    }
                    m_ltSeasonReward.Add(new LanderCampRewardInfo(msg.seasonReward[i].rewardId,nState));
                }
            }
            // Same rule for the week list, compared against campWeekPoint instead; a null list in
            // the message leaves the previous week rewards in place.
            if (msg.weekReward != null)
            {
                if (m_ltWeekReward == null)
                {
                    m_ltWeekReward = new List<LanderCampRewardInfo>();
                }
                m_ltWeekReward.Clear();
                for (int i = 0; i < msg.weekReward.Count; i++)
                {
                    nState = msg.weekReward[i].rewardState;
                    if (nState == 0)
                    {
                        nState = (msg.weekReward[i].rewardId) > m_nCampWeekPoint ? 0 : 2;
                    }
                    m_ltWeekReward.Add(new LanderCampRewardInfo(msg.weekReward[i].rewardId, nState));
                }
            }
            base.SetUp(msg);
            // Runs after both lists are rebuilt so the red points reflect the derived states.
            RefreshRedPoint();
        }

        /// <summary>
        /// Looks up the reward by id in either list; an id found in neither is ignored and no red
        /// point is refreshed.
        /// </summary>
        public void UpdateReward(message.SGetLanderCampRewardResultMsg599 msg)
        {

            LanderCampRewardInfo info = IndexOf(msg.rewardId);
            if (info == null)
            {
                return;
            }
            info.nRewardState = msg.rewardState;
            RefreshRedPoint();
        }

        /// <summary>
        /// Each list sets its own red point to whether any entry reports IsGetAward; a list that
        /// has never been created leaves its red point untouched instead of clearing it.
        /// </summary>
        public void RefreshRedPoint()
        {

            bool bShow = false;
            if (m_ltSeasonReward != null)
            {
                for (int i = 0; i < m_ltSeasonReward.Count; i++)
                {
                    if (m_ltSeasonReward[i].IsGetAward())
                    {
                        bShow = true;
                        break;
                    }
                }
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderCampSeasonAward, bShow, false);
              
            }
             if (m_ltWeekReward != null)
            {
                 bShow = false;
                for (int i = 0; i < m_ltWeekReward.Count; i++)
                {
                    if (m_ltWeekReward[i].IsGetAward())
                    {
                        bShow = true;
                        break;
                    }
                }
                CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LadderCampLevelAward, bShow, false);
            }
        }

        /// <summary>
        /// Only the 10v10 type fills the season info here; other types get just the base handling.
        /// </summary>
        public override void ResponseLadderHistory(message.SResponseLadderHistoryMsg614 msg)
        {
            base.ResponseLadderHistory(msg);
            ELadderType type = m_eLadderType;
            switch (type)
            {
                case ELadderType.Ladder_10v10:
                    if (m_SeasonInfo == null)
                    {
                        m_SeasonInfo = new LadderSeasonCampInfo(msg.ladder10v10Info);
                    }
                    else
                    {
                        m_SeasonInfo.SetUp(msg.ladder10v10Info);
                    }
                    // nHistoryRecords is never null here because UpdateInfo always creates it; the
                    // flag is true only when at least one history record exists.
                    m_bHasGameParam = m_SeasonInfo.nHistoryRecords.Count == 0 ? false : true;
                    break;
            }
        }

        /// <summary>
        /// Searches the season list before the week list, so an id present in both resolves to the
        /// season entry; returns null when neither list has it or both lists are null.
        /// </summary>
        private LanderCampRewardInfo IndexOf(int nRewardId)
        {
            if (m_ltSeasonReward != null)
            {
                for (int i = 0; i < m_ltSeasonReward.Count; i++)
                {
                    if (m_ltSeasonReward[i].nRewardId == nRewardId)
                    {
                        return m_ltSeasonReward[i];
                    }
                }
            }
            if (m_ltWeekReward != null)
            {
                for (int i = 0; i < m_ltWeekReward.Count; i++)
                {
                    if (m_ltWeekReward[i].nRewardId == nRewardId)
                    {
                        return m_ltWeekReward[i];
                    }
                }
            
            }
            return null;
        }



    }
}
