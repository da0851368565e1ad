/*
 * Holds one row of the "tomb_order_totletask" table, with integer name and description ids, the
 * tomb_order it belongs to, experience granted, sort order and a picture id. The Type field comes
 * with two generic parameters, and every field is a plain integer with no converter.
 */
using LiteExtra;
using System;

namespace RENLABEX.Data
{
    [CSVDataAttribute("tomb_order_totletask", true)]
    public class TombOrderTotleTaskData : AData<TombOrderTotleTaskData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int Name;
        [ADataAttribute.ParamProperty("des")]
        public int Des;
        [ADataAttribute.ParamProperty("tomb_order")]
        public int tomb_order;
        [ADataAttribute.ParamProperty("exp")]
        public int exp;
        [ADataAttribute.ParamProperty("sort")]
        public int Sort;
        [ADataAttribute.ParamProperty("type")]
        public int Type;
        [ADataAttribute.ParamProperty("pic")]
        public int pic;
        [ADataAttribute.ParamProperty("para1")]
        public int Para1;
        [ADataAttribute.ParamProperty("para2")]
        public int Para2;
    }
}
