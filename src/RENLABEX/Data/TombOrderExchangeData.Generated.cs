/*
 * Holds one exchange entry of the "tomb_order_exchange" table. The item and tomb_order fields stay
 * as raw strings with no converter. Price, purchase limit, required level and sort order are plain
 * integers.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("tomb_order_exchange", true)]
    public class TombOrderExchangeData : AData<TombOrderExchangeData>
    {
        [ADataAttribute.ParamProperty("item")]
        public string Item;
        [ADataAttribute.ParamProperty("price")]
        public int Price;
        [ADataAttribute.ParamProperty("tomb_order")]
        public string tomb_order;
        [ADataAttribute.ParamProperty("limit_num")]
        public int limit_num;
        [ADataAttribute.ParamProperty("need_level")]
        public int Need_level;
        [ADataAttribute.ParamProperty("sort")]
        public int sort;
    }
}
