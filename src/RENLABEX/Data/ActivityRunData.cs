/*
 * Holds one row of the activity_run table. Most fields are plain column values. Three columns go
 * through nested converters that build personal reward tiers, rank reward bands and a limit
 * descriptor. Each converter treats a non-string value or the exact text "0" as "no data" and
 * leaves the field null. The reward converters split rows on ';', fields on ',' and each item on
 * ':' as id and count.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    [CSVData("activity_run")]
    public class ActivityRunData : AData<ActivityRunData>
    {
        /// <summary>
        /// One personal reward tier, holding a grade, a time and a box ID, followed by an item list
        /// read from the fourth comma field onward.
        /// </summary>
        public class ParkourPersonalReward
        {
            public int grade;
            public int time;
            public int boxId;
            public List<ItemNeed> ltReward;
        }

        /// <summary>
        /// One rank band, holding an upper and a lower bound, followed by items read from the third
        /// comma field onward.
        /// </summary>
        public class ParkourRankReward
        {
            public int upperLimit;
            public int lowerLimit;
            public List<ItemNeed> ltReward;
        }

        /// <summary>
        /// Daily and Lazda are aliases that share the values of TimesLimit and ConsumeProp. A
        /// parsed 1 therefore equals both TimesLimit and Daily, and a switch cannot list both names
        /// as separate cases.
        /// </summary>
        public enum E_ParkourLimitType
        {
            None = -1,
            /// <summary>
            /// 次数限制
            /// </summary>
            TimesLimit = 1,
            /// <summary>
            /// 消耗道具
            /// </summary>
            ConsumeProp = 2,
            /// <summary>
            /// 不限制
            /// </summary>
            NoLimit = 3,
            Daily = TimesLimit,
            Lazda = ConsumeProp,
        }

        public class ParkourLimitInfo
        {
            /// <summary>
            /// Left as None when the limit cell splits into no parts. An empty string is one
            /// example, because "0" returns null before this object is created.
            /// </summary>
            public E_ParkourLimitType limitType = E_ParkourLimitType.None;
            public int limitParam;
        }

        [ParamProperty("world")]
        public int world;
        [ParamProperty("start_time")]
        public string start_time = "";
        [ParamProperty("end_time")]
        public string end_time = "";
        [ParamProperty("personal_reward")]
        [ConvertParkourPersonalRewardProperty]
        public ParkourPersonalReward[] personal_reward;
        [ParamProperty("rank_reward")]
        [ConvertParkourRankRewardProperty]
        public ParkourRankReward[] rank_reward;
        [ParamProperty("limit_type")]
        [ConvertParkourLimitTypeProperty]
        public ParkourLimitInfo limit;
        [ParamProperty("pic")]
        /// <summary>
        /// 默认屏幕中央物体ID，可以在活动.xml中找
        /// </summary>
        public string pic = "";
        [ParamProperty("circle")]
        /// <summary>
        /// 圈数
        /// </summary>
        public int circle;


        /// <summary>
        /// Reads rows of the form "grade,time,boxId,id:count,...". Example: "1,60,3001,101:2,102:5"
        /// gives grade 1, time 60, boxId 3001 and two items. Rows with fewer than four fields are
        /// logged and leave null slots. Item pieces without a colon are logged and skipped, and the
        /// rest of the row is kept.
        /// </summary>
        public class ConvertParkourPersonalRewardProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string theStr = _Val as string;
                if (theStr.Equals("0"))
                {
                    return;
                }
                //每段数据以;分割
                string[] rowArr = theStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                ParkourPersonalReward[] colunms = new ParkourPersonalReward[rowArr.Length];
                for (int i = 0; i < colunms.Length; i++)
                {
                    // This comma split keeps empty fields. "1,,3,4" passes the length check, and
                    // then int.Parse("") throws FormatException.
                    string[] valuestr = rowArr[i].Split(',');
                    if (valuestr.Length < 4)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    colunms[i] = new ParkourPersonalReward();
                    colunms[i].grade = int.Parse(valuestr[0]);
                    colunms[i].time = int.Parse(valuestr[1]);
                    colunms[i].boxId = int.Parse(valuestr[2]);
                    colunms[i].ltReward = new List<ItemNeed>();
                    for (int j = 3; j < valuestr.Length; j++)
                    {
                        string[] temp = valuestr[j].Split(':');
                        if (temp.Length < 2)
                        {
                            BLog.E("数据解析失败 " + _Val + this);
                            continue;
                        }
                        colunms[i].ltReward.Add(
                            new ItemNeed(int.Parse(temp[0]), int.Parse(temp[1])));
                    }
                }
                _Obj = colunms;
            }
        }

        /// <summary>
        /// Reads rows of the form "upper,lower,id:count,...". Example: "1,3,101:10" gives
        /// upperLimit 1, lowerLimit 3 and one item. Rows with fewer than three comma fields are
        /// logged and leave null slots.
        /// </summary>
        public class ConvertParkourRankRewardProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string theStr = _Val as string;
                if (theStr.Equals("0"))
                {
                    return;
                }
                //每段数据以;分割
                string[] rowArr = theStr.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                ParkourRankReward[] colunms = new ParkourRankReward[rowArr.Length];
                for (int i = 0; i < colunms.Length; i++)
                {
                    string[] valuestr = rowArr[i].Split(',');
                    if (valuestr.Length < 3)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    colunms[i] = new ParkourRankReward();
                    colunms[i].upperLimit = int.Parse(valuestr[0]);
                    colunms[i].lowerLimit = int.Parse(valuestr[1]);
                    colunms[i].ltReward = new List<ItemNeed>();
                    for (int j = 2; j < valuestr.Length; j++)
                    {
                        string[] temp = valuestr[j].Split(':');
                        if (temp.Length < 2)
                        {
                            BLog.E("数据解析失败 " + _Val + this);
                            continue;
                        }
                        colunms[i].ltReward.Add(
                            new ItemNeed(int.Parse(temp[0]), int.Parse(temp[1])));
                    }
                }
                _Obj = colunms;
            }
        }

        /// <summary>
        /// Reads "type" or "type:param". Only the first two parts are used. Example: "2:5" gives
        /// ConsumeProp with limitParam 5, and "3" gives NoLimit with limitParam 0. The enum cast
        /// does not check the code, so an undefined code is stored as it is.
        /// </summary>
        public class ConvertParkourLimitTypeProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                string theStr = _Val as string;
                if (theStr.Equals("0"))
                {
                    return;
                }
                //数据以:分割
                string[] rowArr = theStr.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
               
                ParkourLimitInfo ret = new ParkourLimitInfo();
                if (rowArr.Length >= 1)
                {
                    ret.limitType = (E_ParkourLimitType)int.Parse(rowArr[0]);
                }
                if (rowArr.Length >= 2)
                {
                    ret.limitParam = int.Parse(rowArr[1]);
                }
                _Obj = ret;
            }
        }
    }
}
