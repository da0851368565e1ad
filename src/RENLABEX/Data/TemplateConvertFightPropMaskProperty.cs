/*
 * Expands an integer bit mask into a flat id array: bit i of the input selects entry i of a static
 * table, and the selected entries are concatenated in bit order. The table is shared by all
 * instances and filled once, on the first call.
 */
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
    public class TemplateConvertFightPropMaskProperty
    {
        static List<int[]> arrMask;

        public void To(int _Val, out int[] _Obj)
        {
            // key 表示二进制位位置
            if (arrMask == null)
            {
                arrMask = new List<int[]>();
                arrMask.Add(new int[] { 402 });
                arrMask.Add(new int[] { 403 });
                arrMask.Add(new int[] { 405 });
                arrMask.Add(new int[] { 408 });
                arrMask.Add(new int[] { 410 });
                arrMask.Add(new int[] { 412 });
                arrMask.Add(new int[] { 414 });
            }

            _Obj = null;

            List<int> arrMaskTarget = new List<int>();
            int nValue = _Val;
            for (int i = 0; i < arrMask.Count; ++i )
            {
                // Only the low seven bits are checked, one per table entry, and higher bits are
                // ignored. Input 5 (bits 0 and 2) selects entries 0 and 2, and input 0 leaves _Obj
                // null.
                int nTemp = nValue >> i & 1;
                if (nTemp == 1)
                {
                    int[] arrMasTemp = arrMask[i];
                    arrMaskTarget.AddRange(arrMasTemp);
                }
            }

            if (arrMaskTarget != null && arrMaskTarget.Count > 0)
            {
                _Obj = arrMaskTarget.ToArray();
            }
        }
    }
}
