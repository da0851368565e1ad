/*
 * Declares the row type for the eightdiagram_rebuild table; each ParamProperty attribute binds a
 * column to an int field loaded through the AData base.
 */
using UnityEngine;
using LiteExtra;
using message;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("eightdiagram_rebuild")]
    public class BaGuaPaiChongZhuData : AData<BaGuaPaiChongZhuData>
    {
        [ADataAttribute.ParamProperty("rebuild_attribute_value")]
        public int nRebuildAttributeValue;     /// <可重铸：属性ID;属性数值下限;属性数值上限
        [ADataAttribute.ParamProperty("rebuild_attribute_quality")]
        public int nRebuildAttributeQuality;   /// <可重铸：属性品质百分比
    }

}
