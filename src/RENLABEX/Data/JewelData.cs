/*
 * Binds one row of the jewel table: item ID, type and level, two ID/value lists read from the prop
 * and items_id columns, a little_icon ID and a d_exp value.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    // 宝石原型数据
    [CSVData("jewel", true)]
    public class JewelData : AData<JewelData>
    {
        #region 成员
        [ADataAttribute.ParamProperty("item_id")]
        public int JewelItemID = 0;

        [ADataAttribute.ParamProperty("type")]
        public int JewelType = 0;

        [ADataAttribute.ParamProperty("jewel_level")]
        public int JewelLevel = 0;

        [ADataAttribute.ParamProperty("prop"), ConvertIdAndIntValue]
        public List<IdAndIntValue> JewelProperties = null;

        [ADataAttribute.ParamProperty("items_id"), ConvertIdAndIntValue]
        public List<IdAndIntValue> CostMaterials = null;

        [ADataAttribute.ParamProperty("little_icon")]
        public int little_icon;

        [ADataAttribute.ParamProperty("d_exp")]
        public int d_exp;
        #endregion
    }
}
