/*
 * Describes one periodic goal: goal type, condition values, a description string, rewards, and a
 * jump target. The nested ConvertJumpUI converter parses the jump target into a two-element int
 * array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("period_goals_library", true)]
	public class PeriodicityBankData : AData<PeriodicityBankData>
	{

		//目标类型
		[ParamProperty("goals_id")]
		public int nTargetType;
		//目标条件
		[ParamProperty("conditions"), ConvertIntArry]
		public int[] arrTargetCondition;
		//目标描述ID
		[ParamProperty("described")]
		public string arrTargetContentId; 

		//领取奖励
		[ParamProperty("reward"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_Reward;
		//跳转
		[ParamProperty("hyperlinks"), ConvertJumpUI]
		public int[] nJumpUIType;
		/// <summary>
		/// Reads only the first comma-separated entry, of the form "a:b", into a two-int array. For
		/// example "12:3,5:6" gives [12,3] and "12" gives [12,0]. A value that is not a string
		/// leaves the field null.
		/// </summary>
		class ConvertJumpUI : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;

				if (_Val.GetType() != typeof(string))
				{
					return;
				}

				string[] values = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				// An empty string produces null.
				if (values.Length != 0)
				{
					String[] temps = values[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					int[] jumpData = new int[2];
					jumpData[0] = int.Parse(temps[0]);
					if (temps.Length == 2)
					{
						jumpData[1] = int.Parse(temps[1]);
					}

					_Obj = jumpData;
				}
			}
		}
	}
}
