/*
 * Maps rows of the equip_suitset table and answers per-level questions for a suit: smelting
 * experience needed, goods needed to upgrade and attributes gained. Each answer comes from a
 * column parsed at load time and indexed by the current level.
 */
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("equip_suitset")]
    public class EquipSuitsetData : AData<EquipSuitsetData>
    {
        [ADataAttribute.ParamProperty("suit_name")]
        public int suit_name;

        [ADataAttribute.ParamProperty("suit_equip")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] suit_equip;

        [ADataAttribute.ParamProperty("suit_reward")]
        [ConvertDicIntAndIntArray]
        public Dictionary<int, int[]> suit_reward;

        [ADataAttribute.ParamProperty("show_last")]
        public int show_last;

        [ADataAttribute.ParamProperty("suit_exp")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] suit_exp;

        /// <summary>
        /// 激活集需要的熔炼灵魄经验
        /// key=等级  List<IdAndIntValue> IdAndIntValue.id=objid , IdAndIntValue.Value=需要数量
        /// </summary>
        [ADataAttribute.ParamProperty("collection_exp_new")]
        [ConvertDicIntAndIntListValue]
        public Dictionary<int, List<IdAndIntValue>> collection_exp;


        [ADataAttribute.ParamProperty("suit_cost")]
        [ConvertListListIdAndValue(';', ',', ':')]
        public List<List<IdAndIntValue>> suit_cost;

        [ADataAttribute.ParamProperty("suit_prop")]
        [ConvertDicIntAndIntListValueProp]
        public Dictionary<int, List<IdAndIntValue>> suit_propDict;

        [ADataAttribute.ParamProperty("suit_eat")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] suit_eat;

        [ADataAttribute.ParamProperty("suit_unlock")]
        [ConvertIntArrayArray(';', ',')]
        public int[][] suit_unlock;

        public int RongLianNeedExp(int curLevel)
        {
            // suit_exp is indexed directly by curLevel; a missing array, or a level at or past its
            // length, gives 0.
            if (null != suit_exp 
                && suit_exp.Length > curLevel)
            {
                return suit_exp[curLevel];
            }
            return 0;
        }

        public List<IdAndIntValue> UpGradeNeedGoods(int curLevel)
        {
            // Same positional lookup on suit_cost, giving null instead of 0 when the level is out
            // of range.
            if (null != suit_cost 
                && suit_cost.Count > curLevel)
            {
                return suit_cost[curLevel];
            }
            return null;
        }

        public List<IdAndIntValue> UpGradeAddProp(int curLevel)
        {
            // suit_propDict is a dictionary read by key curLevel - 1, so level 1 reads key 0. The
            // Count check only holds if keys run from 0 to Count - 1 without gaps, and level 0 or
            // below gives null.
            if (null != suit_propDict 
                && curLevel > 0 
                && suit_propDict.Count > (curLevel - 1))
            {
                return suit_propDict[curLevel - 1];
            }
            return null;
        }


        public int max
        {
            get
            {
                // With keys 0 to Count - 1, this count is the highest level UpGradeAddProp can
                // serve.
                if (null == suit_propDict)
                {
                    return 0;
                }
                return suit_propDict.Count;
            }
        }
    }
}
