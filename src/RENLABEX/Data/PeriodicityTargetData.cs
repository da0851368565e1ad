/*
 * Describes one periodic target activity: activity and red point ids, daily and growth goal ids
 * with their texts, and exclusive gift bag entries parsed into key and value pairs. It also holds
 * the gift text and button name, the gift's valid days, reward description ids, and the original
 * and current prices.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("period_goals", true)]
	public class PeriodicityTargetData : AData<PeriodicityTargetData>
	{
		//活动ID
		[ParamProperty("activity_id")]
		public int activity_id;
		//红点ID
		[ParamProperty("redpoint_id")] 
		public int nRedPointID;
		//活动总量
		[ParamProperty("daily_goals"), ConvertIntArry]
		public int[] arrDailyTargetId;
		//活动总量文本
		[ParamProperty("daily_goals_txt")]
		public string daily_goals_txt;
		//成长目标
		[ParamProperty("growth_target"), ConvertIntArry]
		public int[] arrGrowTargetId;
		//成长目标文本
		[ParamProperty("growth_target_txt")]
		public string growth_target_txt;
		//专属礼包
		[ParamProperty("gift_bag"),ConvertIntKeyAndIntValueArray]
		public KeyValuePair<int,int>[] gift_bag;
		//专属礼包文本
		[ParamProperty("gift_bag_txt")]
		public string gift_bag_txt;
		//按钮名称
		[ParamProperty("button_name")]
		public string button_name;

		//礼包有效天数
		[ParamProperty("gift_days")]
		public int nGiftGetDays;

		//礼包奖励介绍
		[ParamProperty("gift_introduced"), ConvertIntArry]
		public int[] arrGiftAwardDesId;
		//原价
		[ParamProperty("original_price"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_original_price;
		//现价
		[ParamProperty("present_price"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_present_price;
	}
}
