/*
 * Describes a spirit stone hole with a name text id and a raw unlock string. name resolves the
 * text through CTools. UnLockStr parses the unlock pairs and looks up their grades in
 * MountGrateData and MountBaseSpiritGradeData to build a display text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("spirit_stone_hole", true)]
	public class MountSpiritStoneData : AData<MountSpiritStoneData>
	{
		//名称
		[ParamProperty("name")]
		public int name_id;
		/// <summary>
		/// Raw comma-separated id:value pairs, parsed again on every read of UnLockStr.
		/// </summary>
		[ParamProperty("unlock_type")]
		public string unlock_type;
		
		public string name
		{
			get
			{
				return CTools.GetTextByStrID(name_id);
			}
		}
		
		public string UnLockStr
		{
			get
			{
				if (string.IsNullOrEmpty(unlock_type))
				{
					return null;
				}
				List<IdAndIntValue> m_idAndValue = new List<IdAndIntValue>();
				// For example "1:12,2:30" gives the pairs (1,12) and (2,30).
				string[] p = unlock_type.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (p != null)
				{
					IdAndIntValue idValue = null;
					for (int i = 0; i < p.Length; i++)
					{
						string[] okValue = p[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						if (okValue != null)
						{
							idValue = new IdAndIntValue();
							idValue.nID = int.Parse(okValue[0]);
							idValue.nValue = int.Parse(okValue[1]);
							m_idAndValue.Add(idValue);
						}
					}
				}
				// Fewer than two pairs gives an empty string, while a null or empty unlock_type
				// gives null.
				if (m_idAndValue.Count >= 2)
				{
					string m_str = "";
					string m_str2 = "";
					foreach (var item in m_idAndValue)
					{
						// Pair id 1 is looked up in MountGrateData and id 2 in
						// MountBaseSpiritGradeData. Other ids and missing rows leave the matching
						// text empty, and if an id repeats, the last match wins.
						if (item.nID == 1)//化神星数
						{
							MountGrateData mountGrateData = null;
							if (MountGrateData.Dict.TryGetValue(item.nValue, out mountGrateData))
							{
								m_str = mountGrateData.grade.ToString();
							}
						}
						else if (item.nID == 2)//星体星数
						{
							MountBaseSpiritGradeData mountBaseSpiritGradeData = null;
							if (MountBaseSpiritGradeData.Dict.TryGetValue(item.nValue, out mountBaseSpiritGradeData))
							{
								m_str2 = mountBaseSpiritGradeData.grade.ToString();
							}
						}
					}
					// Both grade texts are passed as format arguments to a fixed text id.
					return CTools.GetTextByStrID(90300182, m_str, m_str2);
				}
				return "";
			}
		}
	}
}
