/*
 * Maps one row of the technology level table onto fields. Besides plain ints, it holds two
 * key-value lists parsed by the nested converter below, and item costs read by a converter defined
 * on ItemBaseData. technology_next holds the id of another row in this table.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	[CSVData("technology_lv")]
	public class UnionTechnologyLevelData : AData<UnionTechnologyLevelData>
	{
		[ParamProperty("technology_id")]	// 科技ID
		public int tec_id;

		[ParamProperty("technology_lv")]	// 科技等级
		public int tec_level;

		[ParamProperty("technology_exp")]	// 升级所需经验
		public int tec_exp;            

		[ParamProperty("property_id")]	// 属性加成
		[ConvertTheValue]
		public KeyValueItem[] tec_propid;

		[ParamProperty("technology_library")]	// 科技图鉴解锁
		[ConvertTheValue]
		public KeyValueItem[] technology_library;

		[ParamProperty("technology_notes")]	// 升级消耗道具
		[ItemBaseData.ComvertyNeedRefineNumerPropperty]
		public ItemNeed[] technology_notes;

		[ParamProperty("technology_next")]	// 下一等级科技ID
		public int technology_next;

		[ParamProperty("property_value_des")]	// 科技显示
		public string show_value;


		/// <summary>
		/// Same "key,value;key,value" format as the technology table's converter. Malformed pairs
		/// are dropped, and a null cell leaves the field null.
		/// </summary>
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

				string[] strArray = strString.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				List<KeyValueItem> itemList = new List<KeyValueItem>();
				for (int i = 0; i < strArray.Length; i++)
				{
					// A fresh item for each group keeps every added element a separate object, and
					// a rejected group's partly written fields never reach the list.
					KeyValueItem item = new KeyValueItem();
					string[] strOneCountArray = strArray[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
					// For example, "2,10;x,5;3" keeps only (2,10): the second group fails TryParse
					// and the third has a single part.
					if (strOneCountArray.Length == 2 && int.TryParse(strOneCountArray[0], out item.itemKey) && int.TryParse(strOneCountArray[1], out item.itemValue))
					{
						itemList.Add(item);
					}
				}

				// A string cell in which every group is malformed gives an empty array, not null.
				_Obj = itemList.ToArray();
			}
		}
	}
}
