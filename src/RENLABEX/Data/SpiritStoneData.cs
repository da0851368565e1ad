/*
 * Describes a spirit stone: quality, raw probability, hole and upgrade cost strings, and a
 * top-sort flag. SpiritStoneProbability and SpiritStoneCost parse their strings into id and value
 * pairs in the same way and build a new list on each read. The hole string is not parsed here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("spirit_stone", true)]
	public class SpiritStoneData : AData<SpiritStoneData>
	{
		//星石品质
		[ParamProperty("quality")]
		public int quality;
		//星石概率（ID+万分比）
		[ParamProperty("probability")]
		public string probability;
		//基础孔数
		[ParamProperty("hole")]
		public string hole;
		//升级消耗
		[ParamProperty("upgrade_cost")]
		public string upgrade_cost;
		//置顶星石
		[ParamProperty("is_top")]
		public int is_top;

		/// <summary>
		/// A null or empty string gives null. For example "101:2500,102:7500" gives (101,2500) and
		/// (102,7500), and a string of commas alone gives an empty list.
		/// </summary>
		public List<IdAndIntValue> SpiritStoneProbability
		{
			get
			{
				if (string.IsNullOrEmpty(this.probability))
				{
					return null;
				}

				List<IdAndIntValue> m_idAndValue = new List<IdAndIntValue>();
				string[] p = this.probability.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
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

				return m_idAndValue;
			}
		}

		/// <summary>
		/// Uses the same format and null rule as SpiritStoneProbability; for example "5:100,6:2"
		/// gives (5,100) and (6,2).
		/// </summary>
		public List<IdAndIntValue> SpiritStoneCost
		{
			get
			{
				if (string.IsNullOrEmpty(this.upgrade_cost))
				{
					return null;
				}

				List<IdAndIntValue> m_idAndValue = new List<IdAndIntValue>();
				string[] p = this.upgrade_cost.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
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

				return m_idAndValue;
			}
		}
	}
}
