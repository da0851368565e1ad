/*
 * Declares row types for the back_reward, recall and recruit tables, each column bound to a field
 * by its ParamProperty attribute and loaded through the AData base. Most list columns go through
 * ConvertIdAndIntValue into ID and value pairs, while recall_reward becomes a dictionary from an
 * integer key to such a list.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using message;

namespace RENLABEX.Data
{
    [CSVData("back_reward", true)]
    public class BackRewardData : AData<BackRewardData>
    {
        /// <summary>
        /// The lists start as null, so a column the loader leaves unassigned stays null rather than
        /// empty.
        /// </summary>
        [ADataAttribute.ParamProperty("level_interval")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_Level = null;

        [ADataAttribute.ParamProperty("back_reward1")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward1 = null;

        [ADataAttribute.ParamProperty("back_reward2")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward2 = null;

        [ADataAttribute.ParamProperty("back_reward3")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward3 = null;

        [ADataAttribute.ParamProperty("back_reward4")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward4 = null;

        [ADataAttribute.ParamProperty("back_reward5")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward5 = null;

        [ADataAttribute.ParamProperty("back_reward6")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward6 = null;

        [ADataAttribute.ParamProperty("back_reward7")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> back_reward7 = null;
    }

    [CSVData("recall", true)]
    public class RecallData : AData<RecallData>
    {
        [ADataAttribute.ParamProperty("sever_day")]
        public int sever_day = 0;

        /// <summary>
        /// Each key maps to its own list of ID and value pairs, built by
        /// ConvertDicIntAndIntListValuePropList.
        /// </summary>
        [ADataAttribute.ParamProperty("recall_reward")]
        [ConvertDicIntAndIntListValuePropList]
        public Dictionary<int, List<IdAndIntValue>> dic_Reward;
    }

    [CSVData("recruit", true)]
    public class RecruitData : AData<RecruitData>
    {
        [ADataAttribute.ParamProperty("recruit_level")]		//档位
        public int recruit_levelID;

        [ADataAttribute.ParamProperty("recruit_recharge")]		//充值钻石数
        public int recruit_recharge;

        [ADataAttribute.ParamProperty("recruit_diamond")]		//奖励钻石数
        public int recruit_diamond;

        /// <summary>
        /// Converted into ID and value pairs in the same way as the reward lists of BackRewardData.
        /// </summary>
        [ADataAttribute.ParamProperty("recruit_reward")]		//任务奖励
        [ConvertIdAndIntValue()]
        public List<IdAndIntValue> lt_Reward;

        [ADataAttribute.ParamProperty("recruit_num")]		//领取数量
        public int recruit_num;
    }
}
