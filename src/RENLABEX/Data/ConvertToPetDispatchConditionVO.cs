/*
 * Parses pet dispatch condition text into an array of condition groups. '#' separates groups and
 * ';' separates conditions within a group. Each condition has four comma-separated fields, and the
 * third field holds a colon-separated minimum and maximum. Every group except the last gets
 * newlineTag set.
 */
using System.Collections.Generic;
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    public class ConvertToPetDispatchConditionVO : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val ,out object _Obj)
        {
            // Null or empty input leaves _Obj null.
            _Obj = null;

            if (_Val == null)
                return;

            string str = _Val.ToString();
            if (string.IsNullOrEmpty(str))
                return;

            string[] outerArrs = str.Split(new string[] { "#" },  StringSplitOptions.RemoveEmptyEntries);
            if (outerArrs == null || outerArrs.Length == 0)
            {
                return;  
            }

            List<PetDispatchConditionVOGroup> voList = new List<PetDispatchConditionVOGroup>();
            for (int i = 0; i < outerArrs.Length; i++)
            {
                string outerStr = outerArrs[i];
                if(string.IsNullOrEmpty(outerStr))
                    continue;

                string[] conditions = outerStr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if(conditions == null || conditions.Length == 0)
                    continue;
                PetDispatchConditionVOGroup group = new PetDispatchConditionVOGroup();
                for (int j = 0; j < conditions.Length; j++)
                {
                    string condition = conditions[j];
                    if(string.IsNullOrEmpty(condition))
                        continue;

                    var _arr = condition.Split(new string[] {","}, StringSplitOptions.RemoveEmptyEntries);
                    // A condition needs exactly four fields. For example, "1,2001,3:8,50" gives
                    // type 1, templateID 2001, value 3, value2 8 and probability 50. Any other
                    // field count skips the condition.
                    if(_arr == null || _arr.Length != 4)
                        continue;
                    
                    // The range must have exactly two parts, so "3" or "3:8:9" drops the whole
                    // condition.
                    var _values = _arr[2].Split(new char[] {':'},StringSplitOptions.RemoveEmptyEntries);
                    if(_values == null || _values.Length != 2)
                        continue;
                    
                    PetDispatchConditionVO vo = new PetDispatchConditionVO();
                    int.TryParse(_arr[0],out vo.type);
                    int.TryParse(_arr[1],out vo.templateID);
                    int.TryParse(_arr[3],out vo.probability);
                    int.TryParse(_values[0],out vo.value); // 最小值
                    int.TryParse(_values[1],out vo.value2); // 最大值

                    group.conditionArr.Add(vo);
                }

                // The flag uses the index in the split array, so "A#B" sets it on A only. A group
                // is still added even if every condition in it was skipped, leaving an empty
                // conditionArr.
                if(i < outerArrs.Length - 1)
                    group.newlineTag = true;
                
                voList.Add(group);

            }
            _Obj = voList.ToArray();
            
        }

    }
    // 派遣表 条件组表(找到满足条件的组里面刷新宠物)
    public class PetDispatchConditionVOGroup
    {
        public bool newlineTag;// 是否换行
        public List<PetDispatchConditionVO> conditionArr = new List<PetDispatchConditionVO>();// 每个条件

    }
    // 派遣表 条件数据
    public class PetDispatchConditionVO
    {
        public int type;
        public int templateID;
        public int value;
        public int value2;
        public int probability;
    }
    
}
