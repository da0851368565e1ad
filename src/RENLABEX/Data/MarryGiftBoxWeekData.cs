/*
 * Describes a weekly marriage gift box. It has the same early-claim, payment, count and cost
 * fields as the monthly box, with no text field and with next_gift added as the unlock condition.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marry_giftweekbox")]
	public class MarryGiftBoxWeekData : AData<MarryGiftBoxWeekData>
	{
		//提前领取
		[ParamProperty("gift_free"), ConvertIdAndIntValue]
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
		//解锁条件
		[ParamProperty("next_gift")]
		public int next_gift;
	}
}
