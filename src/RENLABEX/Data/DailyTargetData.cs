/*
 * Row type for the seven_goals table, describing one day. It holds a red point id, the daily and
 * growth goal id lists, and a gift bag with icons, descriptions, current and original prices and
 * claim days. The three title properties turn the stored text ids into strings through
 * CTools.GetTextByStrID on every read, with no caching.
 */
using System.Collections.Generic;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("seven_goals", true)]
    public class DailyTargetData : LiteExtra.AData<DailyTargetData>
    {

        [LiteExtra.ADataAttribute.ParamProperty("redpoint_id")]
        public int nRedPointID;

        [LiteExtra.ADataAttribute.ParamProperty("days")]
        public int nDay;

        [LiteExtra.ADataAttribute.ParamProperty("daily_goals")]
        [ConvertIntArry]
        public int[] arrDailyTargetId;

        /// <summary>
        /// Text id that oDailyTargetTitle resolves.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("daily_goals_txt")]
        public int daily_goals_txt;

        [LiteExtra.ADataAttribute.ParamProperty("growth_target")]
        [ConvertIntArry]
        public int[] arrGrowTargetId;

        /// <summary>
        /// Text id that oGrowTargetTitle resolves.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("growth_target_txt")]
        public int growth_target_txt;

        /// <summary>
        /// 礼包相关字段
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("gift_bag")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] gift_bag;

        /// <summary>
        /// Text id that oGiftTargetTitle resolves for the gift bag heading.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("gift_bag_txt")]
        public int gift_bag_txt;

        /// <summary>
        /// 礼包散件
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("gift_icon")]
        [ConvertIntArry]
        public int[] nGiftIconSource;

        [LiteExtra.ADataAttribute.ParamProperty("gift_introduced")]
        [ConvertIntArry]
        public int[] arrGiftAwardDesId;

        [LiteExtra.ADataAttribute.ParamProperty("present_price")]
        public int nGiftBuyPrice = 0;

        [LiteExtra.ADataAttribute.ParamProperty("original_price")]
        public int nGiftOriginalPrice = 0;

        [LiteExtra.ADataAttribute.ParamProperty("gift_days")]
        public int nGiftGetDays;

        public string oDailyTargetTitle
        {
            get
            {
                return CTools.GetTextByStrID(daily_goals_txt);
            }
        }

        public string oGrowTargetTitle
        {
            get
            {
                return CTools.GetTextByStrID(growth_target_txt);
            }
        }

        public string oGiftTargetTitle
        {
            get
            {
                return CTools.GetTextByStrID(gift_bag_txt);
            }
        }

    }
}
