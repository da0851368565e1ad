/*
 * Maps rows of the footmark table. Most columns load straight into int fields or an id-value list,
 * while the universal activation cost stays as text until LtUniversalActiveCost first parses it
 * into a cached ItemNeed array.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("footmark")]
    public class FootMarkData : AData<FootMarkData>
    {
        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;

        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;

        [ADataAttribute.ParamProperty("rp_id")]
        public int rp_id;

        [ADataAttribute.ParamProperty("pic_id")]
        public int pic_id;

        [ADataAttribute.ParamProperty("effects_id")]
        public int effects_id;

        [ADataAttribute.ParamProperty("type")]
        public int footMarkType;

        /// <summary>
        /// Converted into id and value pairs by ConvertIdAndIntValue as the row loads.
        /// </summary>
        [ADataAttribute.ParamProperty("default_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltdefault_prop;

        [ADataAttribute.ParamProperty("max_level")]
        public int max_level;

        [ADataAttribute.ParamProperty("sort_id")]
        public int sort_id;

        [ADataAttribute.ParamProperty("item_id")]
        public int item_id;

        [ADataAttribute.ParamProperty("grade_id")]
        public int grade_id;

        [ADataAttribute.ParamProperty("item_num")]
        public int item_num;

        /// <summary>
        /// Raw cost text kept for the lazy getter below; a change after the first successful parse
        /// is not picked up.
        /// </summary>
        [ADataAttribute.ParamProperty("universal_activation")]
        public string universal_activation;

        private ItemNeed[] ltUniversalActiveCost;

        /// <summary>
        /// 徽记通用激活消耗
        /// </summary>
        public ItemNeed[] LtUniversalActiveCost
        {
            get
            {
                // Parses once, and later reads return the same array; a null result, though, is
                // parsed again on the next read.
                if (null == ltUniversalActiveCost)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(universal_activation, out obj);
                    ltUniversalActiveCost = obj as ItemNeed[];
                }
                return ltUniversalActiveCost;
            }
        }
    }
}
