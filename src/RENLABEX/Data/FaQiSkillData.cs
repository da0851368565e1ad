/*
 * Describes one sacrifice_instrument_skillup row: text and icon ids, skill conditions, and two raw
 * strings holding the cost and the properties for every level. SkillUpdateData and SkillUp_Prop
 * each parse one level out of those strings into id and value pairs. Both methods write into the
 * same list field, so a call to either one clears the result of the previous call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("sacrifice_instrument_skillup", true)]
	public class FaQiSkillData : AData<FaQiSkillData>
	{
		//技能名字
		[ParamProperty("skill_name")]
		public int skill_name;
		//技能图片ID
		[ParamProperty("skill_icon")]
		public int skill_icon;
		//简体描述
		[ParamProperty("skill_text1")]
		public int skill_text1;
		//繁体描述
		[ParamProperty("skill_text2")]
		public int skill_text2;
		//游历条件
		[ParamProperty("skillup_condition"), ConvertIntArry]
		public int[] lt_skillNeeds;
		//飘字表描述
		[ParamProperty("skill_note_text")]
		public int skillDes;

		//消耗
		[ParamProperty("skillup_cost")]
		public string skillup_cost;
		//属性
		[ParamProperty("skillup_prop")]
		public string skillup_prop;

		/// <summary>
		/// Shared buffer returned by both parsing methods; copy it before calling again if the
		/// earlier result is still needed.
		/// </summary>
		List<IdAndIntValue> list = new List<IdAndIntValue>();

		public List<IdAndIntValue> SkillUpdateData(int level)
		{
			list.Clear();

			// A negative level is read as level 0.
			if (level < 0)
			{
				level = 0;
			}

			string[] values = skillup_cost.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			// Levels are separated by '|'. Parsing runs only when there are at least as many level
			// entries as entries in lt_skillNeeds and the level is in range; otherwise the list
			// comes back empty.
			if (values.Length >= lt_skillNeeds.Length && level < values.Length)
			{
				string[] temps = values[level].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				//如果解析那失败了就直接返回
				if (temps == null)
				{
					return null;
				}

				for (int i =0; i< temps.Length; i++)
				{
					string[] temp = temps[i].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					//如果解析那失败了就直接返回
					if (temp == null)
					{
						return null;
					}

					string[] okValues = null;
					// Each comma-separated entry is either "id:value" or "prefix;id:value", and in
					// the second form only the part after ';' is read. For example "1;5:100,7:20"
					// gives (5,100) and (7,20).
					if (temp.Length == 1)
					{
						okValues = temp[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					}					
					else if (temp.Length == 2)
					{
						okValues = temp[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

					}
					// An entry with no id:value pair, or with more than one ';', makes the whole
					// call return null instead of a partial list.
					if (okValues == null || okValues.Length <2)
					{ 
							//如果解析那失败了就直接返回
							return null;
					}
					else
					{
						IdAndIntValue IdNData = new IdAndIntValue();
						IdNData.nID = int.Parse(okValues[0]);
						IdNData.nValue = int.Parse(okValues[1]);
						list.Add(IdNData);
					}
				}
			}

			return list;
		}

		public List<IdAndIntValue> SkillUp_Prop(int level)
		{
			list.Clear();

			string[] values = skillup_prop.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

			if (values != null && values.Length > level)
			{
				// A property level must have the form "prefix;pairs", and only the comma-separated
				// pairs after the first ';' are read. For example "x;3:50,4:60" gives (3,50) and
				// (4,60). A level that is out of range returns an empty list.
				string[] temp = values[level].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				//如果解析那失败了就直接返回
				if (temp == null || temp.Length < 2)
				{
					return null;
				}

				string[] okValues = temp[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				foreach (string temp_1 in okValues)
				{

					string[] p = temp_1.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					// A pair without both of its parts makes the whole level return null.
					if (p == null || p.Length < 2)
					{
						//如果解析那失败了就直接返回
						return null;
					}

					IdAndIntValue NData = new IdAndIntValue();
					NData.nID = int.Parse(p[0]);
					NData.nValue = int.Parse(p[1]);
					list.Add(NData);

				}
			}
			return list;
		}

    }
}
