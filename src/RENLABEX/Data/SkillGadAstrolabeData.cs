/*
 * Describes a skill mech energy dial row from "skill_gad_astrolabe" with its refund, unlock cost
 * and per-light cost lists. Name resolves the name text id through CTools.GetTextByStrID.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 技能机甲能量盘配置表。描述技能机甲能量盘相关信息的数据表。
    /// </summary>
    [CSVData("skill_gad_astrolabe")]
    public class SkillGadAstrolabeData : AData<SkillGadAstrolabeData>
    {
        /// <summary>
        /// 能量盘ID
        /// </summary>
        [ParamProperty("id")]
        public int gadSlotID;

        /// <summary>
        /// 名称
        /// </summary>
        [ParamProperty("name_debug")]
        public int name;

        /// <summary>
        /// 分解返还
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("item_refund_essence")]
        public List<IdAndIntValue> itemRefundEssence;

        /// <summary>
        /// 开启所需
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("item_cost")]
        public List<IdAndIntValue> itemCost;

        /// <summary>
        /// 单次点亮消耗
        /// </summary>
        [ConvertIdAndIntValue]
        [ParamProperty("single_light_cost")]
        public List<IdAndIntValue> singleLightCost;

        /// <summary>
        /// 计算出来的Name
        /// </summary>
        public string Name
        {
            get
            {
                // Resolved again on every read, because the name column holds an int text id
                // rather than display text.
                return CTools.GetTextByStrID(name);
            }
        }
    }
}
