/*
 * Describes an equipment substitution: its cost as id and value pairs, the last and next equipment
 * ids that result, and a title text id.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("marryequip_sub")]
	public class MarryEquipData : AData<MarryEquipData>
	{
		//替代消耗
		[ParamProperty("substitution_cost"), ConvertIdAndIntValue]
		public List<IdAndIntValue> ltSubstirution_cost;
		//替代后装备lastid
		[ParamProperty("substitution_last")]
		public int subsitituion_last;
		//替代后装备nextid
		[ParamProperty("substitution_next")]
		public int subsititution_next;
		//名称
		[ParamProperty("title")]
		public int title;
	}
}
