/*
 * Describes a head frame: name, quality and type, resource ids for the different screens, property
 * bonuses, the condition text id, and a fixed bonus value with its duration. IsLimitTime counts a
 * frame as time-limited only when that duration is positive.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("headframe")]
	public class HeadFrameData : AData<HeadFrameData>
	{
		//头像框名字
		[ParamProperty("headframe_name")]
		public int nNameId;
		//头像框等级
		[ParamProperty("headframe_quality")]
		public int nQuality;
		//头像框类型
		[ParamProperty("headframe_type")]
		public int nType;
        //头像框资源
        [ParamProperty("headframe_resource")]
		public int headframe_resource;
        //头像框主界面资源
        [ParamProperty("headframe_main_resource")]
        public int headframe_main_resource;
        //头像框聊天界面资源
        [ParamProperty("headframe_chat_resource")]
        public int headframe_chat_resource;
        //属性加成
        [ParamProperty("headframe_addition"),ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_addProperty;
		//获取条件
		[ParamProperty("headframe_condition")]
		public int nConditionTxtId;
		//属性加成固定值
		[ParamProperty("headframe_value")]
		public int nValue;
		//属性加成有效时间
		[ParamProperty("headframe_time")]
		public int nTime;

		public bool IsLimitTime
		{
			get
			{
				// Zero or a negative value means no limit: nTime 0 gives false, and nTime 1 gives
				// true.
				return nTime > 0;
			}
		}
	}
}
