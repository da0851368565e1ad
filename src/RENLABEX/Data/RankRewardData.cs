/*
 * Holds rows of the "rank_reward" table. GetRewardData builds a static index of rows by rank type
 * on its first call and reuses that index on every later call. When several rows share a rank
 * type, the index keeps the first one met in Dict's enumeration order. Because the index is built
 * only once, rows added to Dict after the first call are never indexed.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("rank_reward", true)]
    public class RankRewardData : AData<RankRewardData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int nId;

        [ADataAttribute.ParamProperty("rankobject_id")]
        public int nRankobjectId;

        /// <summary>
        /// This value is the key that GetRewardData indexes rows by.
        /// </summary>
        [ADataAttribute.ParamProperty("Ranktype_id")]
        public int nRanktypeId;

        [ADataAttribute.ParamProperty("award_title")]
        public string sAwardTitle = "";

        [ADataAttribute.ParamProperty("award_item")]
        public string sAwardItem = "";

        [ADataAttribute.ParamProperty("refresh")]
        public int nRefresh;

        [ADataAttribute.ParamProperty("provide")]
        public int nProvide;

        [ADataAttribute.ParamProperty("text_1")]
        public int nText1;

        [ADataAttribute.ParamProperty("text_2")]
        public int nText2;

        [ADataAttribute.ParamProperty("text_3")]
        public int nText3;

        [ADataAttribute.ParamProperty("text_4")]
        public int nText4;

        [ADataAttribute.ParamProperty("text_5")]
        public int nText5;

        [ADataAttribute.ParamProperty("provide_ origin")]
        public int nProvideOrigin;

        [ADataAttribute.ParamProperty("details")]
        [ConvertBoolData]
        public bool bShowDetailBtn;
        public int nDetailIcon
        {
            get
            {
                if (nRanktypeId == 105)
                {
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// The rank type index stays null until the first GetRewardData call fills it.
        /// </summary>
        private static Dictionary<int, RankRewardData> rankTypeDic;

        public static RankRewardData GetRewardData(int rankType)
        {
            RankRewardData itemData;
            if (rankTypeDic == null)
            {
                rankTypeDic = new Dictionary<int, RankRewardData>();
                var it = Dict.GetEnumerator();
                while (it.MoveNext())
                {
                    KeyValuePair<int, RankRewardData> aKv = it.Current;
                    // A rank type that is already indexed keeps its first row, and later
                    // duplicates are skipped.
                    if (!rankTypeDic.ContainsKey(aKv.Value.nRanktypeId))
                    {
                        rankTypeDic.Add(aKv.Value.nRanktypeId, aKv.Value);
                    }
                }
            }

            // An unknown rank type leaves itemData at its default, so the method returns null.
            rankTypeDic.TryGetValue(rankType, out itemData);
            return itemData;
        }
    }
}
