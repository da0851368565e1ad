/*
 * Row type for the seven_goals_library table. Each row holds a goal type, its condition and
 * description ids, a reward list and a jump target, and the attribute converters fill them when
 * the table loads. The nested converter turns the hyperlinks column into a two-int array.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Data
{
    [LiteExtra.CSVData("seven_goals_library", true)]
    public class DailyTargetBankData : LiteExtra.AData<DailyTargetBankData>
    {
        //目标类型
        [LiteExtra.ADataAttribute.ParamProperty("goals_id")]
        public int nTargetType;

        //目标条件
        [LiteExtra.ADataAttribute.ParamProperty("conditions")]
        [ConvertIntArry]
        public int[] arrTargetCondition;

        //目标描述
        [LiteExtra.ADataAttribute.ParamProperty("described")]
        [ConvertIntArry]
        public int[] arrTargetContentId;

        //奖励
        [LiteExtra.ADataAttribute.ParamProperty("reward")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> lt_Reward;

        /// <summary>
        /// 跳转（标记有特殊处理
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("hyperlinks")]
        [ConvertJumpUI]
        public int[] nJumpUIType = null;

        /// <summary>
        /// Reads only the first comma-separated entry and splits it on ':'. For example, "12:3,7"
        /// gives [12, 3] and "12" gives [12, 0]. A value that is not a string, or is empty, leaves
        /// the field null, and int.Parse throws on text that is not numeric.
        /// </summary>
        private class ConvertJumpUI : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if(_Val.GetType() == typeof(string))
                {
                    string[] arry = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if(arry.Length > 0)
                    {
                        string[] temp = arry[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        int[] data = new int[2];
                        data[0] = int.Parse(temp[0]);
                        if(temp.Length == 2)
                        {
                            data[1] = int.Parse(temp[1]);
                        }
                        _Obj = data;
                    }
                }
            }
        }
    }
}
