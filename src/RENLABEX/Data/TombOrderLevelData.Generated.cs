/*
 * Holds one level row of the "tomb_order_level" table: its number, the experience it needs and a
 * special-level flag. It also stores the integer tomb_order it belongs to. The reward, extra
 * reward and special item fields stay as raw strings with no converter attribute.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVDataAttribute("tomb_order_level", true)]
    public class TombOrderLevelData : AData<TombOrderLevelData>
    {
        [ADataAttribute.ParamProperty("level")]
        public int Level;
        [ADataAttribute.ParamProperty("need_exp")]
        public int Need_exp;
        [ADataAttribute.ParamProperty("reward")]
        public string reward;
        [ADataAttribute.ParamProperty("extra_reward")]
        public string Extra_reward;
        [ADataAttribute.ParamProperty("is_special")]
        public int Is_special;
        [ADataAttribute.ParamProperty("special_item")]
        public string Special_item;
        [ADataAttribute.ParamProperty("tomb_order")]
        public int tomb_order;
    }
}
