/*
 * Holds the solo peak battle configuration row and reward rows, loaded from "peak_config" and
 * "peak_reward". SoloWarConfigData.Get returns the row keyed by BingYongConfigID and caches it in
 * a static field. SoloWarRewardData.Rewards parses reward_data into id and value pairs on every
 * read.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// 个人巅峰战配置表
    /// </summary>
    [CSVData("peak_config")]
    public class SoloWarConfigData : AData<SoloWarConfigData>
    {
        /// <summary>
        /// Fixed key of the configuration row that Get reads from Dict.
        /// </summary>
        private const int BingYongConfigID = 55000002;

        #region 默认配置ID数据

        private static SoloWarConfigData _Instance;

        public static SoloWarConfigData Get()
        {
            // If the row is missing, _Instance stays null and the lookup repeats on each call.
            // Once a row is found, later calls return that same cached row.
            if(_Instance == null)
                SoloWarConfigData.Dict.TryGetValue(BingYongConfigID , out _Instance);
            return _Instance;
        }

        #endregion



        [ParamProperty("continued_time")]
        public int continued_time;
        
        [ParamProperty("match_count_down")]
        public int match_count_down;
        
        [ParamProperty("battle_count_down")]
        public int battle_count_down;
        
        [ParamProperty("match_trial_count_down")]
        public int match_trial_count_down;
        
        [ParamProperty("fail_integral")]
        public int fail_integral;
        
        [ParamProperty("victory_integral")]
        public int victory_integral;


        [ParamProperty("Battle_Map")]
        public int Battle_Map;
    }

    /// <summary>
    /// 个人巅峰战奖励表
    /// </summary>
    [CSVData("peak_reward" , true)]
    public class SoloWarRewardData : AData<SoloWarRewardData>
    {
        [ParamProperty("number_id")]
        public int number_id;
        
        [ParamProperty("type")]
        public int type;
        
        [ParamProperty("reward")]
        public int rewardNeed;
        
        [ParamProperty("reward_data")] //道具1ID；道具个数1；道具2ID；道具个数2；道具3ID；道具个数3
        public string reward_data;

        public List<IdAndIntValue> Rewards
        {
            get
            {
                object outVO;
                // Not cached: each access runs the conversion again, so a caller reading it
                // repeatedly should keep the result.
                ConvertPropIdAndIntValue.Instance.To(reward_data, out outVO);
                return outVO as List<IdAndIntValue>;
            }
        }
    }
    
}
