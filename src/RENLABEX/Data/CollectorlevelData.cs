/*
 * Each row of the "collectorlevel" table holds one collector level's values: the points needed to
 * level up, a description ID, an appraisal value, a repair rate bonus stored as a float, and a
 * repair interval.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 皇家收藏家等级数据
    /// </summary>
    [CSVData("collectorlevel")]
    public class CollectorlevelData : AData<CollectorlevelData>
    {
        [ADataAttribute.ParamProperty("levelup_collector_point")]
        public int nLevelUpNeedPoint;//需以升级的积分
        [ADataAttribute.ParamProperty("collection_description")]
        public int nCollecDepict;//描述

        [ADataAttribute.ParamProperty("age_appraisal")]
        public int age_appraisal;//鉴定意见
        [ADataAttribute.ParamProperty("repair_rateadd")]
        public float repair_rateadd;//修理速度加成
        [ADataAttribute.ParamProperty("repair_interval")]
        public int repair_interval;//修理速度上限 废弃不使用
    }
}
