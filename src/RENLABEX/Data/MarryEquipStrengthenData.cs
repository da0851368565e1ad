/*
 * Describes one marriage equipment strengthening step. The plain fields cover strengthening: next
 * id, level, added properties, money cost and guarantee materials. The grade fields cover
 * advancement: grade type, equipment quality, the resulting strengthen level, and its properties
 * and costs. love holds a points value.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marry_equipstrengthen")]
	public class MarryEquipStrengthenData : AData<MarryEquipStrengthenData>
	{
		//强化后id
		[ParamProperty("next_id")]
		public int next_id;
		//强化等级
		[ParamProperty("level")]
		public int level;
		//属性加成
		[ParamProperty("prop"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltProp;
		//强化消耗银币
		[ParamProperty("cost_money"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltCost_money;
		//强化担保材料
		[ParamProperty("cost_item"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltCost_item;
		//进阶类型无
		[ParamProperty("grade_id")]
		public int grade_id;
		//进阶装备品质
		[ParamProperty("equip_id")]
		public int equip_id;
		//进阶后对应强化等级
		[ParamProperty("grade_level")]
		public int grade_level;
		//进阶属性加成
		[ParamProperty("grade_prop"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGrade_prop;
		//进阶消耗银币
		[ParamProperty("grade_cost_money"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGrade_cost_money;
		//进阶担保材料
		[ParamProperty("grade_cost_item"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGrade_cost_item;
		//情缘积分
		[ParamProperty("love")]
		public int love;
	}
}
