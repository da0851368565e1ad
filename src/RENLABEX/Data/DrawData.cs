/*
 * Row type for the draw_lots table. It holds the countdown, the refresh cost, the draws per round,
 * the consumed item ids, and the reward lists shown for low, ordinary and senior draws.
 */
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    /// The cost array and the three reward lists are parsed from their cells by ConvertIntArry and
    /// ConvertIdAndIntValue as the table loads.
    /// </summary>
    [LiteExtra.CSVData("draw_lots", true)]
    public class DrawData : LiteExtra.AData<DrawData>
    {

        //签文崩盘时间
        [LiteExtra.ADataAttribute.ParamProperty("countdown")]
        public int CDMin;
        //刷新消耗钻石数
        [LiteExtra.ADataAttribute.ParamProperty("update_cost")]
        public int RefreshCost;
        //单次抽取签文次数
        [LiteExtra.ADataAttribute.ParamProperty("number")]
        public int DrawTotalCount;


        //消耗物品类型
        [LiteExtra.ADataAttribute.ParamProperty("cost")]
        [ConvertIntArry]
        public int[] arrCosts;
        //下等签显示
        [LiteExtra.ADataAttribute.ParamProperty("low_reward")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_baditems;
        //中等签显示
        [LiteExtra.ADataAttribute.ParamProperty("ordinary_reward")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_normalitems;

        //上等签显示
        [LiteExtra.ADataAttribute.ParamProperty("senior_reward")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_goodlitems;
    }
}
