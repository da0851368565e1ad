/*
 * Turns a configuration cell such as "1001,5;1002,3" into an ItemIDNumVO array. Semicolons
 * separate the entries, and a comma splits each entry into an item id and a count. The array is
 * returned through _Obj.
 */
using System.Collections.Generic;
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    public class ConvertRewards_ItemIDNum : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val ,out object _Obj)
        {
            // Null, empty or separator-only input leaves _Obj null rather than producing an empty
            // array.
            _Obj = null;
            if (_Val == null)
                return;

            string str = _Val.ToString();
            if (string.IsNullOrEmpty(str))
                return;

            string[] arr = str.Split(new[]{";"}, StringSplitOptions.RemoveEmptyEntries);
            if (arr == null || arr.Length == 0)
            {
                return;
            }

            List<ItemIDNumVO> ltItemNum = new List<ItemIDNumVO>();
            for (int i = 0; i < arr.Length; i++)
            {
                string tmpStr = arr[i];
                if(string.IsNullOrEmpty(tmpStr))
                    continue;

                string[] tmpArr = tmpStr.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries);
                // An entry that does not have exactly two non-empty parts, such as "1001" or
                // "1,2,3", is dropped without an error.
                if(tmpArr == null || tmpArr.Length != 2)
                    continue;
                
                ItemIDNumVO vo = new ItemIDNumVO();
                // A failed parse leaves the field at 0 and keeps the entry, so "abc,5" gives id 0
                // with count 5.
                int.TryParse(tmpArr[0],out vo.id);
                int.TryParse(tmpArr[1],out vo.count);

                ltItemNum.Add(vo);

            }
            _Obj = ltItemNum.ToArray();
        }
    }
}
