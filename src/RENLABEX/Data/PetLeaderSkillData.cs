/*
 * Maps one row of the "captainskill" table to fields: ids for the skill's name and two description
 * texts, its icon, its quality and the buff it grants. It has no logic of its own;
 * PetInfoData.PetLeaderSkillTempLete fetches a row from AData<PetLeaderSkillData>.Dict by
 * nPetLeaderSkillID and caches it.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{
    [CSVData("captainskill")]
    public class PetLeaderSkillData : AData<PetLeaderSkillData>
    {
        /// <summary>
        /// 魔灵队长技能名字(文本是本地表)
        /// </summary>
        [ParamProperty("captainskill_name")] public int nSkillName;

        /// <summary>
        /// 魔灵队长技能图标配置ID
        /// </summary>
        [ParamProperty("captainskill_icon")] public int nSkillIcon;

        /// <summary>
        /// 魔灵队长技能品质
        /// </summary>
        [ParamProperty("captainskill_color")] public int nSkillQuality;

        /// <summary>
        /// 当在关卡中队长技能描述
        /// </summary>
        [ParamProperty("captainskill_intodes")] public int nBattleSkillDepict;

        /// <summary>
        /// 在魔灵详情中队长技能描述
        /// </summary>
        [ParamProperty("captainskill_des")] public int nSkillDepict;

        /// <summary>
        /// 魔灵队长技能所有属性ID
        /// </summary>
        [ParamProperty("captainskill_buff")] public int nSkillBuffId;

    }
}
