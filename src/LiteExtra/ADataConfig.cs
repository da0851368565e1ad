/*
 * Turns one field of a byte buffer into an int, byte, short or float, boxed as object, starting at
 * a given index. It also reports where the field ended, so the caller can move on to the next
 * field. Every parser hands the bytes to ParserTools.ParseInt, which reads up to a tab, NUL, CR,
 * LF or the end of the buffer. The float parser then uses the dot position that ParseInt returns
 * to scale the digits down.
 */
using System;
using UnityEngine;
using LiteCommon;

namespace LiteExtra
{
    //不执行于反射中的序号解析器
    class IntDataParser : DataParser
    {
        /// <summary>
        /// An empty field, where the start byte is already a terminator such as a tab, gives 0 and
        /// true.
        /// </summary>
        public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
        {
            int nValue;
            int dotIdx;
            bool succeed = ParserTools.ParseInt(arrData, nStartIdx, out outEndIdx, out nValue, out dotIdx);
            obj = nValue;
            return succeed;
        }
    }

    class ByteDataParser : DataParser
    {
        public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
        {
            int nValue;
            int dotIdx;
            bool succeed = ParserTools.ParseInt(arrData, nStartIdx, out outEndIdx, out nValue, out dotIdx);
            // The cast keeps only the low 8 bits, so a field of 300 yields 44 while success stays
            // true.
            obj = (byte)nValue;
            return succeed;
        }
    }

    class ShortDataParser : DataParser
    {
        public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
        {
            int nValue;
            int dotIdx;
            bool succeed = ParserTools.ParseInt(arrData, nStartIdx, out outEndIdx, out nValue, out dotIdx);
            obj = (short)nValue;
            return succeed;
        }
    }

    class FloatDataParser : DataParser
    {
        public override bool Parse(byte[] arrData, int nStartIdx, out int outEndIdx, out object obj)
        {
            int nValue;
            int dotIdx;
            bool succeed = ParserTools.ParseInt(arrData, nStartIdx, out outEndIdx, out nValue, out dotIdx);
            float fValue = nValue;
            if (dotIdx > -1)
            {
                // Counts the digits after the dot: for "12.50" starting at 0, the dot is at 2 and
                // the end at 5, so the length is 2 and 1250 / 100 gives 12.5.
                int decltLength = outEndIdx - dotIdx - 1;
                fValue = fValue / (int)Math.Pow(10, decltLength);
            }
            obj = fValue;
            return succeed;
        }
    }

    static class ParserTools
    {
        /// <summary>
        /// Scans from nStart, steps over the dot and any '-', and folds the other bytes into one
        /// integer, so "-12.5" gives outInt -125 with outDotIdx at the dot; the caller applies the
        /// decimal scale.
        /// </summary>
        public static bool ParseInt(byte[] arrData, int nStartIdx, out int outEndIdx, out int outInt, out int outDotIdx)
        {
            outEndIdx = nStartIdx;
            outInt = 0;
            outDotIdx = -1;
            int nValue = 0;
            int idx = nStartIdx;
            bool isNegative = false;
            bool wrongChar = false;
            while (true)
            {
                if (idx >= arrData.Length || arrData[idx] == '\t' || arrData[idx] == '\0' || arrData[idx] == '\r' || arrData[idx] == '\n')
                {
                    if (!wrongChar && isNegative)
                    {
                        nValue = -nValue;
                    }
                    outInt = nValue;
                    outEndIdx = idx;
                    // On failure outInt still holds the accumulated value, but without the sign
                    // applied.
                    return !wrongChar;
                }
                else if (arrData[idx] == '.')
                {
                    if (outDotIdx == -1)
                    {
                        outDotIdx = idx;
                    }
                    else
                    {
                        wrongChar = true;
                    }
                    idx++;
                    continue;
                }
                else if (arrData[idx] == '-')
                {
                    // A '-' anywhere in the field marks it negative, not only at the front.
                    isNegative = true;
                    idx++;
                    continue;
                }
                else
                {
                    // Any other byte outside '0'..'9' fails the field, but scanning still runs on
                    // to the terminator, so outEndIdx lands on it.
                    if (arrData[idx] < 48 || arrData[idx] > 57)
                    {
                        wrongChar = true;
                    }
                    nValue *= 10;
                    nValue += arrData[idx] - 48;
                }
                idx++;
            }
        }
    }
}
