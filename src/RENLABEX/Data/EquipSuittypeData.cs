using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 装备系统套装分类表
    /// </summary>
    [CSVData("equip_suittype")]
    public class EquipSuittypeData : AData<EquipSuittypeData>
    {
        /// <summary>
        /// 类型标签
        /// </summary>
        [ADataAttribute.ParamProperty("toggle_type")]
        public int toggle_type;

        /// <summary>
        /// 筛选套装类别
        /// </summary>
        [ADataAttribute.ParamProperty("suit_type")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] suit_type;
    }
}
