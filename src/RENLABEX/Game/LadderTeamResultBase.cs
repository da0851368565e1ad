/*
 * Holds the before-and-after ladder grade, star and experience from a ladder reward message, on
 * top of the shared result data that the base class fills. SetUp copies the six values and drops
 * both cached grade templates. The two template properties then look up LadderSmallLevelData by
 * the old or new grade on first read and keep what they find.
 */
using System;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
    public class LadderTeamResultBase:LadderResultBase
    {
        //玩家天梯段位
        public Int32 m_nOldLadderGrade = 0;
        //玩家天梯星级
        public Int32 m_nOldLadderStar = 0;
        //玩家天梯经验
        public Int32 m_nOldLadderExp = 0;

        public Int32 m_nNewLadderGrade = 0;
        public Int32 m_nNewLadderStar = 0;
        public Int32 m_nNewLadderExp = 0;

        /// <summary>
        /// Caches filled lazily by the properties below; a grade with no table entry leaves the
        /// cache null, so the lookup runs again on each read.
        /// </summary>
        private LadderSmallLevelData m_OldSamllLevelTemplate;
        private LadderSmallLevelData m_NowSamllLevelTemplate;

        public LadderSmallLevelData NowSamllLevelTemplate
        {
            get 
            {
                if (m_NowSamllLevelTemplate == null)
                {
                    LiteExtra.AData<RENLABEX.Data.LadderSmallLevelData>.Dict.TryGetValue(m_nNewLadderGrade, out m_NowSamllLevelTemplate);
                }
                return m_NowSamllLevelTemplate; 
            }
        }

        public LadderSmallLevelData OldSamllLevelTemplate
        {
            get
            {
                if (m_OldSamllLevelTemplate == null)
                {
                    LiteExtra.AData<RENLABEX.Data.LadderSmallLevelData>.Dict.TryGetValue(m_nOldLadderGrade, out m_OldSamllLevelTemplate);
                }             
                return m_OldSamllLevelTemplate;
            }
        }

        public override void SetUp(message.SSendLadderRewardMsg626 msg)
        {
            base.SetUp(msg);
            m_nOldLadderGrade = msg.oldLadderGrade;
            m_nOldLadderExp = msg.oldLadderExp;
            m_nOldLadderStar = msg.oldLadderStar;
            m_nNewLadderExp = msg.newLadderExp;
            m_nNewLadderGrade = msg.newLadderGrade;
            m_nNewLadderStar = msg.newLadderStar;
            // Reset after the grades change so the next property read fetches the template for the
            // new grades instead of a stale one.
            m_OldSamllLevelTemplate = null;
            m_NowSamllLevelTemplate = null;
        }
    }
}
