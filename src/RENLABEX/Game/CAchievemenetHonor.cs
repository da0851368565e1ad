/*
 * Tracks an honour-level achievement: the target is the first number in the table's condition
 * parameter and progress is the player's current honour level. Because it reads live state,
 * OpenUpdateProgress can re-run this analysis at any time.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteCommon;
    using LiteExtra;

    public class CAchievemenetHonor : CAchievementBase
    {
        public CAchievemenetHonor(AchievementData _aData, CLogicAchievement logic)
            : base(_aData, logic)
        {

        }

        //达到荣誉XXX阶
        public override void AnalysisFinishCondition()
        {
            TypeAnalysis = AchievementAnalysisType.Num;
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }
            int result = 0;
            // This large default target applies to any type the switch does not handle, keeping
            // progress at 0 and the ratio near zero.
            m_nAnalysisSingle = 10000000;
            
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.HonorLevel://达到荣誉XXX阶
                    m_nAnalysisSingle = SplitSingleInt();
                    // Progress is the current honour level read from role info, not a server
                    // parameter.
                    result = m_cLogic.m_iMoudlePlay.RoleInfo.HonorLevel;
                    // Lets OpenUpdateProgress re-run this analysis to pick up a changed honour
                    // level.
                    BUpdateAchievementProgress = true;
                    break;

            }
            nProgress = result;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

}
