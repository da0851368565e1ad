/*
 * Holds the single profession configuration row, found through Get, with its level pairs, a nested
 * forget cost array and two raw string columns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
	/// <summary>
	/// 配置
	/// </summary>
    [System.Serializable]
    [CSVData("professionconfig")]
    public class ProfessionConfigData : AData<ProfessionConfigData>
	{
        public static ProfessionConfigData aData = null;
        public static int aGameConfigDataId = 60000001;

        /// <summary>
        /// Looks up row 60000001 only while aData is null and keeps it; if the row is absent, it
        /// returns null and tries again on the next call.
        /// </summary>
        public static ProfessionConfigData Get()
        {
            if (null == aData)
            {
                AData<ProfessionConfigData>.Dict.TryGetValue(aGameConfigDataId, out aData);
            }
            return aData;
        }
        [ADataAttribute.ParamProperty("interest_level")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] interest_level;
        [ADataAttribute.ParamProperty("learn_level_hint")]
        [ConvertIntKeyAndIntValueArray]
        public KeyValuePair<int, int>[] learn_level_hint;
        
        /// <summary>
        /// The converter is given ';' and ':' as its separators to build the nested int array.
        /// </summary>
        [ADataAttribute.ParamProperty("forget_cost")]
        [ConvertIntArrayArray(';', ':')]
        public int[][] forget_cost;
        
        [ADataAttribute.ParamProperty("forget_cd")]
        public string forget_cd;


        [ADataAttribute.ParamProperty("item_daily_limit")]
        public string item_daily_limit;



	}
}
