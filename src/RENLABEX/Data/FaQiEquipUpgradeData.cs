/*
 * One row of the sacrifice_instrument_up table, identified by an instrument id and a level. It
 * gives the cost of that level and the properties it grants, both as id and value pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("sacrifice_instrument_up", true)]
	public class FaQiEquipUpgradeData : AData<FaQiEquipUpgradeData>
	{
		//对应首祭表的ID
		[ParamProperty("sacrifice_instrument_id")]
		public int sacrifice_instrument_id;
		//等级数
		[ParamProperty("level")]
		public int level;
		//需要历练
		[ParamProperty("levelup_cost"),ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_UpNeed;
		//提供属性
		[ParamProperty("levelup_prop"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_Porps;
	}
}
