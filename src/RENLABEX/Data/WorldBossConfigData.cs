/*
 * Defines a small id-and-item pair and the world boss configuration row. The row's Get method
 * returns the row stored under one fixed key and keeps it in a static field for later calls.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// Plain holder that ties an id to one ItemNeed; the parameterless constructor leaves nId at 0
    /// and aItem null.
    /// </summary>
    public class ItemNeedList
    {
        public int nId;
        public ItemNeed aItem;

        public ItemNeedList()
        {
        }

        public ItemNeedList(int _id, ItemNeed _arrItem)
        {
            nId = _id;
            aItem = _arrItem;
        }
    }

    [CSVData("worldboss_config")]
    public class WorldBossConfigData : AData<WorldBossConfigData>
    {
        //世界BOSS排名奖励字段
        [ADataAttribute.ParamProperty("personal_reward_show"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrWorldBossRankAwark;

        //世界BOSS鼓舞，消耗道具字段
        [ADataAttribute.ParamProperty("world_boss_attackprice"), ConvertInfoModelProperty]
        public ItemNeedList[] arrWorldBossInspireNeedItem;

        //世界BOSS鼓舞，属性提升字段
        [ADataAttribute.ParamProperty("world_boss_buff_show")]
        public int nWorldBossInspirePropertyUp;
        //世界BOSS ID
        [ADataAttribute.ParamProperty("world_boss_id")]
        public int nWorldBossId;
        //世界BOSS 地图ID
        [ADataAttribute.ParamProperty("world_boss_map_id"),ADataAttribute.ConvertIntArrayProperty]
        public int[] arrWorldBossMapId;
        //世界BOSS 活动ID
        [ADataAttribute.ParamProperty("world_activitybase")]
        public int nWorldBossActivityId;

        private const int WorldBossConfigID = 44000001;
        private static WorldBossConfigData _Instance = null;
        /// <summary>
        /// The lookup repeats on each call until the row is found, because a miss leaves _Instance
        /// null; after a hit, later calls return the cached object even if Dict changes.
        /// </summary>
        public static WorldBossConfigData Get()
        {
            if (_Instance == null)
            {
                Dict.TryGetValue(WorldBossConfigID, out _Instance);
            }

            return _Instance;
        }
    }
}
