/*
 * Holds one medal_chest row: name and description text entries, a rank limit, a season number and
 * a list of opening costs, with the compound columns tagged with converter attributes.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
	/// <summary>
	/// 排行榜勋章信息
	/// </summary>
    [CSVData("medal_chest", true)]
    public class MedalChestData : AData<MedalChestData>
	{

		[ADataAttribute.ParamProperty("medal_chest_name")]
		[ConvertTxtData]
		public TxtData ChestName;

		[ADataAttribute.ParamProperty("medal_chest_text")]
		[ConvertTxtData]
		public TxtData Chest_des;

		[ADataAttribute.ParamProperty("medal_chest_rank_limit")]
		public int nRank;

		[ADataAttribute.ParamProperty("medal_chest_home_season")]
		public int nSeason;





        [ADataAttribute.ParamProperty("medal_opening_consume")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> opencost;
	}
}
