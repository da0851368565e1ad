/*
 * Row type for the talent tree table, holding a type plus lists of talent ids and position
 * numbers. Its nested ConvertIntArray, also used by TalentData for the talentlv column, turns a
 * comma-separated cell into an int array.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

/// <summary>
/// TalentTreeData.cs
/// 2018-11-03 16:46:50
/// </summary>
[CSVData("talenttree")]
public class TalentTreeData : AData<TalentTreeData>
{
	[ADataAttribute.ParamProperty("talent_id")]
	[ConvertIntArray]
	public int[] nTalent_id;

	[ADataAttribute.ParamProperty("talent_type")]
	public int nTalent_type;

	[ADataAttribute.ParamProperty("postion_num")]
	[ConvertIntArray]
	public int[] nPostion_num;

	[ADataAttribute.ParamProperty("name_debug")]
	public string sNameDebug = "";

	public class ConvertIntArray : ADataAttribute.AConvertProperty
	{
		public override void To(object _Val, out object _Obj)
		{
			_Obj = null;

			// Splits on commas only and skips empty pieces, so "3,,5," gives [3, 5] and an empty
			// cell gives an empty array; a piece with letters makes int.Parse throw.
			string[] sArray = (_Val as string).Split(',');
			List<int> oRes = new List<int>();
			for (int i = 0; i < sArray.Length; ++i)
			{
				if (!string.IsNullOrEmpty(sArray[i]))
				{
					oRes.Add(int.Parse(sArray[i]));
				}
			}
			_Obj = oRes.ToArray();
		}
	}
}
