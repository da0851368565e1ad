/*
 * Describes a job transfer grade row from "roletransfer". It holds per-sex UI picture and effect
 * ids, skill and attribute boosts, and the ids of the previous and next grades.
 * GetUITextureIDBySex and GetEffectIDBySex pick the male or female column by E_Sex.
 * IsTransGradeMax treats a next grade id of 0 as the top grade.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	/// <summary>
	/// 转职配置表
	/// </summary>
	[CSVData("roletransfer" )]
	public class RoletransferData : AData<RoletransferData>
	{
        [ParamProperty("transfer_garde")]
        public int transferGarde;

		[ParamProperty("role_base_id")]
		public int roleBaseId;

		/// <summary>
		/// Column man_ui_pic fills mainUiId, which GetUITextureIDBySex returns for E_Sex_Boy.
		/// </summary>
		[ParamProperty("man_ui_pic")]
		public int mainUiId;

		[ParamProperty("woman_ui_pic")]
		public int womanUiId;

		[ParamProperty("man_effects_id")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] manEffectsId;

		/// <summary>
		/// Column women_effects_id fills womanEffectsId, which GetEffectIDBySex returns for
		/// E_Sex_Girl.
		/// </summary>
		[ParamProperty("women_effects_id")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] womanEffectsId;

		[ParamProperty("reach_condition")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] reachCondition;
		
		[ParamProperty("name_id")]
		public int nameId;
		
		[ParamProperty("skill_strengthen")]
		public int skillStrengthen;

		[ParamProperty("skill_strengthen_text")]
		public int skillStrengthenText;

		[ParamProperty("prop_addition")]
		[ConvertIdAndIntValue]
		public List<IdAndIntValue> propAddition;

		[ParamProperty("role_strengthen")]
		public int roleStrengthen;

		[ParamProperty("meridian_id")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] meridianId;

		[ParamProperty("transfer_title")]
		public int transferTittle;

		[ParamProperty("strengthen_skills")]
		[ADataAttribute.ConvertIntArrayProperty]
		public int[] strengthenSkills;

		[ParamProperty("skill_effect_desc")]
		public int skillEffectDesc;

		[ParamProperty("role_rp_desc_text")]
		public int roleRpDescText;

		[ParamProperty("acupuncture_desc_text")]
		public int acupunctureDescText;

		/// <summary>
		/// 转职阶级名称ID
		/// </summary>
		[ParamProperty("transfer_txt")]
		public int transGradeNameId;

		/// <summary>
		/// 上一阶级 转职原型ID
		/// </summary>
		[ParamProperty("id_last")]
		public int lastTransGradeId;

		/// <summary>
		/// 下一阶级 转职原型ID
		/// </summary>
		[ParamProperty("id_next")]
		public int nextTransGradeId;
		
		[ParamProperty("slay_skill_id")]
		public int slay_skill_id;//转职终极技能

		/// <summary>
		/// 根据性别获得UI界面的ID
		/// </summary>
		/// <param name="eSex"></param>
		/// <returns></returns>
		public int GetUITextureIDBySex(E_Sex eSex)
		{
			// Any E_Sex value other than boy or girl returns 0, which looks the same as an unset
			// picture id.
			switch (eSex)
			{
				case E_Sex.E_Sex_Boy:
					return mainUiId;
				case E_Sex.E_Sex_Girl:
					return womanUiId;
			}
			return 0;
		}

		/// <summary>
		/// 根据性别获得特效ID
		/// </summary>
		/// <param name="eSex"></param>
		/// <returns></returns>
		public int[] GetEffectIDBySex(E_Sex eSex)
		{
			// Any other E_Sex value returns null, so callers must null-check the array.
			switch (eSex)
			{
				case E_Sex.E_Sex_Boy:
					return manEffectsId;
				case E_Sex.E_Sex_Girl:
					return womanEffectsId;
			}
			return null;
		}

		/// <summary>
		/// 是否是最大阶级了
		/// </summary>
		public bool IsTransGradeMax
		{
			// Only tests id_next for 0 and does not check a nonzero id against Dict.
			get { return nextTransGradeId == 0; }
		}
	}
}
