/*
 * Holds one row of personaldungeon_grade. Most columns are integers; first_reward uses the
 * converter nested in ItemBaseData, and reward_show goes through AwardCltPersonalDungeon, which
 * turns a comma-separated id list into PersonalDungeonReward objects.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("personaldungeon_grade")]
    public class PersonalDungeonGradeData:AData<PersonalDungeonGradeData>
    {
        [ParamProperty("name")]
        public int name;
        [ParamProperty("pic")]
        public int pic;
        [ParamProperty("recommend_level")]
        public int recommend_level;
        [ParamProperty("desc_id")]
        public int desc;
        [ParamProperty("pic2")]
        public int pic2;
        [ParamProperty("reward_show")]
        [AwardCltPersonalDungeon]
        public List<RENLABEX.Ui.PersonalDungeonReward> reward_show;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        [ParamProperty("model")]
        public string model = "";
        [ParamProperty("key_num")]
        public int key_num;
        [ParamProperty("sort")]
        public int sort;
        [ParamProperty("death_time")]
        public int death_time;
        [ParamProperty("first_reward")]
        [ItemBaseData.ComvertyNeedRefineNumerPropperty]
        public ItemNeed[] first_reward;
        [ParamProperty("unlock_id")]
        public int unlock_id;
    }

    public class AwardCltPersonalDungeon : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if (!(_Val is string))
            {
                return;
            }
            // Each comma part becomes one reward with only ItemID set; "101,abc,102" gives ItemIDs
            // 101, 0 and 102, since a failed TryParse yields 0. When no parts remain, the result
            // is null rather than an empty list.
            List<RENLABEX.Ui.PersonalDungeonReward> rerdArr = new List<Ui.PersonalDungeonReward>();
            string[] itsArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (itsArr == null)
            {
                return;
            }
            for (int i = 0; i < itsArr.Length; ++i)
            {
                RENLABEX.Ui.PersonalDungeonReward nrd = new Ui.PersonalDungeonReward();
                int id = 0;
                int.TryParse(itsArr[i],out id);
                nrd.ItemID = id;
                rerdArr.Add(nrd);
            }
            if (rerdArr.Count > 0)
            { 
                _Obj = rerdArr; 
            }
        }
    }
}
