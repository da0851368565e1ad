/*
 * Describes one marriage equipment box: sort order, name and icon ids, quality, the displayed
 * points cost, prerequisite id and value pairs, and the equipment level.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marry_equipbox")]
	public class MarryEquipBoxData : AData<MarryEquipBoxData>
	{
		//排序
		[ParamProperty("sort")]
		public int sort;
		//名称
		[ParamProperty("name")]
		public int name;
        //头像
        [ParamProperty("icon")]
        public int icon;
        //品质
        [ParamProperty("quality")]
		public int quality;
		//消耗积分
		[ParamProperty("token_show")]
		public int token_show;
		//前置条件
		[ParamProperty("preposition"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltPrePosition;
		//装备等级
		[ParamProperty("equip_levle")]
		public int equip_levle;
	}
}
