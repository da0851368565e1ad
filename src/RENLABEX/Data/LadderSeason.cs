/*
 * Defines the ladderseason table row: season names, icons, begin and end times kept as strings,
 * and per-mode reward data. For 3v3 and 5v5, each row holds a list of reward groups, one per big
 * rank level, parsed by LadderRewardsData.ConvertLadderCampRewardList. Alongside it sits a
 * parallel int array of reward detail IDs, parsed by the nested converter. GetRewardAward and
 * GetRewardDetails pick the column for a mode and index it by big level.
 */
using System.Collections.Generic;

namespace RENLABEX.Data
{
    public class SeasonReward
    {
        public int nItemId;
        public int nNum;
    }

    /// <summary>
    /// 天梯赛季配置表
    /// </summary>
    [LiteExtra.CSVDataAttribute(@"ladderseason")]
    public class LadderSeasonData : LiteExtra.AData<LadderSeasonData>
    {
        /// <summary>
        /// 名字
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("txt_name")]
        public int nName;
        /// <summary>
        /// 名称图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name_pic")]
        public int nNameIcon;
        /// <summary>
        /// 详情
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("txt_des")]
        public int nDetails;
        /// <summary>
        /// 等级图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_picb")]
        public int nIcon;
        /// <summary>
        /// 赛季起效时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("season_begin")]
        public string strBeginSeasonTime;
        /// <summary>
        /// 赛季失效时间
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("season_end")]
        public string strEndSeasonTime;
        /// <summary>
        /// 3V3赛季奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_reward_3")]
        [LadderRewardsData.ConvertLadderCampRewardList]
        public List<List<LadderRewardsData.LadderCampReward>> ltRewardAward_3v3;
        /// <summary>
        /// 3V3赛季奖励详情
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("des_reward_3")]
        [LadderSeasonData.ConvertLadderCampRewardList]
        public int[] ltRewardDetails_3v3;
        /// <summary>
        /// 5V5赛季奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_reward_5")]
        [LadderRewardsData.ConvertLadderCampRewardList]
        public List<List<LadderRewardsData.LadderCampReward>> ltRewardAward_5v5;
        /// <summary>
        /// 5V5赛季奖励详情
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("des_reward_5")]
        [LadderSeasonData.ConvertLadderCampRewardList]
        public int[] ltRewardDetails_5v5;
        /// <summary>
        /// 段位每个星级初始排名
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("begin_turns")]
        public int nRankNum;
        /// <summary>
        /// 赛季排行奖励显示位置
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("pvp_reward_show_1")]
        public int nRewardShowMount;


        /// <summary>
        /// 3v3 reads the 3v3 column and 5v5 reads the 5v5 column.
        /// nLadderBigLevel is 1-based, so level 1 maps to index 0.
        /// </summary>
        public List<LadderRewardsData.LadderCampReward> GetRewardAward(ELadderType type, int nLadderBigLevel)
        {
            // Any type other than 3v3 falls to the 5v5 column here. The mode test below then
            // rejects types that are neither mode, so they get null even though ltRewardAward
            // already points at the 5v5 data.
            List<List<LadderRewardsData.LadderCampReward>> ltRewardAward = type == ELadderType.ELT_PVP_3V3 ? ltRewardAward_3v3 : ltRewardAward_5v5;
            if ((type == ELadderType.ELT_PVP_3V3 || type == ELadderType.ELT_PVP_5V5) && ltRewardAward != null)
            {
                // With three groups, level 3 reads index 2, while level 4 fails this test and
                // returns null.
                if (ltRewardAward.Count > (nLadderBigLevel - 1))
                {
                    return ltRewardAward[nLadderBigLevel - 1];
                }
            }
            return null;
        }


        /// <summary>
        /// Same 1-based indexing and per-type column lookup as GetRewardAward. Returns 0 when there is
        /// no entry.
        /// </summary>
        public int GetRewardDetails(ELadderType type, int nLadderBigLevel)
        {
            // With detail IDs [501,502], level 2 returns 502 and level 3 returns 0.
            int[] ltRewardDetails = type == ELadderType.ELT_PVP_3V3 ? ltRewardDetails_3v3 : ltRewardDetails_5v5;
            if ((type == ELadderType.ELT_PVP_3V3 || type == ELadderType.ELT_PVP_5V5) && ltRewardDetails != null)
            {
                if (ltRewardDetails.Length > (nLadderBigLevel - 1))
                {
                    return ltRewardDetails[nLadderBigLevel - 1];
                }
            }
            return 0;
        }

        /// <summary>
        /// This converter shares its name with the one in LadderRewardsData, so the attributes
        /// above qualify each with its class name to choose between them. It parses "501;502" into
        /// [501,502]. An empty cell gives an empty array rather than null, and int.Parse throws on
        /// any non-numeric entry.
        /// </summary>
        public class ConvertLadderCampRewardList : LiteExtra.ADataAttribute.AConvertProperty      //分号
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strVal = _Val as string;
                if (!(strVal is string))
                {
                    return;
                }
                
                List<int> ltReward = new List<int>();
                string[] vauleS = strVal.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < vauleS.Length; i++)
                {
                    ltReward.Add(int.Parse(vauleS[i]));                          
                }
                // The list is turned into an array because the target fields are int[].
                _Obj = ltReward.ToArray();
            }
        }
    }
}
