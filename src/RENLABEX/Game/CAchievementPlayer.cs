/*
 * Handles online-time, speaking-count and open-system achievements. AnalysisFinishCondition runs
 * from the base constructor and again on updates. It reads the target from condition_param and the
 * current count from the server progress parameters through UpdateProgress. For the two
 * online-time types it also derives timeScale once from the first condition field, and
 * AchievementProgressText divides both numbers by it.
 */
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 玩家成就
    /// </summary>
    public class CAchievementPlayer : CAchievementBase
    {
        /// <summary>
        /// 在线时长在线增长数和鉴赏在线时间都为:每X分钟
        /// </summary>
        public int timeScale;

        public CAchievementPlayer(AchievementData _aData, CLogicAchievement logic)
            : base(_aData, logic)
        {

        }

        /// <summary>
        /// 重写
        /// </summary>
        public override string AchievementProgressText()
        {
            switch (m_eAchievementType)
            {
                case AchievementTypeEnum.OnLineTime:
                case AchievementTypeEnum.OnLineOverlayTime:
                    {
                        string strColor = !bFinish ? "8b8179" : "5e8c4b";
                        string strValue = null;
                        string strMaxValue = null;

                        // The maximum is divided as floats, but x uses integer division before
                        // conversion, so x is always whole. Example: nProgress 1500, nMaxProgress
                        // 2880 and timeScale 1440 display "1/2".
                        float y = ((float)nMaxProgress) / ((float)timeScale);
                        float x = nProgress / timeScale;

                        strValue = x % 1 > 0 ? x.ToString("0") : x.ToString();
                        strMaxValue = y % 1 > 0 ? y.ToString("0") : y.ToString();

                        string rValue = string.Format("{0}/{1}", strValue, strMaxValue);
                        return string.Format("[{0}]{1}[-]", strColor, rValue);
                    }
            }
            return base.AchievementProgressText();
        }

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
                case AchievementTypeEnum.OnLineTime: // 连续在线时长达到:7天,0
                case AchievementTypeEnum.OnLineOverlayTime://累计在线时长达到X小时
                    TypeAnalysis = AchievementAnalysisType.Num;
                    // timeScale is derived only once. The first run happens inside the base
                    // constructor, while the field is still 0.
                    if (timeScale == 0)
                    {
                        int mode = SplitSingleInt();
                        // Mode values other than 1 to 5 keep a scale of 1.
                        timeScale = 1;
                        switch (mode)
                        {
                            case 1:
                                timeScale = 1 * 24 * 60 * 365;

                                break;
                            case 2:
                                timeScale = 12 * 60 * 60;

                                break;
                            case 3:
                                timeScale = 24 * 60;

                                break;
                            case 4:
                                timeScale = 60;
                                break;
                            case 5:
                                timeScale = 1;

                                break;
                        }
                    }
                    // The target is the second comma field of condition_param.
                    AnalysisServerParam(1, ref m_nAnalysisSingle);

                    UpdateProgress();             
                    break;
                case AchievementTypeEnum.OverlaySpeak://纵横天下发言X次
                    TypeAnalysis = AchievementAnalysisType.Num;
                    AnalysisServerParam(1, ref m_nAnalysisSingle);
                     UpdateProgress();
                    break;

                case AchievementTypeEnum.OpenSystem://开启第X个开放系统
                    TypeAnalysis = AchievementAnalysisType.Num;
                    // Opening a system is a single step, so the target is fixed at 1 and the first
                    // server parameter supplies progress.
                    m_nAnalysisSingle =   1;
                     UpdateProgress();
                    break;
                default:
                    // Other types report 0 against 10000000.
                    nProgress = result;
                    nMaxProgress = m_nAnalysisSingle;
                    break;
            }

            base.AnalysisFinishCondition();
        }
    }
}
