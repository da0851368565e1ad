/*
 * Row type for the talent table, with each field filled from the column named in its ParamProperty
 * attribute. oIcon and oName turn the stored ids into a source path and a text each time they are
 * read. The pre_req cell is parsed by the nested ConvertColonIntArray, and the talentlv cell by
 * TalentTreeData.ConvertIntArray.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

/// <summary>
/// TalentData.cs
/// 2018-11-01 10:32:18
/// </summary>
[CSVData("talent")]
public class TalentData : AData<TalentData>
{
	[ADataAttribute.ParamProperty("icon_id")]
	public int icon_id;

	/// <summary>
	/// Computed on every read, not cached, so it always reflects the current source lookup.
	/// </summary>
	public string oIcon { get { return SourceData.GetSourcePath(icon_id); } }

	[ADataAttribute.ParamProperty("name_id")]
	public int name_id;

	public string oName { get { return CTools.GetTextByStrID(name_id); } }

	[ADataAttribute.ParamProperty("ranklv")]
	public int nNeedHonorLevel;

	[ADataAttribute.ParamProperty("open_level")]
	public int nOpen_level;

	[ADataAttribute.ParamProperty("max_lv")]
	public int nMax_lv;

	[ADataAttribute.ParamProperty("pre_req")]
	[ConvertColonIntArray]
	public int[] nPreTalentConditions;

	[ADataAttribute.ParamProperty("all_point_req")]
	public int nTalentNeedAllPoint;

	[ADataAttribute.ParamProperty("arrow_to_num")]
	public int nArrowPreTalentLocation;

	[ADataAttribute.ParamProperty("name_debug")]
	public string sNameDebug = "";

	[ADataAttribute.ParamProperty("talentlv")]
	[TalentTreeData.ConvertIntArray]
	public int[] nTalentlevelId;

	[ADataAttribute.ParamProperty("talent_type")]
	public int talent_type;

	public class ConvertColonIntArray : ADataAttribute.AConvertProperty
	{
		public override void To(object _Val, out object _Obj)
		{
			_Obj = null;

			// Commas are removed before splitting on colons, so "1,0:2" becomes "10:2" and parses
			// to [10, 2]. A value that is not a string makes the cast yield null and Replace
			// throw.
			string[] sArray = (_Val as string).Replace(",", "").Split(':');
			List<int> oRes = new List<int>();
			for (int i = 0; i < sArray.Length; ++i)
			{
				// Empty pieces, as from a leading, trailing or doubled colon, are skipped, so an
				// empty cell gives an empty array; a non-numeric piece makes int.Parse throw.
				if (!string.IsNullOrEmpty(sArray[i]))
				{
					oRes.Add(int.Parse(sArray[i]));
				}
			}
			_Obj = oRes.ToArray();
		}
	}
}
