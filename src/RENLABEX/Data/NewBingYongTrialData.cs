/*
 * Maps rows of the daily_soldier_copy table as a serializable type. It turns the first-reward text
 * into an ItemNeed array on first read and caches it for later reads.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    [Serializable, CSVData("daily_soldier_copy", true)]
    public class NewBingYongTrialData : AData<NewBingYongTrialData>
    {
        [ADataAttribute.ParamProperty("id")]
        public int id;

        [ADataAttribute.ParamProperty("background")]
        public int background;

        [ADataAttribute.ParamProperty("name")]
        public int name;

        [ADataAttribute.ParamProperty("show_icon")]
        public int show_icon;

        [ADataAttribute.ParamProperty("fight")]
        public int fight;

        [ADataAttribute.ParamProperty("level_need")]
        public int level_need;

        [ADataAttribute.ParamProperty("world_id")]
        public int world_id;

        [ADataAttribute.ParamProperty("time_limited")]
        public int time_limited;

        /// <summary>
        /// Starts as an empty string rather than null, so the converter is handed a string even
        /// when nothing is assigned to it.
        /// </summary>
        [ADataAttribute.ParamProperty("first_reward")]
        public string first_reward = "";

        private ItemNeed[] rewardItemNeed;

        [ADataAttribute.ParamProperty("sweep_away")]
        public int sweep_away;

        public ItemNeed[] RewardItemNeed
        {
            get
            {
                // A null result is not cached, so the parse runs again on the next read.
                if (null == rewardItemNeed)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(first_reward, out obj);
                    rewardItemNeed = obj as ItemNeed[];
                }
                return rewardItemNeed;
            }
        }
    }
}
