/*
 * Enumerates the achievement analysis modes, with None at 0 and two modes at 1 and 2.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public enum AchievementAnalysisType
    {
        None = 0,
        Num = 1,//根据个数计分
        List = 2,//根据列表处理
    }
}
