/*
 * Describes a monthly marriage gift box: a prompt text, items claimable early, the paid box value,
 * the first-stage count, and the normal and current cost lists. gift_text starts as an empty
 * string rather than null.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marry_giftbox")]
	public class MarryGiftBoxMonthData : AData<MarryGiftBoxMonthData>
	{
		//活动提示
		[ParamProperty("gift_text")]
		public string gift_text = "";
		//提前领取
		[ParamProperty("gift_free"),ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGiftFree;
		//松果礼盒ID+数量
		[ParamProperty("gift_pay")]
		public int gift_pay;
		//每个礼盒第一阶段需要的松果字符串表达
		[ParamProperty("gift_num")]
		public int gift_num;
		//关键词解释
		[ParamProperty("gift_cost"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGiftCost;
		//关键词解释
		[ParamProperty("gift_cost_now"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltGiftCostNow;
	}
}
