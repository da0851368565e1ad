/*
 * Holds one row of the meridians table. Plain int columns map straight to fields, acupoint_id goes
 * through the int-array converter, and ConvertIdAndIntValueGroup turns reward_show into a list of
 * IdAndIntValue lists.
 */
namespace RENLABEX.Data {
    using System.Collections.Generic;

    using LiteCommon;
    using LiteExtra;

    [CSVDataAttribute("meridians")]
    public class MeridiansData : AData<MeridiansData> {
        [ADataAttribute.ParamProperty("meridian_name")]
        public int meridianName;

        [ADataAttribute.ParamProperty("acupoint_id")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] acupointId;

        [ADataAttribute.ParamProperty("reach_condition")]
        public int reachCondition;

        [ADataAttribute.ParamProperty("present_condition")]
        public int presentCondition;

        [ADataAttribute.ParamProperty("meridian_sort")]
        public int meridianSort;

        [ADataAttribute.ParamProperty("reward_show")]
        [ConvertIdAndIntValueGroup]
        public List<List<IdAndIntValue>> rewardShow;

        [ADataAttribute.ParamProperty("effect_path")]
        public int effectPath;
    }
}
