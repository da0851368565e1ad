/*
 * Handles the touch-point count achievement. The target is the first comma field of
 * condition_param and the current count is the server's first progress parameter, which
 * UpdateProgress turns into progress. Any other condition type reports 0 against 10000000.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;

    public class CAchievementTouchPoint : CAchievementBase
    {
        public CAchievementTouchPoint(AchievementData _aData, CLogicAchievement logic)
            : base(_aData, logic)
        {

        }

        //昏倒触点达到XX次
        public override void AnalysisFinishCondition()
        {
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }
            int result = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.TouchPoint://昏倒触点达到XX次
                    TypeAnalysis = AchievementAnalysisType.Num;
                    m_nAnalysisSingle = SplitSingleInt();
                    // Reads ltProgressParam[0]; before UpdateParam supplies server data, progress
                    // is 0.
                    UpdateProgress();
                    break;
                default:
                    nProgress = result;
                    nMaxProgress = m_nAnalysisSingle;
                    break;
            }

            base.AnalysisFinishCondition();
        }
    }

}
