/*
 * Holds the per-level union limits from the "unionlevel" CSV, the nested converters for its packed
 * cells, and a one-column table of novice member limits. ticket_range is built by
 * UnionTicketConvertProperty from "least:max" text, and worlddungeon_num is built by ConverToIDs
 * from a comma-separated list.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
	/// <summary>
	/// Holds two bounds parsed from a "least:max" cell by UnionTicketConvertProperty.
	/// </summary>
	public class UnionTicketRange
	{
		public int Least;
		public int Max;
	}

	[Serializable]
	[CSVData("unionlevel",true)]
	public class UnionLevelData : AData<UnionLevelData>
	{
		[ParamProperty("id")]
		public int id;

		[ParamProperty("union_level")]
		public int union_level;

		[ParamProperty("deputy_leader")]
		public int deputy_leader;

		[ParamProperty("officer_limit")]
		public int officer_limit;   //官员数量上限

		[ParamProperty("woman_limit")]
		public int woman_limit;

		[ParamProperty("man_limit")]
		public int man_limit;

		[ParamProperty("unionmember_limit")]
		public int unionmember_limit;   //玩家数量上限

		[ParamProperty("unioncapital_limit")]
		public int unioncapital_limit;  //资金上限

		[ParamProperty("unionupgrade_condition")]
		public int unionupgrade_condition;

		[ParamProperty("ticket_range")]
		[UnionTicketConvertProperty]
		public UnionTicketRange ticket_range;   //联盟门票理论值偏离

		[ParamProperty("relocate_cost")]
		public int relocate_cost;	//迁城花费

		[ParamProperty("tower_num")]
		public int tower_num;

		[ParamProperty("worlddungeon_num")]
		[ConverToIDs()]
		public int[] worlddungeon_num;

        [ParamProperty("unionicon_base")]
        public string unionicon_base = "";

		public class ConverToIDs : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				// Input that is not a string, null included, leaves the result null.
				var str = _Val as string;
				if (str == null)
					return;

				var tmp = str.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				// An empty cell, or one made only of commas, gives null rather than an empty
				// array.
				if (tmp.Length == 0)
					return;

				int[] val = new int[tmp.Length];
				for (int i = 0; i < tmp.Length; i++)
				{
					// An entry that fails TryParse is not skipped: its slot stays 0, so "3,x,7"
					// becomes [3, 0, 7], and the array length always equals the number of entries.
					int.TryParse(tmp[i], out val[i]);
				}
				_Obj = val;
			}
		}
		public class UnionTicketConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				// "10:20" gives Least 10 and Max 20, and an empty cell yields null; both parts are
				// needed, because the second index is read without a check.
				string[] _NeedArry = (_Val as string).Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				if (_NeedArry.Length == 0)
					return;

				var range = new UnionTicketRange();
				range.Least = int.Parse(_NeedArry[0]);
				range.Max = int.Parse(_NeedArry[1]);
				_Obj = range;
			}
		}

		public class WorldDungeonConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				string[] _NeedArry = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				if (_NeedArry.Length == 0)
					return;

				var range = new UnionTicketRange();
				range.Least = int.Parse(_NeedArry[0]);
				range.Max = int.Parse(_NeedArry[1]);
				_Obj = range;
			}
		}
	}

	/// <summary>
	/// Rows of the "unionnovice" table, each holding only a member limit.
	/// </summary>
	[Serializable]
	[CSVData("unionnovice")]
	public class UnionNoviceData : AData<UnionNoviceData>
	{
		[ParamProperty("member_limit")]
		public int member_limit;
	}
}
