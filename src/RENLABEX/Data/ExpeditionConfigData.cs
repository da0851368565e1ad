/*
 * Describes the single expedition configuration row and the converters that turn its packed reward
 * and cost strings into object arrays. Each public field is tagged with its table column, and the
 * compound ones also carry a converter attribute whose To method takes the raw value and hands
 * back the parsed object. Get looks the row up by a fixed id in AData<ExpeditionConfigData>.Dict
 * and caches it in a static. RewardItemNeed parses day_reward on its first read and keeps the
 * result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [System.Serializable]
    [CSVData("expedtion_config")]
    public class ExpeditionConfigData : AData<ExpeditionConfigData>
    {

        public ExpeditionConfigData()
        {
        }

        [ADataAttribute.ParamProperty("close_time")]
        public int close_time;

        [ADataAttribute.ParamProperty("challenge_num")]
        public int challenge_num;

        [ADataAttribute.ParamProperty("invite_num")]
        public int invite_num;

        [ADataAttribute.ParamProperty("reject_countdown")]
        public int reject_countdown;

        [ADataAttribute.ParamProperty("fury_reward_ratio")]
        public float fury_reward_ratio;

        /// <summary>
        /// Parsed by ConvertToChestDataTheItem into one chest entry per '|' segment, each keyed by
        /// its point value.
        /// </summary>
        [ADataAttribute.ParamProperty("win_reward")]
        [ConvertToChestDataTheItem]
        public ExpeditionWeekTreasureChestData[] arrChestData;

        /// <summary>
        /// Shares its string format and its converter with fight_num_buy below.
        /// </summary>
        [ADataAttribute.ParamProperty("buy_cost")]
        [ConvertToBuyChallengeNumTheItem]
        public ExpeditionBuyChallengeNumData[] buy_cost;

        [ADataAttribute.ParamProperty("fight_num")]
        public int fight_num;

        [ADataAttribute.ParamProperty("day_reward_num")]
        public int day_reward_num;

        [ADataAttribute.ParamProperty("fight_num_buy")]
        [ConvertToBuyChallengeNumTheItem]
        public ExpeditionBuyChallengeNumData[] fight_num_buy;

        [ADataAttribute.ParamProperty("fight_num_buy_vip")]
        [ConvertIntIntDic]
        public Dictionary<int, int> fight_num_buy_vip;
        [ADataAttribute.ParamProperty("day_reward")]
        public string day_reward;
        /// <summary>
        /// Cache for RewardItemNeed that stays null until a conversion succeeds, so a day_reward
        /// that converts to null or to another type is parsed again on every read.
        /// </summary>
        private ItemNeed[] rewardItemNeed;
        public ItemNeed[] RewardItemNeed
        {
            get
            {
                if (rewardItemNeed == null)
                {
                    object convertObj;
                    ConvertItemNeedListPropperty.Instance.To(day_reward, out convertObj);
                    rewardItemNeed = convertObj as ItemNeed[];
                }
                return rewardItemNeed;
            }
        }

        [ADataAttribute.ParamProperty("refresh_cd")]
        public int refresh_cd;

        [ADataAttribute.ParamProperty("start_rank")]
        public int start_rank;

        /// <summary>
        /// Id of the row that Get returns; changing it after Get has cached a row has no effect,
        /// because aData is checked first.
        /// </summary>
        public static int nExpeditionConfigDataId = 55000001;
        public static ExpeditionConfigData aData = null;

        /// <summary>
        /// Returns the cached row and looks it up only while aData is null; if the id is missing,
        /// the result is null and the lookup repeats on the next call.
        /// </summary>
        public static ExpeditionConfigData Get()
        {
            if (null == aData)
            {
                AData<ExpeditionConfigData>.Dict.TryGetValue(nExpeditionConfigDataId, out aData);
            }
            return aData;
        }

        #region 转换数据
        /// <summary>
        /// 转换掉落包ID 3：06103301,3;06002101,3|3：06103301,3;06002101,3
        /// </summary>
        public class ConvertToChestDataTheItem : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "point:id,num;id,num|point:..." into an ExpeditionWeekTreasureChestData[]
            /// with one slot per non-empty '|' segment. For example, "10:1001,2;1002,5|20:1003,1"
            /// yields two entries: nPoint 10 with items (1001,2) and (1002,5), and nPoint 20 with
            /// item (1003,1). Non-string input leaves _Obj null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrCampData = (_Val as string).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                ExpeditionWeekTreasureChestData[] arrTheChestData = new ExpeditionWeekTreasureChestData[arrCampData.Length];
                for (int i = 0; i < arrCampData.Length; i++)
                {
                    string[] arrItemAndNum = arrCampData[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A segment that does not split into exactly two ':' parts leaves its slot
                    // null, so the array can hold null entries at those indexes.
                    if (arrItemAndNum.Length == 2)
                    {
                        arrTheChestData[i] = new ExpeditionWeekTreasureChestData();
                        // int.Parse throws on a non-numeric point value, which aborts the whole
                        // conversion.
                        arrTheChestData[i].nPoint = int.Parse(arrItemAndNum[0]);
                        arrTheChestData[i].ltItem = new List<ItemNeed>();
                        string[] arrTypeAndItemAndNum = arrItemAndNum[1].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int k = 0; k < arrTypeAndItemAndNum.Length; k++)
                        {
                            ItemNeed itemNeed = null;
                            string[] arrIDAndNum = arrTypeAndItemAndNum[k].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Pairs with fewer than two comma parts are skipped and parts after
                            // the second are ignored; a non-numeric id or number becomes 0 through
                            // TryParse.
                            if (arrIDAndNum.Length >= 2)
                            {
                                itemNeed = new ItemNeed();
                                int.TryParse(arrIDAndNum[0], out itemNeed.nItemDataID);
                                int.TryParse(arrIDAndNum[1], out itemNeed.nNumber);
                                arrTheChestData[i].ltItem.Add(itemNeed);
                            }
                        }
                    }
                }
                _Obj = arrTheChestData;
            }
        }

        public class ConvertToBuyChallengeNumTheItem : ADataAttribute.AConvertProperty
        {               

            /// <summary>
            /// Follows the same format and rules as ConvertToChestDataTheItem, but stores the
            /// number before ':' as nNum, so "1:2001,50" gives one entry with nNum 1 and the single
            /// item (2001,50).
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrCampData = (_Val as string).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                ExpeditionBuyChallengeNumData[] arrTheChestData = new ExpeditionBuyChallengeNumData[arrCampData.Length];
                for (int i = 0; i < arrCampData.Length; i++)
                {
                    string[] arrItemAndNum = arrCampData[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (arrItemAndNum.Length == 2)
                    {
                        arrTheChestData[i] = new ExpeditionBuyChallengeNumData();
                        arrTheChestData[i].nNum = int.Parse(arrItemAndNum[0]);
                        arrTheChestData[i].ltItem = new List<ItemNeed>();
                        string[] arrTypeAndItemAndNum = arrItemAndNum[1].Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int k = 0; k < arrTypeAndItemAndNum.Length; k++)
                        {
                            ItemNeed itemNeed = null;
                            string[] arrIDAndNum = arrTypeAndItemAndNum[k].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrIDAndNum.Length >= 2)
                            {
                                itemNeed = new ItemNeed();
                                int.TryParse(arrIDAndNum[0], out itemNeed.nItemDataID);
                                int.TryParse(arrIDAndNum[1], out itemNeed.nNumber);
                                arrTheChestData[i].ltItem.Add(itemNeed);
                            }
                        }
                    }
                }
                _Obj = arrTheChestData;
            }
        }
        #endregion
    }



    /// <summary>
    /// One win reward tier: the point value parsed before ':' and the items listed after it.
    /// </summary>
    public class ExpeditionWeekTreasureChestData
    {
        public int nPoint;
        public List<ItemNeed> ltItem;
    }

    /// <summary>
    /// One purchase tier as read from buy_cost or fight_num_buy: the count parsed before ':' and
    /// the items listed after it.
    /// </summary>
    public class ExpeditionBuyChallengeNumData
    {
        public int nNum;
        public List<ItemNeed> ltItem;
    }

}
