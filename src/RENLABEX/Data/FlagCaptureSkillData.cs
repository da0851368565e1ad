/*
 * Marks the flag_supply row type as serializable and maps its columns, including id, onto int
 * fields: supply type, effect id, and the name, icon and description ids.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// 攻城战特殊技能
    /// </summary>
    [Serializable, CSVData("flag_supply", true)]
    public class FlagCaptureSkillData : AData<FlagCaptureSkillData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int id;
        [ADataAttribute.ParamProperty("supply_type")]
        public int supply_type;
        [ADataAttribute.ParamProperty("effect_id")]
        public int effect_id;
        [ADataAttribute.ParamProperty("supply_name")]
        public int supply_name;
        [ADataAttribute.ParamProperty("supply_icon")]
        public int supply_icon;
        [ADataAttribute.ParamProperty("supply_des")]
        public int supply_des;
    }
}
