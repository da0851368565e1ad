/*
 * Holds one row of the "tomb_order" table: two recharge strings, a total experience cap and a
 * weekly one, a description id and a maximum level. The recharge strings have no converter
 * attribute, so their contents stay raw for callers to parse.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("tomb_order", true)]
    public class TombOrderData : AData<TombOrderData>
    {
        [ADataAttribute.ParamProperty("upgrade_recharge")]
        public string Upgrade_recharge;
        [ADataAttribute.ParamProperty("level_recharge")]
        public string Level_recharge;
        [ADataAttribute.ParamProperty("exp_limit")]
        public int Exp_limit;
        [ADataAttribute.ParamProperty("exp_weekly")]
        public int Exp_weekly;
        [ADataAttribute.ParamProperty("des")]
        public int des;
        [ADataAttribute.ParamProperty("max_level")]
        public int max_level;
    }
}
