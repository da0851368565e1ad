/*
 * Defines the row type of the ladderscore table, whose id column is read into nRankScore, with
 * weekly and season reward lists that the loader fills through converter attributes. Each
 * converter receives a raw cell value and writes either the parsed object or null to _Obj.
 * LadderCampRewardList produces a flat list of item rewards. ConvertLadderCampRewardList produces
 * a list of groups, which LadderSeasonData uses for its per-level season rewards.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [LiteExtra.CSVDataAttribute(@"ladderscore")]
    public class LadderRewardsData : LiteExtra.AData<LadderRewardsData>
    {
        public LadderRewardsData()
        {
        }

        //id
        [ParamProperty("id")]
        public int nRankScore;
        [ParamProperty("week_reward")]
        [LadderCampRewardList]
        public List<LadderCampReward> ltWeekReward;
        [ParamProperty("season_reward")]
        [LadderCampRewardList]
        public List<LadderCampReward> ltSeasonReward;

        public class LadderCampReward
        {
            public int nItemId;
            public int nItemNum;

            /// <summary>
            /// The count defaults to 1 when only an item ID is given.
            /// </summary>
            public LadderCampReward(int _itemId, int _itemNum = 1)
            {
                this.nItemId = _itemId;
                this.nItemNum = _itemNum;
            }
        }

        /// <summary>
        /// Parses cells such as "1001:2;1002:5" into [(1001,2),(1002,5)]. A non-string value, a
        /// cell with no entries, or a cell whose first entry is exactly "0" yields null, so "0"
        /// marks a row with no reward.
        /// </summary>
        public class LadderCampRewardList : AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strVal = _Val as string;
                if (!(strVal is string))
                {
                    return;
                }

                string[] strs = strVal.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length == 0)
                {
                    return;
                }
                if (strs[0] == "0")
                {
                    return;
                }               

                List<LadderCampReward> ltReward = new List<LadderCampReward>();
                for (int i = 0; i < strs.Length; i++)
                {
                    string[] sInfo = strs[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // Entries without both an ID and a count are skipped, and parts past the
                    // second are ignored. int.Parse throws FormatException on non-numeric text,
                    // which aborts the whole cell.
                    if (sInfo.Length >= 2)
                    {
                        int nItemId = int.Parse(sInfo[0]);
                        int nNum = int.Parse(sInfo[1]);  
                        ltReward.Add(new LadderCampReward(nItemId, nNum));
                    }
                }                
                _Obj = ltReward;
            }
        }
        /// <summary>
        /// Parses grouped rewards. Semicolons separate groups and commas separate items within a
        /// group, so "101:2,102;0:5,103:1" gives [[(101,2),(102,1)],[(103,1)]].
        /// </summary>
        public class ConvertLadderCampRewardList : AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strVal = _Val as string;
                if (!(strVal is string))
                {
                    return;
                }

                string[] strs = strVal.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length == 0)
                {
                    return;
                }
               
                int nItemId = 0;
                int nItemCnt = 0;
                List<List<LadderCampReward>> ltReward = new List<List<LadderCampReward>>();


                string[] reward = null;
                string[] itemIdAndNum = null;
                for (int i = 0; i < strs.Length; i++)
                {
                    List<LadderCampReward> ltTime1 = new List<LadderCampReward>();
                    reward = strs[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string rw in reward)
                    {
                        itemIdAndNum = rw.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        // int.TryParse writes 0 on failure. A bad ID therefore becomes 0 and the
                        // item is dropped, and a bad count becomes 0. Because of this, the shared
                        // variables never carry a value over from the previous item.
                        if (itemIdAndNum.Length >= 2)
                        {
                            int.TryParse(itemIdAndNum[0], out nItemId);
                            if (nItemId != 0)
                            {
                                int.TryParse(itemIdAndNum[1], out nItemCnt);
                                ltTime1.Add(new LadderCampReward(nItemId, nItemCnt));
                            }
                        }
                        else if (itemIdAndNum.Length == 1)
                        {
                            // A bare ID with no count gets a count of 1, and an ID of 0 is dropped
                            // here too.
                            int.TryParse(itemIdAndNum[0], out nItemId);
                            if (nItemId != 0)
                            {
                                ltTime1.Add(new LadderCampReward(nItemId, 1));
                            }
                        }
                    }
                    // The group is added even when every item in it was dropped, so group
                    // positions stay aligned with the level index that LadderSeasonData uses.
                    ltReward.Add(ltTime1);
                }
                _Obj = ltReward;
            }
        }
    }
}
