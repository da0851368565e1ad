/*
 * Describes union technology entries from the "technology" CSV. The nested ConvertTheValue
 * converter turns the condition cell into key-value pairs, and the other columns are plain
 * integers.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	public class KeyValueItem
	{
		public int itemKey;
		public int itemValue;
	}

	[CSVData("technology", true)]
	public class UnionTechnologyData : AData<UnionTechnologyData>
	{
		[ParamProperty("big_type")]	// 类型
		public int big_type;

		[ParamProperty("technology_position")]	// 位置
		public int tec_postion;

		[ParamProperty("technology_condition")]	// 条件
		[ConvertTheValue]
		public KeyValueItem[] tec_condition;

		[ParamProperty("technology_icon")]	// 图标
		public int tec_icon;

		[ParamProperty("technology_name")]	// 名字
		public int tec_name;

		[ParamProperty("technology_tips")]	// 提示
		public int technology_tips;

		[ParamProperty("technology_des")]	// 描述
		public int tec_des;

		[ParamProperty("technology_max_lv")]
		public int technology_max_lv;	// 最大技能等级

		[ParamProperty("duiyingjineng_index")]	// 效果1类型索引
		public int level_1_index;

		public class ConvertTheValue : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				string strString = _Val as string;
				if (strString == null)
				{
					return;
				}

				// Pairs are separated by ';', and each pair reads "key,value".
				string[] strArray = strString.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				List<KeyValueItem> itemList = new List<KeyValueItem>();
				for (int i = 0; i < strArray.Length; i++)
				{
					KeyValueItem item = new KeyValueItem();
					string[] strOneCountArray = strArray[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
					// Only groups with exactly two integer parts are kept, so "1,3;2;4,x" yields
					// just {1, 3}; failed groups are dropped silently and leave no null slot.
					if (strOneCountArray.Length == 2 && int.TryParse(strOneCountArray[0], out item.itemKey) && int.TryParse(strOneCountArray[1], out item.itemValue))
					{
						itemList.Add(item);
					}
				}

				// A non-null string always produces an array, possibly an empty one; only null
				// input leaves the result null.
				_Obj = itemList.ToArray();
			}
		}

	}
}
