/*
 * Holds one task row of the "tomb_order_task" table. Name and description are integer ids rather
 * than text, and the task is linked to a tomb_order by an integer. The row gives the experience
 * granted, a repeatable flag, a week and a sort order. Type, para1 and para2 are generic task
 * parameters, and Go_to stays a raw string.
 */
using LiteExtra;
using System;

namespace RENLABEX.Data
{
    [CSVDataAttribute("tomb_order_task", true)]
    public class TombOrderTaskData : AData<TombOrderTaskData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int Name;
        [ADataAttribute.ParamProperty("des")]
        public int Des;
        [ADataAttribute.ParamProperty("tomb_order")]
        public int tomb_order;
        [ADataAttribute.ParamProperty("is_repeatable")]
        public int Is_repeatable;
        [ADataAttribute.ParamProperty("exp")]
        public int exp;
        [ADataAttribute.ParamProperty("go_to")]
        public string Go_to;
        [ADataAttribute.ParamProperty("week")]
        public int Week;
        [ADataAttribute.ParamProperty("sort")]
        public int Sort;
        [ADataAttribute.ParamProperty("type")]
        public int Type;
        [ADataAttribute.ParamProperty("para1")]
        public int Para1;
        [ADataAttribute.ParamProperty("para2")]
        public int Para2;
    }
}
