/*
 * Computes progress and target for family and union achievements, chosen by the achievement type
 * read from the table on first use, since the base constructor already calls this method.
 * Creating, joining and bonfire goals hand off to UpdateProgress, which takes progress from server
 * parameters. Building-level and activity goals read live union data instead and set
 * BUpdateAchievementProgress so that OpenUpdateProgress recomputes them later.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteExtra;
    using System.Collections.Generic;

    public class CAchievementFamily : CAchievementBase
    {
        public CAchievementFamily(AchievementData _aData, CLogicAchievement logic)
            : base(_aData, logic)
        {

        }

        public override void AnalysisFinishCondition()
        {
            if (m_eAchievementType == AchievementTypeEnum.None)
            {
                m_eAchievementType = (AchievementTypeEnum)m_aData.condition;
            }

            int result = 0;
            // Types not handled below keep this target with progress 0, so their ratio stays near
            // zero.
            m_nAnalysisSingle = 10000000;
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.CreateFamily:
                case AchievementTypeEnum.AddFamily://加入家族
                    TypeAnalysis = AchievementAnalysisType.Num;
                    m_nAnalysisSingle = SplitSingleInt();
                    // UpdateProgress uses the first server parameter as progress against this
                    // target and forces full progress when finished, standing in for the base call
                    // that the early return skips.
                    UpdateProgress();
                    // Returns early on purpose: UpdateProgress has already set both progress
                    // values.
                    return;
                case AchievementTypeEnum.UnionBuildLevel://家族建筑等级
                     TypeAnalysis = AchievementAnalysisType.Num;
                    // Example: a condition parameter of "3,5" compares building 3's live level
                    // with 5, while "-1,5" compares the server value with 5. With fewer than two
                    // numbers, the target stays at 10000000 and progress stays at 0.
                    List<int> res = SplitString(",".ToCharArray());
                    if (res.Count >= 2)
                    {
                        // A building ID of -1 means any building; progress then comes from the
                        // server instead of live union data.
                        if (res[0]==-1)
                        {
                            m_nAnalysisSingle = res[1];
                             UpdateProgress();
                             return;
                        }
                        else
                        {
                            m_nAnalysisSingle = res[1];
                            result = m_cLogic.m_iMoudlePlay.LogicUnion.GetUnionBuildLevelByID(res[0]);
                        }
                    }
                     // Set even when parsing yields fewer than two numbers, so OpenUpdateProgress
                     // still re-runs this branch.
                     BUpdateAchievementProgress = true;
                    break;
                case AchievementTypeEnum.UnionBonfire: //家族篝火祭
                     TypeAnalysis = AchievementAnalysisType.Num;
                    // A single participation completes it.
                    m_nAnalysisSingle = 1;
                     UpdateProgress();
                    return;

                // Both activity goals take their target from the first condition number and their
                // progress from the player's union info.
                case AchievementTypeEnum.UnionActiveWeek: //家族周活跃度
                    TypeAnalysis = AchievementAnalysisType.Num;
                    m_nAnalysisSingle = SplitSingleInt();
                    // With no union info, progress stays at 0.
                    if (m_cLogic.m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
                    {
                        result = m_cLogic.m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionWeekActiveNum;
                    }
                    
                    BUpdateAchievementProgress = true;
                    break;
                case AchievementTypeEnum.UnionActiveInAll: //家族总活跃度达到
                    TypeAnalysis = AchievementAnalysisType.Num;
                    m_nAnalysisSingle = SplitSingleInt();
                    if (m_cLogic.m_iMoudlePlay.LogicUnion.playerUnionInfo != null)
                    {
                        result = m_cLogic.m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionActive;
                    }
                    BUpdateAchievementProgress = true;
                    break;
            }
            nProgress = result;
            nMaxProgress = m_nAnalysisSingle;

            base.AnalysisFinishCondition();
        }
    }

}
