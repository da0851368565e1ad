/*
 * Tracks the two pet-battle conditions by reading live totals from the pet logic instead of server
 * progress parameters. AnalysisFinishCondition runs from the base constructor and again through
 * OpenUpdateProgress. It takes the target from the first comma field of condition_param and the
 * current value from m_cLogic.m_iMoudlePlay.PetLogic. The base then pins progress to the maximum
 * once the achievement is finished.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;

    public class CAchievemenetPet : CAchievementBase
    {
        public CAchievemenetPet(AchievementData _aData, CLogicAchievement logic)
            : base(_aData, logic)
        {

        }

        public override void AnalysisFinishCondition()
        {
            TypeAnalysis = AchievementAnalysisType.Num;
            if (m_eAchievementType == AchievementTypeEnum.None)
            { 
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }
            int result = 0;
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                
                case AchievementTypeEnum.PetBattleBreakThroughNum: //羽妖战阵累积突破次数达到X次
                    m_nAnalysisSingle = SplitSingleInt();
                    result = m_cLogic.m_iMoudlePlay.PetLogic.GetPetBattleSumBreakThroughNum();
                    // With this flag set, OpenUpdateProgress re-runs this analysis later to pick
                    // up fresh pet totals.
                    BUpdateAchievementProgress = true;
                    break;
                case AchievementTypeEnum.PetBattleLevel:  //羽妖等级累计条目数达到XX条
                    m_nAnalysisSingle = SplitSingleInt();
                    result = m_cLogic.m_iMoudlePlay.PetLogic.GetPetBattleSumLevel();
                    BUpdateAchievementProgress = true;
                    break;
            }
            nProgress = result;
            nMaxProgress = m_nAnalysisSingle;
            base.AnalysisFinishCondition();
        }
    }

}
