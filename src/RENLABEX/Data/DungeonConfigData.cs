/*
 * Describes the "worlddungeon_config" CSV table, whose row Get fetches by a fixed id. Two nested
 * converters turn text columns into lists: rank entries with multiples, and basic reward
 * item/count pairs. GetRankMultiple reads the rank lists to choose a score multiple. The pic and
 * desc properties resolve stored ids to a resource path and a text string.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using static LiteExtra.ADataAttribute;
	using System;
	using System.Collections.Generic;

	[Serializable, CSVData("worlddungeon_config")]
	public class DungeonConfigData : AData<DungeonConfigData>
	{
		[ParamProperty("end_pic")]
		public int end_pic;
		[ParamProperty("end_dis")]
		public int end_dis;
		[ParamProperty("end_reward"), ConvertIntArrayProperty]
		public int[] arrItemBaseDataID;
		[ParamProperty("rank_para"), UnionRankMultipleConvertProperty]
		public List<UnionDunegonRank> rank_para;
		[ParamProperty("rankratio_para"), UnionRankMultipleConvertProperty]
		public List<UnionDunegonRank> rankratio_para;
		[ParamProperty("basic_reward"), UnionBasicRewardConvertProperty]
		public List<UnionTransferInfo> basic_reward;

		public string pic
		{
			get
			{
				return SourceData.GetSourcePath(this.end_pic);
			}
		}

		public string desc
		{
			get
			{
				return CTools.GetTextByStrID(this.end_dis);
			}
		}

		/// <summary>
		/// Looks up the row keyed 33040001 in the loaded table.
		/// </summary>
		public static DungeonConfigData Get()
		{
			return AData<DungeonConfigData>.Dict[33040001];
		}

		/// <summary>
		/// Ranks 1 to 5 need an exact match in rank_para. Any other rank takes the first
		/// rankratio_para entry whose Rank is at least the given rank, so list order matters. With
		/// rankratio_para [(10, 0.5), (20, 0.3)], rank 7 gives 0.5, 15 gives 0.3 and 25 gives the
		/// default 1.
		/// </summary>
		public float GetRankMultiple(int Rank)
		{
			if ((Rank >= 1) && (Rank <= 5))
			{
				if (this.rank_para != null)
				{
					for (int i = 0; i < this.rank_para.Count; i++)
					{
						if (this.rank_para[i].Rank == Rank)
						{
							return this.rank_para[i].Multiple;
						}
					}
				}
				return 1f;
			}
			if (this.rankratio_para != null)
			{
				for (int i = 0; i < this.rankratio_para.Count; i++)
				{
					if (this.rankratio_para[i].Rank >= Rank)
					{
						return this.rankratio_para[i].Multiple;
					}
				}
			}
			return 1f;
		}

		public class UnionBasicRewardConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				// Entries are "itemId:count" separated by ','. An entry without exactly two parts,
				// or with an unparsable number, is skipped, and a string with no entries leaves
				// null.
				string[] strArray = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (strArray != null)
				{
					if (strArray.Length != 0)
					{
						List<UnionTransferInfo> list = new List<UnionTransferInfo>();
						for (int i = 0; i < strArray.Length; i++)
						{
							UnionTransferInfo item = new UnionTransferInfo();
							string[] strArray2 = strArray[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							if (((strArray2.Length == 2) && int.TryParse(strArray2[0], out item.ItemId)) && int.TryParse(strArray2[1], out item.ItemNum))
							{
								list.Add(item);
							}
						}
						_Obj = list;
					}
				}
			}
		}

		public class UnionRankMultipleConvertProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				string[] strArray = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (strArray != null)
				{
					if (strArray.Length != 0)
					{
						List<UnionDunegonRank> list = new List<UnionDunegonRank>();
						for (int i = 0; i < strArray.Length; i++)
						{
							UnionDunegonRank item = new UnionDunegonRank();
							string[] strArray2 = strArray[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							// Entries are "rank,multiple" separated by ';'. The multiple parses
							// with the invariant culture, so "2,1.5" reads 1.5 in any locale.
							if (((strArray2.Length == 2) && int.TryParse(strArray2[0], out item.Rank)) && float.TryParse(strArray2[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out item.Multiple))
							{
								list.Add(item);
							}
						}
						_Obj = list;
					}
				}
			}
		}
	}
}
