/*
 * Maps the dragonwar_config table and serves the single row with id 65000001 through a static
 * cache.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("dragonwar_config")]
    public class DragonVeinWarConfigData : AData<DragonVeinWarConfigData>
    {
        [ADataAttribute.ParamProperty("plunder_percent")]
        public float plunder_percent;

        [ADataAttribute.ParamProperty("proclaim_num")]
        public int proclaim_num;

        [ADataAttribute.ParamProperty("join_hour")]
        public int join_hour;

        [ADataAttribute.ParamProperty("attend_guild_level")]
        public int attend_guild_level;

        [ADataAttribute.ParamProperty("produce_coefficient")]
        public float produce_coefficient;

        //抢龙脉活动id
        [ADataAttribute.ParamProperty("activity_id")]
        public int activity_id;

        private static DragonVeinWarConfigData _configData;
        public static DragonVeinWarConfigData GetData()
        {
            // The lookup runs only while the cache is null, so a missing row is retried on each
            // call; once found, the same object is returned even if Dict later changes.
            if(_configData == null)
                Dict.TryGetValue(65000001, out _configData);
            return _configData;
        }
    }
}
