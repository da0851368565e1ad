/*
 * Declares row types for the saintbeast and dragon_skill tables. SaintbeastData keeps per-level
 * upgrade dictionaries keyed by current level and answers level queries from them, returning null
 * or 0 when data is absent. BattleSkillData turns its cost_type column into SkillLevelCost entries
 * through a nested converter, each pairing a level with one ItemNeed.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using System.Linq;
using message;
using System;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("saintbeast", true)]
    public class SaintbeastData : AData<SaintbeastData>
    {
        //物品所属神兽，1玄，2烈
        [ADataAttribute.ParamProperty("saintbeast_type")]
        public int nType;

        //物品icon
        [ADataAttribute.ParamProperty("icon")]
        public int nIconId;

        //培养升级属性
        [ADataAttribute.ParamProperty("upgrade_properties")]
        [ConvertDicIntAndIntListValuePropList]
        public Dictionary<int, List<IdAndIntValue>> nUpgradePropDict;

        //培养升级消耗
        [ADataAttribute.ParamProperty("upgrade_consume")]
        [ConvertDicIntAndIntListValuePropList]
        public Dictionary<int, List<IdAndIntValue>> nUpgradeConsumeDict;

        //升级资源产出
        [ADataAttribute.ParamProperty("level_resources")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> nlevelResources;

        //神兽技能Id
        [ADataAttribute.ParamProperty("skill_id")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrSkillId;

        //技能使用等级
        [ADataAttribute.ParamProperty("skill_level")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] skill_level;

        //神兽技能错误提示文本
        [ADataAttribute.ParamProperty("colddown_error")]
        public int nColddownError;


        //技能激活提示文本
        [ADataAttribute.ParamProperty("skill_activation_tips")]
        public int skillActivationTips;

        //根据当前等级获取升级增加的属性列表
        public List<IdAndIntValue> UpgradeProp(int curLevel)
        {
            // Returns null, not an empty list, when the dictionary is missing or has no entry for
            // curLevel, so a caller has to handle null.
            if (nUpgradePropDict != null && nUpgradePropDict.ContainsKey(curLevel))
            {
                return nUpgradePropDict[curLevel];
            }
            else return null;
        }

        //根据当前等级获取升级消耗的物品数量列表
        public List<IdAndIntValue> UpgradeConsume(int curLevel)
        {
            // Same null rule as UpgradeProp, keyed by the current level.
            if (nUpgradeConsumeDict != null && nUpgradeConsumeDict.ContainsKey(curLevel))
            {
                return nUpgradeConsumeDict[curLevel];
            }
            else return null;
        }

        //技能可使用的等级
        public int SkillCanUseLevel
        {
            get
            {
                // A null array gives 0; otherwise only the first value counts, and an empty array
                // makes the index throw.
                if(null == skill_level)
                {
                    return 0;
                }
                else
                {
                    return skill_level[0];
                }
                
            }
        }

        //最大等级
        public int MaxLevel
        {
            get
            {

                if (nUpgradeConsumeDict == null)
                {
                    return 0;
                }
                else
                {
                    // Takes the key of the last entry the dictionary enumerates, so this is the
                    // highest level only when entries enumerate in ascending level order; an empty
                    // dictionary makes Last throw InvalidOperationException.
                    return System.Linq.Enumerable.Last(nUpgradeConsumeDict).Key;
                }
            }
        }

        //根据神兽Id获取表中数据
        public static SaintbeastData GetSaintbeastDataById(int nSaintbeastId)
        {
            SaintbeastData aData = null;
            // TryGetValue leaves aData null when the ID is absent, so callers get null rather than
            // an exception.
            AData<SaintbeastData>.Dict.TryGetValue(nSaintbeastId, out aData);
            return aData;
        }
    }

    [CSVData("dragon_skill")]
    public class BattleSkillData : AData<BattleSkillData>
    {
        //图标ICon
        [ADataAttribute.ParamProperty("icon")]
        public int icon;

        //名称
        [ADataAttribute.ParamProperty("name")]
        public int name;

        //CD
        [ADataAttribute.ParamProperty("cd")]
        public int cd;

        //等级对应消耗
        [ADataAttribute.ParamProperty("cost_type")]
        [SkillLevelCostConverty]
        public SkillLevelCost[] cost_type;

        //技能类型 1: 处决敌方1名斩杀线以下的武将 / 2求财神点财 / 3平定河图洛书腐师 / 4温养八方龙图之先天斩杀
        [ADataAttribute.ParamProperty("type")]
        public int type;

        //拾取动态ID
        [ADataAttribute.ParamProperty("pick_effect_id")]
        public int pick_effect_id;

        //参数2
        [ADataAttribute.ParamProperty("para2")]
        public int para2;

        //参数5
        [ADataAttribute.ParamProperty("para5")]
        public int para5;

        [ADataAttribute.ParamProperty("para6")]
        public int para6;

        public class SkillLevelCostConverty : ADataAttribute.AConvertProperty
        {

            /// <summary>
            /// Parses "level,item:count" entries separated by semicolons; "1,3001:5;2,3001:10"
            /// yields two costs, level 1 needing 5 of item 3001 and level 2 needing 10.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Non-string input leaves the result null.
                if (!(_Val is string))
                    return;

                string[] strs = ((string)_Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // The array is sized to all entries up front, so an entry without exactly two
                // comma parts leaves a null slot at its index instead of being removed.
                SkillLevelCost[] arrCost = new SkillLevelCost[strs.Length];

                for (int i = 0; i < strs.Length; i++)
                {
                    string[] strVal = strs[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strVal.Length == 2)
                    {
                        arrCost[i] = new SkillLevelCost();
                        arrCost[i].nLevel = int.Parse(strVal[0]);
                        string[] arrItem = strVal[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // An item part without exactly two colon pieces leaves costItem null while
                        // nLevel is still set.
                        if (arrItem.Length == 2)
                        {
                            arrCost[i].costItem = new ItemNeed(int.Parse(arrItem[0]), int.Parse(arrItem[1]));
                        }
                    }
                }

                _Obj = arrCost;
            }
        }
    }

    //技能每级消耗物品
    public class SkillLevelCost
    {
        /// <summary>
        /// Level the cost applies to; the paired costItem can be null when the item part did not
        /// split into two pieces.
        /// </summary>
        public int nLevel;
        public ItemNeed costItem;
    }
}
