/*
 * Holds one jewel_config row: per-hole inlay types, acquire items and opening levels as int
 * arrays, plus two linked bonus sets, each with activation conditions, a name text ID and grouped
 * property lists. The name properties resolve their text IDs on each access.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("jewel_config", true)]
    public class JewelConfigData : AData<JewelConfigData>
    {
        #region 成员
        [ADataAttribute.ParamProperty("hole_type"), ADataAttribute.ConvertIntArrayProperty]
        public int[] InlayType = null;
        [ADataAttribute.ParamProperty("acquire_item"), ADataAttribute.ConvertIntArrayProperty]
        public int[] acquire_item = null;
            
        [ADataAttribute.ParamProperty("hole_openlv"), ADataAttribute.ConvertIntArrayProperty]
        public int[] OpenLevelLimit = null;
        [ADataAttribute.ParamProperty("link_openlv")]
        public int CommonOpenLimit = 0;

        [ADataAttribute.ParamProperty("link_needs_1"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ActivateCommonConditions1 = null;
        [ADataAttribute.ParamProperty("link_name_1") ]
        public int link_name_1;
        [ADataAttribute.ParamProperty("link_prop_1"), ConvertIdAndIntValueGroup]
        public List<List<IdAndIntValue>> CommonProperties1 = null;

        [ADataAttribute.ParamProperty("link_needs_2"), ConvertIdAndIntValue]
        public List<IdAndIntValue> ActivateCommonConditions2 = null;
        [ADataAttribute.ParamProperty("link_name_2")]
        public int link_name_2;
        [ADataAttribute.ParamProperty("link_prop_2"), ConvertIdAndIntValueGroup]
        public List<List<IdAndIntValue>> CommonProperties2 = null;

        [ADataAttribute.ParamProperty("name") ]
        public int nName;
        #endregion

        #region 附加属性
        /// <summary>
        /// These text lookups run on every access and are not cached.
        /// </summary>
        public string CommonName1 { get { return CTools.GetTextByStrID(link_name_1); } }
        public string CommonName2 { get { return CTools.GetTextByStrID(link_name_2); } }
        public string PartName { get { return CTools.GetTextByStrID(nName); } }
        #endregion
        /// <summary>
        /// Not bound to any column: each row starts with five false flags and changes only if code
        /// writes to the array.
        /// </summary>
        public bool[] m_arrRedKey = new bool[5] { false, false, false, false, false };
    }
}
