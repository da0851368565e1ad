/*
 * Turns a configuration string into a list of UnionCopyKillMasterAward objects, for fields tagged
 * with this converter. The string holds entries separated by ';', and each entry is
 * "type,itemId:value". For example, "1,1001:5;2,1002:10" gives two awards: type 1 with item 1001
 * and value 5, then type 2 with item 1002 and value 10.
 */
namespace RENLABEX.Data
{
    using LiteExtra;
    using System;
    using System.Collections.Generic;

    internal class ConvertUnionCopyAwardData : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            // Any value that is not a string leaves the result null rather than an empty list.
            _Obj = null;
            if (_Val.GetType() == typeof(string))
            {
                List<UnionCopyKillMasterAward> list = new List<UnionCopyKillMasterAward>();
                string[] strArray = ((string) _Val).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strArray.Length; i++)
                {
                    string[] strArray2 = strArray[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // An entry without exactly one comma-separated pair is dropped silently, and
                    // so is a pair whose second half is not exactly "id:value". Empty pieces are
                    // removed before counting.
                    if (strArray2.Length == 2)
                    {
                        string[] strArray3 = strArray2[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (strArray3.Length == 2)
                        {
                            UnionCopyKillMasterAward item = new UnionCopyKillMasterAward();
                            // If TryParse fails, it writes 0, so a bad number gives 0 and does not
                            // skip the entry.
                            int.TryParse(strArray2[0], out item.m_nType);
                            int.TryParse(strArray3[0], out item.m_nItemId);
                            int.TryParse(strArray3[1], out item.m_nItemValue);
                            list.Add(item);
                        }
                    }
                }
                // A string with no valid entries, including an empty string, still gives an empty
                // list rather than null.
                _Obj = list;
            }
        }
    }
}
