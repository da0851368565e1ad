/*
 * Defines the strong_fight_value table rows, one per lv, with a default value, five per-type
 * values and a list of function-type totals parsed from one text column.
 * ConvertFunctionFightProperty turns that column into StrongFightValue pairs during loading.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    /// <summary>
    /// One parsed pair from function_fight_value: a type id and its total.
    /// </summary>
    public class StrongFightValue
    {
        /// <summary>
        /// ID
        /// </summary>
        public int nTypeId;
        /// <summary>
        /// 战力总和
        /// </summary>
        public int nTypaTotal;
    }

    /* 功能战力配置表 */
    [CSVData("strong_fight_value")]
    public class StrongFightValueData : AData<StrongFightValueData>
    {
        ///<summary>
        ///阶
        ///</summary>
        [ParamProperty("lv")]
        public int lv;

        ///<summary>
        ///默认战力
        ///</summary>
        [ParamProperty("default_fight_value")]
        public int default_fight_value;

        ///<summary>
        ///生命
        ///</summary>
        [ParamProperty("type1_fight_value")]
        public int type1_fight_value;

        ///<summary>
        ///攻击
        ///</summary>
        [ParamProperty("type2_fight_value")]
        public int type2_fight_value;

        ///<summary>
        ///防御
        ///</summary>
        [ParamProperty("type3_fight_value")]
        public int type3_fight_value;

        ///<summary>
        ///抗暴
        ///</summary>
        [ParamProperty("type4_fight_value")]
        public int type4_fight_value;

        ///<summary>
        ///暴击
        ///</summary>
        [ParamProperty("type5_fight_value")]
        public int type5_fight_value;

        ///<summary>
        ///功能类型总和
        ///</summary>
        [ParamProperty("function_fight_value")]
        [ConvertFunctionFightProperty]
        public StrongFightValue[] arrStrongFightValue;

        /* ConvertFunctionFightProperty */
        public class ConvertFunctionFightProperty : LiteExtra.ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Entries are separated by ';' and each holds id,total, so "1,300;2,450" gives {1,300}
            /// and {2,450}. A non-string value or exactly "0" yields null, while an empty string
            /// yields an empty array.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                    return;

                string valStr = _Val as string;

                if (valStr.Equals("0"))
                    return;

                string[] splitItem = valStr.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                StrongFightValue[] arrSfv = new StrongFightValue[splitItem.Length];
                for (int i = 0; i < arrSfv.Length; ++i)
                {
                    string[] items = splitItem[i].Split(',');
                    // An entry with fewer than two fields is logged and its slot stays null, so
                    // the array keeps one slot per entry and readers must skip nulls.
                    if (items.Length < 2)
                    {
                        BLog.E("数据解析失败 " + _Val + this);
                        continue;
                    }
                    arrSfv[i] = new StrongFightValue();
                    // int.Parse throws on non-numeric text instead of logging; fields past the
                    // second are ignored.
                    arrSfv[i].nTypeId = int.Parse(items[0]);
                    arrSfv[i].nTypaTotal = int.Parse(items[1]);
                }

                _Obj = arrSfv;
            }
        }
    }
}
