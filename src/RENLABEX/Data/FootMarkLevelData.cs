/*
 * Maps rows of the footmark_level table: experience needed and gained, cost and crit lists parsed
 * into id-value pairs, a float success value, the grade, and shop ids as an int array.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("footmark_level")]
    public class FootMarkLevelData : AData<FootMarkLevelData>
    {
        [ADataAttribute.ParamProperty("level")]
        public int level;

        [ADataAttribute.ParamProperty("need_exp")]
        public int need_exp;

        [ADataAttribute.ParamProperty("get_exp")]
        public int get_exp;

        [ADataAttribute.ParamProperty("levelup_moneycost")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltLevelMoneyCost;

        [ADataAttribute.ParamProperty("levelup_cost")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltLevelup_cost;

        [ADataAttribute.ParamProperty("levelup_critcal")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltLevelup_critcal;

        /// <summary>
        /// Read as a float, unlike the int columns around it.
        /// </summary>
        [ADataAttribute.ParamProperty("levelup_success")]
        public float levelup_success;

        [ADataAttribute.ParamProperty("levelup_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltLevelup_prop;

        [ADataAttribute.ParamProperty("grade")]
        public int grade;

        /// <summary>
        /// Column shop_id is split into an int array by ConvertIntArry rather than held as a single
        /// id.
        /// </summary>
        [ADataAttribute.ParamProperty("shop_id")]
        [ConvertIntArry]
        public int[] arrCostShopId;
    }
}
