/*
 * Converts a comma-separated list of "key:value" pairs into a KeyValuePair<int, int> array in
 * input order; "1:2,3:4" gives [(1, 2), (3, 4)].
 */
using LiteCommon;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    internal class ConvertIntKeyAndIntValueArray : LiteExtra.ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if (!(_Val.GetType() == typeof(string)))
            {
                return;
            }
            // An empty or separator-only string skips the loop and yields an empty array, not
            // null.
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            string[] array = ((string)_Val).Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < array.Length; i++)
            {
                string[] array2 = array[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (array2 == null || array2.Length < 2)
                {
                    // One entry without two colon parts discards everything parsed so far and
                    // leaves the result null.
                    return;
                }
                int key;
                // An unparsable half becomes 0 instead of failing the entry.
                int.TryParse(array2[0], out key);
                int value;
                int.TryParse(array2[1], out value);
                KeyValuePair<int, int> item = new KeyValuePair<int, int>(key, value);
                list.Add(item);
            }
            _Obj = list.ToArray();
        }
    }
}
