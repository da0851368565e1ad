/*
 * Row type for the union_medal_chest table. It holds the chest's name and description as TxtData,
 * the rank limit, the season in which the chest can be opened, and the cost list for opening it
 * once.
 */
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    [CSVData("union_medal_chest", true)]
    public class UnionMedalChestData : AData<UnionMedalChestData>
    {
        /// <summary>
        /// 表格名字
        /// </summary>
        [ADataAttribute.ParamProperty("medal_chest_name")]
        [ConvertTxtData]
        public TxtData ChestName;
        /// <summary>
        /// 表格描述
        /// </summary>
        [ADataAttribute.ParamProperty("medal_chest_text")]
        [ConvertTxtData]
        public TxtData Chest_des;

        [ADataAttribute.ParamProperty("medal_chest_rank_limit")]
        public int nRank;

        /// <summary>
        /// 表格可以开启的赛季
        /// </summary>
        [ADataAttribute.ParamProperty("medal_chest_home_season")]
        public int nSeason;


        /// <summary>
        /// 一次开启宝箱的钻石消耗
        /// </summary>
        [ADataAttribute.ParamProperty("medal_opening_consume")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> opencost;

    }
}
