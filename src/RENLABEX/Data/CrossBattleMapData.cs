/*
 * Maps rows of the cross_map table. It resolves the name text, chooses a VIP-level cap on added
 * counts, and parses the item cost lazily into a cached ItemNeed array.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("cross_map")]
    public class CrossBattleMapData : AData<CrossBattleMapData>
    {
        [ADataAttribute.ParamProperty("name")]
        public int name;
        /// <summary>
        /// 名称
        /// </summary>
        public string StrName { get { return CTools.GetTextByStrID(name); } }

        [ADataAttribute.ParamProperty("level_need")]
        public int level_need;

        [ADataAttribute.ParamProperty("world_id")]
        public int world_id;

        [ADataAttribute.ParamProperty("reward_time")]
        public int reward_time;

        [ADataAttribute.ParamProperty("belong_layer")]
        public int belong_layer;

        [ADataAttribute.ParamProperty("difficulty")]
        public int difficulty;

        [ADataAttribute.ParamProperty("next_layer")]
        public int next_layer;

        [ADataAttribute.ParamProperty("max_add_number")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> ltVipAddNum;

        public int GetAddNumMax(int nVipLv)
        {
            if (null != ltVipAddNum)
            {
                // Walks from the last pair back and returns the first whose nID is at most the VIP
                // level, so pairs must be sorted by ascending nID. With (0,1), (3,2), (6,4) and
                // VIP 4, it skips 6 and returns 2; a VIP level below every nID falls through to 0.
                for (int i = ltVipAddNum.Count - 1; i >= 0; i--)
                {
                    if (nVipLv >= ltVipAddNum[i].nID)
                    {
                        return ltVipAddNum[i].nValue;
                    }
                }
            }
            return 0;
        }

        [ADataAttribute.ParamProperty("item_number")]
        public string item_number;

        private ItemNeed[] arrCostItemNeed;
        public ItemNeed[] CostItemNeed
        {
            get
            {
                // Parsed on first read only; a null result leaves the cache empty, and the parse
                // repeats on the next read.
                if (null == arrCostItemNeed)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(item_number, out obj);
                    arrCostItemNeed = obj as ItemNeed[];
                }
                return arrCostItemNeed;
            }
        }


    }
}
