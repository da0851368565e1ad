/*
 * Describes one upgrade level of a monthly card: name, display state, level, model and icon ids,
 * and the properties granted and the upgrade cost, both as id and value pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("monthlycard_strengthen", true)]
	public class NewMouthCardUpgradeData : AData<NewMouthCardUpgradeData>
	{
		
		//名称
		[ParamProperty("name")]
		public int name;
		//外显
		[ParamProperty("state")]
		public int state;
		//等级
		[ParamProperty("level")]
		public int level;
		//模型
		[ParamProperty("model")]
		public int model;
		//图标
		[ParamProperty("icon")]
		public int icon;
		//提供属性
		[ParamProperty("property"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_Porps;
		//升级消耗
		[ParamProperty("cost"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_Needs;
	}
}
