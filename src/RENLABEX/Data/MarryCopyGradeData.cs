/*
 * Describes one grade of a marriage copy: name, reward ids, cost, texture id, single and double
 * rewards, and the monster count used to show progress.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marry_levelsgrade", true)]
	public class MarryCopyGradeData : AData<MarryCopyGradeData>
	{
		//副本名称
		[ParamProperty("name")]
		public int name;
		//奖励
		[ParamProperty("drop_show"),ConvertIntArry]
		public int[] lt_Reward;
		//消耗
		[ParamProperty("cost_grade"), ConvertIdAndIntValue]
		public List<IdAndIntValue> lt_UpNeed;
		//配置ID
		[ParamProperty("texture")]
		public int textureID;
		//单人通关奖励
		[ParamProperty("single_reward")]
		public string m_single_reward;
		/// <summary>
		/// Runs the raw single_reward string through the same ConvertIdAndIntValue converter that
		/// the attribute-mapped fields use, and builds a new list on every read. The result is null
		/// when the converter does not produce a List of IdAndIntValue.
		/// </summary>
		public List<IdAndIntValue> single_reward
		{
			get
			{
				object p = null;
				ConvertIdAndIntValue.Instance.To(m_single_reward, out p);
				return p as List<IdAndIntValue>;
			}
		}
		object Obj = new object();

		//双人奖励
		[ParamProperty("double_reward"), ConvertIdAndIntValue]
		public List<IdAndIntValue> double_reward;
		//刷怪数量  （每波*数量）用于显示进度
		[ParamProperty("kill_num")]
		public int monsetrCount;
	}
}
