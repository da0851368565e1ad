/*
 * Holds one row of the antiquebase table, together with the converters that build its composite
 * columns. Model path, sellability and display name are computed from raw ids on each read,
 * through SourceData.Dict and CTools. Cost cells are comma-separated item:count pairs parsed into
 * small cost records. Other converters turn an id or an id list into loaded AntiqueBaseData
 * records, so those records must already be in Dict when the conversion runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [CSVData("antiquebase")]
    public class AntiqueBaseData : AData<AntiqueBaseData>
    {
        /// <summary>
        /// One item id and count pair parsed from a cost cell; repair_cost also uses this type.
        /// </summary>
        public class AppraisalCost
        {
            public int nItemID;
            public int nCost;
        }

        /// <summary>
        /// Item id and count pair built only by AntiqueRepairCostConverty.
        /// </summary>
        public class RepairCost
        {
            public int nItemId;
            public int nItemCount;
        }

        [ParamProperty("name_id")]
        public int name_id;
        public string name
        {
            get
            {
                // The name is resolved through CTools on every read, with no caching.
                int id = this.name_id;
                return CTools.GetTextByStrID(id);
            }
        }

        /// 古董的模型资源
        [ParamProperty("mod_ids")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrModId;
        /// <summary>
        /// Uses only the first model id: with ids 501,502 the path comes from SourceData 501.
        /// Returns null when there are no ids or when that id has no SourceData row.
        /// </summary>
        public string strAntique3DModelPath
        {
            get
            {
                int nModelResourceId;

                if (arrModId != null && arrModId.Length > 0) {
                    nModelResourceId = arrModId[0];
                    SourceData sourceData = null;
                    // TryGetValue leaves sourceData null for an unknown id, which then falls
                    // through to the null return.
                    AData<SourceData>.Dict.TryGetValue(nModelResourceId, out sourceData);

                    if (sourceData != null) {
                        return sourceData.SourcePath;
                    }
                }

                return null;
            }
        }

        // 古董是否可出售
        [ParamProperty("sail_permit")]
        public int sail_permit;
        public bool bCanSell
        {
            get
            {
                // Only the value 1 allows selling; 0, 2 or any other number reads as not sellable.
                return sail_permit == 1;
            }
        }

        // 效果组
        [ParamProperty("effect_ids")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[] arrEffect_ids;

        // 类型ID,可和表格四和表格七对应
        [ParamProperty("type_id")]
        public int nTypeID;

        // 分类ID,可和表格一和表格七对应
        [ParamProperty("category_id")]
        public int nCataGoryID;

        // 套装id
        [ParamProperty("set_id")]
        public int nSetID;

        // 总值域 残破范围最小值,最大值;残破中值域范围最小值,最大值;
        [ParamProperty("integrity")]
        public string integrity;
        
        // 存在类型
        [ParamProperty("exist_type")]
        public int exist_type;

        // 存在类型对应的数量
        [ParamProperty("exist_num")]
        public int exist_num;

        // 工艺ID,可和表格二对应
        [ParamProperty("producer_id")]
        public int nProducerID;

        // 质料ID，可和表格三对应
        [ParamProperty("texture_id")]
        public int nTextureID;

        // 款式，可和表格五对应
        [ParamProperty("style_id")]
        public int style_id;

        // 年代，与表格八对应
        [ParamProperty("years_up")]
        public string years_up;
        /// <summary>
        /// Kept as raw text like years_up; no converter is attached.
        /// </summary>
        [ParamProperty("years_down")]
        public string years_down;
        
        // 基础价值
        [ParamProperty("value_basic")]
        public int value_basic;

        // 鉴定花费, itemID, count, id2, count2...
        [ParamProperty("appraisal_cost"), AntiqueBaseData.ConvertAppraisalCostProperty]
        public AntiqueBaseData.AppraisalCost[] appraisal_cost;

        // 修复花费
        [ParamProperty("repair_cost"), AntiqueBaseData.ConvertAppraisalCostProperty]
        public AntiqueBaseData.AppraisalCost[] repair_cost;

        // 不同完整度倍率,最小值,最大值
        [ParamProperty("intact_cost"), LiteExtra.ADataAttribute.ConvertFloatArrayProperty(1)]
        public float[] intact_cost;

        // 古董修复需要的需求值
        [ParamProperty("collection_need")]
        public int collection_need;

        // 初始的随机加固需求值，百分数
        [ParamProperty("rotate")]
        public int rotate;

        // 真品率上限
        [ParamProperty("ture_rate_max")]
        public float tureRateMax;

        // 古董出售的方式，1是卖给随机的NPC，2为卖给特定的NPC
        [ParamProperty("sail_type")]
        public int sail_type;

        // 古董出售给特定NPC所能达到的声望值
        [ParamProperty("collection_point")]
        public int collection_point;

        #region 转换用
        /// <summary>
        /// This converter is named on both appraisal_cost and repair_cost, so both columns use the
        /// item:count format and produce AppraisalCost arrays.
        /// </summary>
        public class ConvertAppraisalCostProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // A non-string cell gives null, while an empty string gives a zero-length array.
                if (!(_Val is string))
                    return;
                string[] arr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueBaseData.AppraisalCost[] _Ret = new AntiqueBaseData.AppraisalCost[arr.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    // Each entry must hold at least two numbers: "1001:5,1002:3" yields {1001,5}
                    // and {1002,3}. An entry without a colon throws IndexOutOfRangeException, and
                    // a non-number throws FormatException.
                    string[] arrInfo = arr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    AntiqueBaseData.AppraisalCost appCst = new AntiqueBaseData.AppraisalCost();
                    appCst.nItemID = int.Parse(arrInfo[0]);
                    appCst.nCost = int.Parse(arrInfo[1]);
                    _Ret[i] = appCst;
                }
                _Obj = _Ret;
            }
        }

        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Returns the loaded record for a parsed int id, or null when parsing fails or the id
            /// isn't in Dict.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nId = 0;

                if (!TryParseDataString.To(_Val, out nId))
                    return;

                if (!AntiqueBaseData.Dict.ContainsKey(nId))
                    return;

                _Obj = AntiqueBaseData.Dict[nId];
            }
        }

        public class ConvertToArrayProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;

                // Turns a comma-separated id list into loaded records, skipping ids missing from
                // Dict. For example, "7,8,9" with only 7 and 9 loaded yields two records, and a
                // non-numeric id makes int.Parse throw.
                string[] arr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<AntiqueBaseData> baseDataList = new List<AntiqueBaseData>();
                for (int i = 0; i < arr.Length; ++i)
                {
                    int id = int.Parse(arr[i]);
                    AntiqueBaseData data = null;
                    if (AntiqueBaseData.Dict.TryGetValue(id, out data))
                    {
                        baseDataList.Add(data);
                    }
                }
                // For string input the result is always an array, which is empty when no id
                // matched.
                _Obj = baseDataList.ToArray();
            }
        }

        /// <summary>
        /// 刷新古董的修复花费
        /// </summary>
	    public class AntiqueRepairCostConverty : ADataAttribute.AConvertProperty
        {
			/// <summary>
			/// Parses the same item:count format as ConvertAppraisalCostProperty but produces
			/// RepairCost records instead.
			/// </summary>
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;

				if (_Val == null || !(_Val is string))
					return;

				string[] strArr = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                AntiqueBaseData.RepairCost[] arrRepairCost = new AntiqueBaseData.RepairCost[strArr.Length];

				for (int entry = 0; entry < strArr.Length; entry++) {

                    string[] mouldDesc = strArr[entry].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    // An entry with fewer than two parts leaves its slot null rather than
                    // shrinking the array: "2001:4,5" yields {2001,4} followed by null.
                    if (mouldDesc.Length >= 2) {
                        AntiqueBaseData.RepairCost repairCost = new AntiqueBaseData.RepairCost();
                        repairCost.nItemId = int.Parse(mouldDesc[0]);
                        repairCost.nItemCount = int.Parse(mouldDesc[1]);
                        arrRepairCost[entry] = repairCost;
                    }
				}

				_Obj = arrRepairCost;
			}
        }
        #endregion
    }
}
