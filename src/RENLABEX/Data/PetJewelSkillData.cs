/*
 * Declares the row type for the pet_diamondskill table; each ParamProperty attribute binds a
 * column to a field loaded through the AData base.
 */
using LiteExtra;
using message;
using UnityEngine;
using RENLABEX.Data;


namespace RENLABEX.Data
{
    //摘星经：星路进阶
    [CSVData("pet_diamondskill")]
    public class PetJewelSkillData : AData<PetJewelSkillData>
    {
        [ADataAttribute.ParamProperty("captainskill_name")]
        public int nSkillName;

        [ADataAttribute.ParamProperty("captainskill_icon")]
        public int nSkillIcon;

        [ADataAttribute.ParamProperty("captainskill_des")]
        public int nSkillDepict;

        [ADataAttribute.ParamProperty("captainskill_intodes")]
        public int nBattleSkillDepict;

        [ADataAttribute.ParamProperty("captainskill_color")]
        public int nSkillQuality;

        /// <summary>
        /// Kept as a raw string despite its n prefix; neither this column nor captainskill_buff is
        /// parsed here.
        /// </summary>
        [ADataAttribute.ParamProperty("captainskill_type_num")]
        public string nSkillType;

        [ADataAttribute.ParamProperty("captainskill_buff")]
        public string nSkillBuff;
    }


}
