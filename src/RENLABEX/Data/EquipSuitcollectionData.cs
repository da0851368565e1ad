using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 装备系统套装集表
    /// </summary>
    [CSVData("equip_suitcollection")]
    public class EquipSuitcollectionData : AData<EquipSuitcollectionData>
    {
        /// <summary>
        /// 集ID
        /// </summary>
        [ADataAttribute.ParamProperty("collection_id")]
        public int collection_id;

        /// <summary>
        /// 集名字
        /// </summary>
        [ADataAttribute.ParamProperty("collection_name")]
        public int collection_name;
    }
}
