/*
 * Defines the laddersmall table row for one star level within a big rank: names, icons, star and
 * score values, and per-mode award arrays. Four of the GetAward methods read those arrays by mode
 * through GetAwardForType, which returns 0 for missing data. Name icons arrive as a
 * comma-separated string and are parsed into ltNameIcon on first access. LadderAwardItenNeed turns
 * the grading reward cell into ItemNeed entries.
 */
using System.Collections.Generic;


namespace RENLABEX.Data
{
    /// <summary>
    ///  天梯小段位配置表
    /// </summary>
    [LiteExtra.CSVDataAttribute(@"laddersmall")]
    public class LadderSmallLevelData : LiteExtra.AData<LadderSmallLevelData>
    {
        /// <summary>
        /// 对应的大段位ID
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_id")]
        public int nLadderBigLevelId;
        /// <summary>
        /// 星级阶位
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_level")]
        public int nLevel;
        /// <summary>
        /// 名字
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("txt_name")]
        public int nName;
        /// <summary>
        /// Cache for nNameIcon. It stays null until that getter first runs and is never reset
        /// afterwards.
        /// </summary>
        int[] ltNameIcon;
        /// <summary>
        /// 天梯排行表上获得的段位图标
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_picb")]
        public int nBigIcon;
        /// <summary>
        /// 阶位等级的图片
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_pics")]
        public int nSmallIcon;
        /// <summary>
        /// 升级的星级
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("upgrade_star")]
        public int nStarNum;
        /// <summary>
        /// 胜利后阶位分数增加
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_score_up")]
        public int nRankScore_up;
        /// <summary>
        /// 失败后阶位分数减少
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_score_down")]
        public int nRankScore_down;
        /// <summary>
        /// 天梯得分修正
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("rank_para")]
        public int nRank_Amend;
        /// <summary>
        /// 胜利获得经验
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_exp")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardExp;
        /// <summary>
        /// 周胜利获得经验
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_up_exp")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardWeekExp;
        /// <summary>
        /// 胜利获得职业经验
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_iexp")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardExpertjobExp;
        /// <summary>
        /// 周胜利获得职业经验
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_up_iexp")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardWeekExpertjobExp;
        /// <summary>
        /// 胜利获得金币
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_coin")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardCoin;
        /// <summary>
        /// 胜利获得周胜金币
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_up_coin")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardWeekCoin;
        /// <summary>
        /// 胜利获得战功
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_honor")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardHonor;
        /// <summary>
        /// 周胜利获得战功
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_up_honor")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardWeeekHonor;
        /// <summary>
        /// 胜利获得额外奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_drops")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] ltAwardOther;
        /// <summary>
        /// 升级获得奖励
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award_grading")]
        [LadderAwardItenNeed]
        public ItemNeed[] arrAward;


        /// <summary>
        /// 名称图标（设计之前没有预料到，段位名称会分很多段）
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name_pic")]
        public string strNameIcon = "";
        /// <summary>
        /// Parses strNameIcon on first access, so "3001,3002" gives [3001,3002], and an unparseable
        /// entry becomes 0. The result is cached, so changing strNameIcon after the first read has
        /// no effect. An empty string caches an empty array.
        /// </summary>
        public int[] nNameIcon
        {
            get
            {
                if (null == ltNameIcon)
                {
                    string[] ss = strNameIcon.Split((",").ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    ltNameIcon = new int[ss.Length];
                    int nNameIcon;
                    for (int i = 0; i < ss.Length; i++)
                    {
                        int.TryParse(ss[i], out nNameIcon);
                        ltNameIcon[i] = nNameIcon;
                    }
                }
                return ltNameIcon;
            }
        }


        /// <summary>
        /// This getter and the next three pass their own array to GetAwardForType, so they all
        /// share the same mode-to-index rule.
        /// </summary>
        public int GetAwardExp(ELadderType type)
        {
            return GetAwardForType(ltAwardExp, type);
        }

        public int GetAwardExpertjobExp(ELadderType type)
        {
            return GetAwardForType(ltAwardExpertjobExp, type);
        }

        public int GetAwardCoin(ELadderType type)
        {
            return GetAwardForType(ltAwardCoin, type);
        }

        public int GetAwardHonor(ELadderType type)
        {
            return GetAwardForType(ltAwardHonor, type);
        }

        public int[] GetAwardOther(ELadderType type)
        {
            return null;
        }

        /// <summary>
        /// Maps the mode's numeric value to an index by subtracting 1, so a value of 1 reads
        /// element 0. With ltAwardCoin set to [50,80], a value of 2 returns 80. A null array, a
        /// value below 1 or an index past the end returns 0.
        /// </summary>
        int GetAwardForType(int[] arard, ELadderType type)
        {
            int nIndex = (int)type - 1;
            if (arard != null && nIndex >= 0 && nIndex < arard.Length)
            {
                return arard[nIndex];
            }
            return 0;
        }

        /// <summary>
        /// Parses "2001:3;2002:1" into two ItemNeed entries, with IDs 2001 and 2002 and counts 3
        /// and 1.
        /// </summary>
        public class LadderAwardItenNeed : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strVal = _Val as string;
                if (!(strVal is string))
                {
                    return;
                }

                // Semicolons separate entries and a colon separates the ID from the count.
                // RemoveEmptyEntries drops empty pieces, so "2001:3;;" still gives one entry, and
                // pieces lacking a count are skipped below.
                string[] strs = strVal.Split((";").ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                List<ItemNeed> lststr = new List<ItemNeed>();
                for (int i = 0; i < strs.Length; i++)
                {
                    if (null != strs[i])
                    {
                        ItemNeed aItem = new ItemNeed();
                        string[] sInfo = strs[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (sInfo.Length >= 2)
                        {
                            int nID = LiteCommon.TryParseDataString.ToInt(sInfo[0]);
                            aItem.nItemDataID = nID;
                            aItem.nNumber = LiteCommon.TryParseDataString.ToInt(sInfo[1]);
                            lststr.Add(aItem);
                        }                        
                    }
                }
                // Leaving _Obj null here means arrAward is null, not empty, for rows with no valid
                // grading reward, so callers must test for null.
                if (lststr.Count > 0)
                {
                   _Obj = lststr.ToArray();
                }
                
               
            }
        }
    }
}
