/*
 * Declares the single configuration row for the raidersconfig table, read through the static Get.
 * Its reward_item column is converted into reward models by a converter nested in
 * UnionWarSeasonConfigData.
 */
using LiteExtra;
using message;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    //A7PVE序克
    [CSVData("raidersconfig")]
    public class RaiderLostArkConfigData : AData<RaiderLostArkConfigData>
    {
        private static RaiderLostArkConfigData aData = null;
        //A7PVE活动关卡Id
        [ADataAttribute.ParamProperty("scene_id")]
        [ConvertIntArry()]
        public int[] arrScene_id;

        //需要的活跃度
        [ADataAttribute.ParamProperty("active_number")]
        public int active_number;

        //开启挑战次数物品
        [ADataAttribute.ParamProperty("raiders_item_1")]
        public int raiders_item_1Count;

        //购买挑战次数物品
        [ADataAttribute.ParamProperty("raiders_item_2")]
        public int raiders_item_2Count;

        //重置副本所需物品
        [ADataAttribute.ParamProperty("raiders_up_item")]
        public int raiders_up_item;

        //排名奖励
        [ADataAttribute.ParamProperty("reward_item")]
        [RENLABEX.Data.UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> ltRankReward;

        /// <summary>
        /// Looks the fixed key up in the base Dict on the first call and caches the row; if the row
        /// is missing, the field stays null and the lookup repeats on each call.
        /// </summary>
        public static RaiderLostArkConfigData Get()
        {
            if (aData == null)
            {
                Dict.TryGetValue(76001001, out aData); ;
            }
            return aData;
        }
    }
}
