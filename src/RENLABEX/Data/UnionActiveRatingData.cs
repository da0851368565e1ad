/*
 * Holds one guild level's activity values per week and sums them from a chosen week to the end of
 * the array.
 */
using System;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    // 公会活力总量表
    [Serializable]
    [CSVDataAttribute("unionactive_rating_table")]
    public class UnionActiveRatingData : AData<UnionActiveRatingData>
    {
        [ParamProperty("guild_level")]
        public int guild_level;                             // 公会等级

        [ParamProperty("gain_activity")]
        [ConvertIntArrayProperty]
        public int[] gain_activity;                         // 每周公会活跃度信息数组

        /// <summary>
        /// 公会活动，为1周的活跃度总量
        /// </summary>
        /// <returns></returns>
        public int GetTotalActivity()
        {
            return GetActivityByWeek(1);
        }
        /// <summary>
        /// 获取总活跃度，根据本周
        /// </summary>
        /// <param name="week">公会活跃度等级天数刷新，本周为1，下周为2 </param>
        /// <returns></returns>
        public int GetActivityByWeek(int week)
        {
            int total = 0;
            // Adds entries from index week-1 through the last, so {10,20,30} gives 60 for week 1
            // and 50 for week 2. A week past the end gives 0, and week must be at least 1.
            for (int i = gain_activity.Length - 1; i >= week - 1; i--)
            {
                total += gain_activity[i];
            }
            return total;
        }
    }
}
