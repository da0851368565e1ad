/*
 * Converts a "key:value" string into a KeyValuePair<int, int>, reading only the first
 * comma-separated entry. A non-string value, or an entry without two colon parts, yields (0, 0).
 */
using LiteCommon;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    internal class ConvertIntKeyAndIntValue : LiteExtra.ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = new KeyValuePair<int, int>(0, 0);
            if (!(_Val.GetType() == typeof(string)))
            {
                return;
            }
            string str = (string)_Val;
            // Only the first comma entry is kept, so "3:5,7:9" gives (3, 5).
            string[] array = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (array.Length != 0)
            {
                str = array[0];
            }
            string[] array2 = str.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (array2 == null || array2.Length < 2)
            {
                return;
            }
            int key;
            // TryParse leaves 0 on failure, so "x:4" gives (0, 4).
            int.TryParse(array2[0], out key);
            int value;
            int.TryParse(array2[1], out value);
            KeyValuePair<int, int> keyValuePair = new KeyValuePair<int, int>(key, value);
            _Obj = keyValuePair;
        }
    }
}
