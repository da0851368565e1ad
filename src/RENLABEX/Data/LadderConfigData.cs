/*
 * Holds the ladder configuration row: entry and loading times, per-node messages parsed through
 * ConvertLadderNodeMessage via its attribute, and a reward-display string parsed lazily into
 * per-career item lists. GetLadderRewardShowAvatar goes through the cached LadderRewardShow to
 * find one career's entry.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 天梯赛的配置,有点重复命名了.
    /// </summary>
    [CSVData("ladderconfig")]
    public class LadderConfigData : AData<LadderConfigData>
    {
        #region 自定义类

        public class LadderNodeMessageModel
        {
            public int nNeedPoint = 0;
            public int nOwnTips = 0;
            public int nEnemyTips = 0;
        }

        public class LadderRewardShowModel
        {
            public int nRoleCareerID = 0;
            public List<ItemNeed> ltItem = null;
        }

        /// <summary>
        /// Parses "career|id:count,id:count;career|..." so "1|1001:2,1002:1;2|1003:5" gives career
        /// 1 with two items and career 2 with one. The exact string "0" gives null, while an empty
        /// string gives an empty list.
        /// </summary>
        public class ConvertLadderRewardShowModel : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string strLadderRewardShow = _Val as string;

                if (strLadderRewardShow.Equals("0"))
                {
                    return;
                }
                string[] arrItemInfo = strLadderRewardShow.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<LadderRewardShowModel> aLadderRewardShow = new List<LadderRewardShowModel>();
                for (int i = 0; i < arrItemInfo.Length; i++)
                {
                    LadderRewardShowModel item = new LadderRewardShowModel();
                    string[] arrInfo = arrItemInfo[i].Split('|');
                    // Groups without a '|' are skipped; parts after the second are ignored.
                    if (arrInfo.Length >= 2)
                    {
                        // int.TryParse leaves 0 on failure, so a bad career ID or item field
                        // becomes 0 rather than dropping the entry.
                        int.TryParse(arrInfo[0], out item.nRoleCareerID);
                        item.ltItem = new List<ItemNeed>();
                        ItemNeed tempItem = null;
                        string[] arrItemNeed = arrInfo[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < arrItemNeed.Length; j++)
                        {
                            string[] arrSingle = arrItemNeed[j].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Item pieces need both an ID and a count; a lone ID is dropped.
                            if (arrSingle.Length >= 2)
                            {
                                tempItem = new ItemNeed();
                                int.TryParse(arrSingle[0], out tempItem.nItemDataID);
                                int.TryParse(arrSingle[1], out tempItem.nNumber);
                                item.ltItem.Add(tempItem);
                            }
                        }
                        aLadderRewardShow.Add(item);
                    }
                }
                _Obj = aLadderRewardShow;
            }
        }

        /// <summary>
        /// Parses "points,own,enemy;..." into one model per ';' group; the exact string "0" gives
        /// null.
        /// </summary>
        public class ConvertLadderNodeMessage : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string strVal = _Val as string;

                if (strVal.Equals("0"))
                {
                    return;
                }
                string[] strArr = strVal.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                LadderNodeMessageModel[] aRes = new LadderNodeMessageModel[strArr.Length];
                for (int i = 0; i < aRes.Length; i++)
                {
                    // Unlike the ';' split, empty fields are kept here, so "10,,3" has three
                    // parts; int.Parse throws on an empty or non-numeric field, which ends the
                    // whole conversion.
                    string[] arrTemp = strArr[i].Split(',');
                    // A group with fewer than three fields is logged and its slot left null, so
                    // readers of arrLadderpvp_node_message must allow null entries.
                    if (arrTemp.Length < 3)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    aRes[i] = new LadderNodeMessageModel();
                    aRes[i].nNeedPoint = int.Parse(arrTemp[0]);
                    aRes[i].nOwnTips = int.Parse(arrTemp[1]);
                    aRes[i].nEnemyTips = int.Parse(arrTemp[2]);
                }
                _Obj = aRes;
            }
        }
        #endregion

        #region 成员
        [ADataAttribute.ParamProperty("enter_time")]
        public int nLadderEnterTime = 0;
        [ADataAttribute.ParamProperty("enter_pretime")]
        public int nLadderLoadingTime = 0;
        [ADataAttribute.ParamProperty("pvp_node_message"), ConvertLadderNodeMessage]
        public LadderNodeMessageModel[] arrLadderpvp_node_message = null;

        [ADataAttribute.ParamProperty("pvp_reward_show")]
        public string strLadderRewardShow = null;
        /// <summary>
        /// Cache for LadderRewardShow; not bound to any column.
        /// </summary>
        List<LadderRewardShowModel> aLadderRewardShow = null;
        #endregion

        #region 附加属性
        public List<LadderRewardShowModel> LadderRewardShow
        {
            get
            {
                // A null strLadderRewardShow or "0" makes the converter return null, so the cache
                // stays empty and parsing is retried on each access.
                if (aLadderRewardShow == null)
                {
                    object obj;
                    (new ConvertLadderRewardShowModel()).To(strLadderRewardShow, out obj);
                    aLadderRewardShow = obj as List<LadderRewardShowModel>;
                }
                return aLadderRewardShow;
            }
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// 获得指定职业的奖励展示
        /// </summary>
        public LadderRewardShowModel GetLadderRewardShowAvatar(int nCareerID)
        {
            // Returns the first entry whose career ID matches, or null when none matches or the
            // reward string parsed to null.
            if (LadderRewardShow == null)
            {
                return null;
            }
            for (int i = 0; i < LadderRewardShow.Count; i++)
            {
                if (LadderRewardShow[i] != null && LadderRewardShow[i].nRoleCareerID == nCareerID)
                {
                    return LadderRewardShow[i];
                }
            }
            return null;
        }
        #endregion
    }
}
