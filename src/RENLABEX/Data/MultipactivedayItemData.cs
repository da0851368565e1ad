/*
 * Describes one gift item: quality stored as a byte, icon and text ids, and the contained items as
 * id and value pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("multipactiveday_item")]
	public class MultipactivedayItemData : AData<MultipactivedayItemData>
	{
		//品质
		[ParamProperty("quality")]
		public byte quality;
		//物品Icon
		[ParamProperty("icon_id")]
		public int icon;
		//描述
		[ParamProperty("text_id")]
		public int text_id;
		//Json数组
		[ParamProperty("activeday_item_value"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltItem;
 	}
}
