/*
 * Holds one row of moba_dragonwar: a week id and three reward lists, bound to the competing,
 * weekly and monthly ranking reward columns, each parsed by the converter nested in
 * UnionWarSeasonConfigData into UnionWardSeasonRewardModle lists.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("moba_dragonwar")]
    [Serializable]
    public class NewUnionWarSeasonData : AData<NewUnionWarSeasonData>
    {
        [ParamProperty("week_id")]
        public int week_id;
        [ParamProperty("competing_ranking_reward")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> ltParticipateReward;    
        [ParamProperty("week_rankings_reward")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> ltWeekReward;
        [ParamProperty("month_rankings_reward")]
        [UnionWarSeasonConfigData.ConvertUnionWardSeasonRewardModle]
        public List<UnionWardSeasonRewardModle> ltMonthReward;

    }
}
