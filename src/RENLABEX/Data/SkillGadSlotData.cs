using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 技能机甲槽位表。描述技能机甲槽位相关信息的数据表。
    /// </summary>
    [CSVData("skill_gad_slot", true)]
    public class SkillGadSlotData : AData<SkillGadSlotData>
    {
        /// <summary>
        /// 机槽ID
        /// </summary>
        [ParamProperty("id")]
        public int gadSlotID;

        /// <summary>
        /// 机槽类型
        /// </summary>
        [ParamProperty("slot_type")]
        public int slotType;

        /// <summary>
        /// 默认开机技能
        /// </summary>
        [ParamProperty("by_skill")]
        public int bySkill;

        /// <summary>
        /// 可插入机甲ID
        /// </summary>
        [ParamProperty("insert_gad")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] insertGad;

        /// <summary>
        /// 可插入机甲最大等级
        /// </summary>
        [ParamProperty("gad_lvl_limit")]
        public int gadLevelLimit;
    }
}
