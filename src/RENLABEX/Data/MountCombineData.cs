/*
 * Describes rows of the "mountbase_combine" table, each holding a materials value, weighted
 * results, lock limits and costs, and effect ids. Two nested converters parse the result and
 * lock_cost columns, both comma-separated lists of "a:b" pairs, into MountCombineResult and
 * MountLockCost arrays in column order. The two helper classes only carry the parsed pairs.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// One possible outcome, pairing an item id with its weight.
    /// </summary>
    public class MountCombineResult
    {
        /// <summary>
        /// 坐骑Id
        /// </summary>
        public int nItemId;
        /// <summary>
        /// 几率
        /// </summary>
        public int nWegiht;
    }

    /// <summary>
    /// One lock cost, pairing a number of locked entries with its money cost.
    /// </summary>
    public class MountLockCost
    {
        public int nLockCount;
        public int nMoneyCost;
    }

    [CSVData("mountbase_combine", true)]
    public class MountCombineData : AData<MountCombineData>
    {
        /// <summary>
        /// 材料坐骑Id列表
        /// </summary>
        [ParamProperty("materials")]
        public int materials;

        /// <summary>
        /// 合成结果
        /// </summary>
        [ParamProperty("result")]
        [CombineResultConverty]
        public MountCombineResult[] arrMountCombineResult;

        /// <summary>
        /// 最大可锁定条数
        /// </summary>
        [ParamProperty("max_lock")]
        public int max_lock;

        /// <summary>
        /// 锁定的消耗
        /// </summary>
        [ParamProperty("lock_cost")]
        [CombineLockCostConverty]
        public MountLockCost[] arrMountLockCost;

        /// <summary>
        /// 合成的速度
        /// </summary>
        [ParamProperty("hole_id")]
        public int hole_id;

        /// <summary>
        /// 特效
        /// </summary>
        [ParamProperty("effect_id")]
        [ConvertIntArry]  
        public int[] arrEffectItems;

        /// <summary>
        /// Parses "item:weight" pairs, so "501:30,502:70" gives two results with weights 30 and 70.
        /// </summary>
        public class CombineResultConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // A value that is not a string gives null, leaving the field unset.
                if (!(_Val is string))
                {
                    return;
                }


                // Empty entries are dropped, so a trailing comma adds no result.
                string[] arrTemp = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                MountCombineResult[] arrResult = new MountCombineResult[arrTemp.Length];
                for (int i = 0; i < arrTemp.Length; i++)
                {
                    string[] arrResTemp = arrTemp[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    arrResult[i] = new MountCombineResult();
                    arrResult[i].nItemId = int.Parse(arrResTemp[0]);
                    // An entry without a ':' part throws here, which ends the conversion of the
                    // whole column.
                    arrResult[i].nWegiht = int.Parse(arrResTemp[1]);
                }

                _Obj = arrResult;
            }
        }

        /// <summary>
        /// Parses "count:money" pairs, so "1:100,2:300" gives locks of 1 and 2 costing 100 and 300.
        /// </summary>
        public class CombineLockCostConverty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }


                string[] arrTemp = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                MountLockCost[] arrResult = new MountLockCost[arrTemp.Length];
                for (int i = 0; i < arrTemp.Length; i++)
                {
                    // Empty parts around ':' are dropped, so "1::100" still reads as count 1 and
                    // cost 100.
                    string[] arrResTemp = arrTemp[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    arrResult[i] = new MountLockCost();
                    arrResult[i].nLockCount = int.Parse(arrResTemp[0]);
                    arrResult[i].nMoneyCost = int.Parse(arrResTemp[1]);
                }

                _Obj = arrResult;
            }
        }
    }
}
