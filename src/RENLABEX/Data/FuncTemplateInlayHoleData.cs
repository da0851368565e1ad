/*
 * Holds one row of the temp_inset_hole table: an int-array column of item ids and two columns that
 * ConvertIdAndIntValue turns into IdAndIntValue lists.
 */
namespace RENLABEX.Data {
    using System.Collections.Generic;
    using UnityEngine;
    using LiteCommon;
    using LiteExtra;

    [CSVDataAttribute("temp_inset_hole")]
    public class FuncTemplateInlayHoleData : AData<FuncTemplateInlayHoleData> {
        [ADataAttribute.ParamProperty("inset_item_library")]
        [ConvertIntArry]
        public int[] arrItemId;

        [ADataAttribute.ParamProperty("inset_item")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltItemTypeAndQuality;

        [ADataAttribute.ParamProperty("inset_property")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltProperty;

        [ADataAttribute.ParamProperty("item_number")]
        public int nNum = -1;

        [ADataAttribute.ParamProperty("inset_desc")]
        public int nDesc = -1;
    }
}
