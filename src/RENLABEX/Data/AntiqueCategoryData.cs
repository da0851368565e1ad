/*
 * Holds one row of the antiquecategory table. Its producer, texture and style tendencies are read
 * from cells of id:value pairs into TwoIntUnit arrays by ConvertPropertyTwoParaList. A nested
 * converter maps an id cell to the loaded category record, and the name text is fetched through
 * CTools each time it is read.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 两个索引
    /// </summary>
    public class TwoIntUnit
    {
        // 若表格四代表工艺，则para1为工艺id，para2为对应的倾向
        // 若表格五代表质料，则para1为质料id，para2为对应的倾向
        // 若表格六代表款式，则para1为款式id，para2为对应的倾向
        public int para1;
        /// <summary>
        /// Second number of an id:value pair, stored next to para1 in source order.
        /// </summary>
        public int para2;
    };

    public class ConvertPropertyTwoParaList : ADataAttribute.AConvertProperty
   {
       public override void To(object _Val, out object _Obj)
       {
           _Obj = null;

           if (!(_Val is string))
               return;

           string[] strArr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
           // An empty or separator-only string gives null, not an empty array, so readers of
           // producers, textures or styles must check for null.
           if (strArr.Length == 0)
               return;

           TwoIntUnit[] unit = new TwoIntUnit[strArr.Length];
           for (int i = 0; i < strArr.Length; ++i)
           {
               string[] strVal = strArr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
               // A pair with fewer than two parts leaves a null slot: "3:10,4,5:20" gives {3,10},
               // null, {5,20}. A non-numeric part makes int.Parse throw.
               if (strVal.Length >= 2)
               {
                   unit[i] = new TwoIntUnit();
                   unit[i].para1 = int.Parse(strVal[0]);
                   unit[i].para2 = int.Parse(strVal[1]);
               }
           }

           _Obj = unit;
       }
   }

    /// <summary>
    /// 古董类别
    /// </summary>
    [CSVData("antiquecategory")]
    public class AntiqueCategoryData : AData<AntiqueCategoryData>
    {
        #region 定义

        // 给定古董类型的名称（字符串ID）
        [ParamProperty("name_id")]
        public int n_name_id;
        public string name_id
        {
            get
            {
                return CTools.GetTextByStrID(n_name_id);
            }
        }

        // 类别价值系数
        [ParamProperty("value_ratio")]
        public float value_ratio;

        // 类别附加价值
        [ParamProperty("value_plus")]
        public int value_plus;

        // 工艺倾向
        [ParamProperty("producers"), ConvertPropertyTwoParaList]
        public TwoIntUnit[] producers;

        // 质料倾向
        [ParamProperty("textures"), ConvertPropertyTwoParaList]
        public TwoIntUnit[] textures;

        // 款式倾向
        [ParamProperty("styles"), ConvertPropertyTwoParaList]
        public TwoIntUnit[] styles;
        #endregion

        #region 转换用
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // Gives the Dict record for a parsed int id, or null when parsing fails or the id
                // isn't loaded.
                _Obj = null;
                int nId = 0;

                if (!TryParseDataString.To(_Val, out nId))
                    return;

                if (!AntiqueCategoryData.Dict.ContainsKey(nId))
                    return;

                _Obj = AntiqueCategoryData.Dict[nId];
            }
        }
        #endregion
    }
}
