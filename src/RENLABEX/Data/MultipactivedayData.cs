/*
 * Describes a multi-day activity: name and description text ids, an activity type, four image
 * address strings for the vote, title, picture and description backgrounds, and an array of gift
 * keys.
 */
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("multipactiveday")]
	public class MultipactivedayData : AData<MultipactivedayData>
	{
		//活动名称ID
		[ParamProperty("name")]
		public int name_id;
		//活动类型
		[ParamProperty("activeday_type")]
		public int activeday_type;
		//活动描述ID
		[ParamProperty("activeday_describe")]
		public int describe_id;
		//vote_URLpic背景
		[ParamProperty("vote_URLpic")]
		public string vote_URLpic;
		//title_URLpic标题
		[ParamProperty("title_URLpic")]
		public string title_URLpic;
		//picture_URLpic图片背景
		[ParamProperty("picture_URLpic")]
		public string picture_URLpic;
		//describe_URLpic描述背景
		[ParamProperty("describe_URLpic")]
		public string describe_URLpic;
		//礼包键值
		[ParamProperty("item1"), ConvertIntArry]
		public int[] itemArr;
	}
}
