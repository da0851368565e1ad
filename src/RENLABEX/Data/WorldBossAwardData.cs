/*
 * Holds one world boss reward row, made of a rank range and its items, and lists all rows sorted
 * by rank_up.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("worldboss_reward", true)]
    public class WorldBossAwardData : AData<WorldBossAwardData>
    {
        //排名奖励
        [ADataAttribute.ParamProperty("personal_reward"), ConvertItemNeedListPropperty]
        public ItemNeed[] arrWorldBossRankAwark;

        //排名区间 - 上限
        [ADataAttribute.ParamProperty("rank_up")]
        public int nWorldBossAwardRankUp;

        //排名区间 - 下限
        [ADataAttribute.ParamProperty("rank_down")]
        public int nWorldBossAwardRankDown;

        public static List<WorldBossAwardData> GetWorldBossAwardData()
        {
            var arrIDs = new List<WorldBossAwardData>(Dict.Values);

            // Sorts ascending by rank_up: the comparer gives -1 when x is lower, 0 when equal and
            // 1 when higher, so bounds 10, 1, 5 become 1, 5, 10.
            arrIDs.Sort((x, y) => x.nWorldBossAwardRankUp <= y.nWorldBossAwardRankUp ? x.nWorldBossAwardRankUp >= y.nWorldBossAwardRankUp ? 0 : -1 : 1);

            return arrIDs;
        }
    }
}
