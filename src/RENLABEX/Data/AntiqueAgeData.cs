/*
 * Holds one row of the antiqueage table. It also supplies a converter that turns a cell holding an
 * age id into the matching loaded AntiqueAgeData record.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 读取表格数据
    /// </summary>
     [CSVData("antiqueage")]
    public class AntiqueAgeData : AData<AntiqueAgeData>
    {
        [ParamProperty("name_id")]
         public int n_name_id;

        public string name_id
        {
            get
            {
                // The text is looked up on every read; nothing is cached.
                return CTools.GetTextByStrID(n_name_id);
           }
        }

        // 价值系数
        [ParamProperty("value_ratio")]
        public float value_radio;

        // 附加价值
        [ParamProperty("value_plus")]
        public int value_plus;

        // 所属朝代
        [ParamProperty("belong_dynasty")]
        public int belong_dynasty;

        /// <summary>
        /// 朝代
        /// </summary>
        [ParamProperty("time")]
        public int time;//朝代的开始年份距离公元1000年的差值

        #region 转换用
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Gives null when the value doesn't parse as an int id or when the id isn't in Dict.
            /// For example, "3" yields Dict[3] only if row 3 has been loaded.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nId = 0;

                if (!TryParseDataString.To(_Val, out nId))
                    return;

                if (!AntiqueAgeData.Dict.ContainsKey(nId))
                    return;

                _Obj = AntiqueAgeData.Dict[nId];
            }
        }
        #endregion
    }
}
